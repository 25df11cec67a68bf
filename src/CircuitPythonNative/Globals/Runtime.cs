/*
 * Holds the interpreter's shared state and the core operations the bytecode VM calls into. Name
 * lookups go to locals, then globals, then the builtins module, through the dictionaries kept in
 * mp_state_ctx_t. Attribute access tries the type's attr slot before a class lookup. Unary,
 * binary, iteration and call operations dispatch on slots of the object's type and raise TypeError
 * when a slot is missing. mp_init must run before any lookup, because it creates the __main__
 * dictionary that locals and globals point to.
 */
namespace CircuitPythonNative;
public unsafe partial struct mp_state_ctx_t
{
    /// <summary>
    /// These are the current scopes. mp_init points both at dict_main, mp_parse_compile_execute
    /// swaps them for one compile-and-run, and mp_execute_bytecode swaps globals for each function
    /// it runs.
    /// </summary>
    public mp_obj_dict_t* dict_locals, dict_globals;
    public mp_obj_dict_t mp_loaded_modules_dict;
    public _mp_obj_module_t module_main;
    public mp_obj_dict_t dict_main;
    /// <summary>
    /// mp_handle_pending raises and clears the pending exception. stack_top is the reference
    /// address that mp_stack_usage measures from.
    /// </summary>
    public byte* mp_pending_exception, stack_top;
}
public static unsafe partial class Globals
{
    public static void init_runtime(GlobalData* data) { init_type(data); store_static_str(&data->argcheck._str, "argument num/types mismatch"u8); init_module_table(data); init_builtins(data); }
    public static mp_obj_dict_t* mp_globals_get(GlobalData* data) => data->mp_state_ctx.dict_globals;
    public static void mp_globals_set(GlobalData* data, mp_obj_dict_t* d) => data->mp_state_ctx.dict_globals = d;
    public static mp_obj_dict_t* mp_locals_get(GlobalData* data) => data->mp_state_ctx.dict_locals;
    public static void mp_locals_set(GlobalData* data, mp_obj_dict_t* d) => data->mp_state_ctx.dict_locals = d;
    public static void mp_init(GlobalData* data)
    {
        var s = &data->mp_state_ctx;
        qstr_init(data); mp_stack_ctrl_init(data);
        mp_obj_dict_init(data, &s->mp_loaded_modules_dict, 3); mp_obj_dict_init(data, &s->dict_main, 1);
        // Locals must point at dict_main before the next line runs, because mp_store_name writes
        // into the locals dictionary. That is how __name__ ends up as '__main__' in the main
        // namespace.
        s->dict_locals = s->dict_globals = &s->dict_main;
        mp_store_name(data, MP_QSTR___name__, MP_OBJ_NEW_QSTR(MP_QSTR___main__));
        s->mp_pending_exception = null;
    }
    public static void mp_deinit(GlobalData* data)
    {
        var s = &data->mp_state_ctx;
        // Only the two dictionaries' maps are released. Both scope pointers end up null, so a
        // later name lookup needs another mp_init first.
        mp_map_deinit(data, &s->mp_loaded_modules_dict.map); mp_map_deinit(data, &s->dict_main.map);
        s->dict_locals = s->dict_globals = null;
    }
    /// <summary>
    /// Map keys are qstr objects, so q is boxed with MP_OBJ_NEW_QSTR before the lookup. A miss
    /// gives null.
    /// </summary>
    static byte* map_value(GlobalData* data, mp_map_t* map, long q) { var e = mp_map_lookup(data, map, MP_OBJ_NEW_QSTR(q), MP_MAP_LOOKUP); return e == null ? null : e->value; }
    static byte* dict_lookup(GlobalData* data, mp_obj_dict_t* d, long q) => map_value(data, &d->map, q);
    /// <summary>
    /// The message is compressed with MP_ERROR_TEXT before raising. The null return type only lets
    /// these helpers sit in pointer-typed expressions and return statements.
    /// </summary>
    static byte* raise_msg(GlobalData* data, _mp_obj_type_t* t, ReadOnlySpan<byte> msg, params object[] args) { mp_raise_msg_varg(data, t, MP_ERROR_TEXT(data, msg), args); return null; }
    static byte* type_error(GlobalData* data, ReadOnlySpan<byte> msg, params object[] args) => raise_msg(data, &data->objexcept.mp_type_TypeError, msg, args);
    static byte* value_error(GlobalData* data, ReadOnlySpan<byte> msg, params object[] args) => raise_msg(data, &data->objexcept.mp_type_ValueError, msg, args);
    static IntPtr type_name(GlobalData* data, byte* o) => (IntPtr)mp_obj_get_type_str(data, o);
    static byte* name_error(GlobalData* data, long q) => raise_msg(data, &data->objexcept.mp_type_NameError, "name '%q' isn't defined"u8, q);
    static byte* not_callable(GlobalData* data, byte* o) => raise_for_type(data, "'%s' object isn't callable"u8, o);
    static byte* not_iterator(GlobalData* data, byte* o) => raise_for_type(data, "'%s' object isn't an iterator"u8, o);
    static bool is_none(GlobalData* data, byte* o) => o == null || o == mp_const_none(data);
    /// <summary>
    /// A hit in locals wins even when globals hold the same name. A miss falls through to
    /// mp_load_global, which raises NameError if builtins lack the name too.
    /// </summary>
    public static byte* mp_load_name(GlobalData* data, long qst) { var v = dict_lookup(data, mp_locals_get(data), qst); return v != null ? v : mp_load_global(data, qst); }
    public static byte* mp_load_global(GlobalData* data, long qst)
    {
        var v = dict_lookup(data, mp_globals_get(data), qst);
        if (v == null) v = dict_lookup(data, data->modbuiltins.mp_module_builtins.globals, qst);
        return v != null ? v : name_error(data, qst);
    }
    public static byte* mp_load_build_class(GlobalData* data) => (byte*)&data->modbuiltins.mp_builtin___build_class___obj;
    public static void mp_store_name(GlobalData* data, long qst, byte* obj) => mp_obj_dict_store(data, (byte*)mp_locals_get(data), MP_OBJ_NEW_QSTR(qst), obj);
    public static void mp_store_global(GlobalData* data, long qst, byte* obj) => mp_obj_dict_store(data, (byte*)mp_globals_get(data), MP_OBJ_NEW_QSTR(qst), obj);
    /// <summary>
    /// MP_MAP_LOOKUP_REMOVE_IF_FOUND deletes the entry in the same step. A null result means the
    /// name was absent and raises NameError.
    /// </summary>
    static void delete_from(GlobalData* data, mp_obj_dict_t* d, long q) { if (mp_map_lookup(data, &d->map, MP_OBJ_NEW_QSTR(q), MP_MAP_LOOKUP_REMOVE_IF_FOUND) == null) name_error(data, q); }
    public static void mp_delete_name(GlobalData* data, long qst) => delete_from(data, mp_locals_get(data), qst);
    public static void mp_delete_global(GlobalData* data, long qst) => delete_from(data, mp_globals_get(data), qst);
    public static byte* mp_unary_op(GlobalData* data, int op, byte* arg)
    {
        // NOT and BOOL share one truth test: the result is true when the truthiness equals whether
        // the op is BOOL. For a truthy argument, BOOL gives True and NOT gives False.
        if (op is MP_UNARY_OP_NOT or MP_UNARY_OP_BOOL) return mp_obj_new_bool(data, (mp_obj_is_true(data, arg) != 0) == (op == MP_UNARY_OP_BOOL));
        var r = unary_maybe(data, op, arg);
        // These are the fallbacks when the type has no handler. A hash is derived from the object
        // pointer shifted right by 3. len raises its own TypeError, and any other op raises
        // TypeError naming the op.
        return r != null ? r : op == MP_UNARY_OP_HASH ? MP_OBJ_NEW_SMALL_INT((long)arg >> 3) : op == MP_UNARY_OP_LEN ? raise_for_type(data, "object of type '%s' has no len()"u8, arg)
            : type_error(data, "unsupported type for %q: '%s'"u8, unary_op_method_name[op], type_name(data, arg));
    }
    /// <summary>
    /// Null means the left operand's type has no binary_op slot or its handler declined the
    /// operation.
    /// </summary>
    static byte* binary_maybe(GlobalData* data, int op, byte* l, byte* r) { var t = mp_obj_get_type(data, l); return t->binary_op != null ? t->binary_op(data, op, l, r) : null; }
    static bool mp_contains(GlobalData* data, byte* c, byte* v)
    {
        // The container goes on the left so its type's CONTAINS handler is asked first. Without
        // one, membership falls back to iterating the container and testing each item with
        // mp_obj_equal, stopping at the first match.
        var r = binary_maybe(data, MP_BINARY_OP_CONTAINS, c, v);
        if (r != null) return mp_obj_is_true(data, r) != 0;
        var it = mp_getiter(data, c, null);
        for (byte* x; (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;) if (mp_obj_equal(data, x, v) != 0) return true;
        return false;
    }
    public static byte* mp_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs)
    {
        // Identity, equality, membership and exception-match are decided here without the
        // operands' binary_op slots. For IN, the right operand is passed to mp_contains as the
        // container.
        bool? b = op switch { MP_BINARY_OP_IS or MP_BINARY_OP_IS_NOT => lhs == rhs, MP_BINARY_OP_EQUAL or MP_BINARY_OP_NOT_EQUAL => mp_obj_equal(data, lhs, rhs) != 0,
            MP_BINARY_OP_IN or MP_BINARY_OP_NOT_IN => mp_contains(data, rhs, lhs), MP_BINARY_OP_EXCEPTION_MATCH => mp_obj_exception_match(data, lhs, rhs) != 0, _ => null };
        // Negated forms flip the answer: for NOT_IN with the element present, b is true and true
        // != true gives False.
        if (b != null) return mp_obj_new_bool(data, b != (op is MP_BINARY_OP_NOT_EQUAL or MP_BINARY_OP_NOT_IN or MP_BINARY_OP_IS_NOT));
        var r = binary_maybe(data, op, lhs, rhs);
        // An in-place op with no handler is retried as its plain form by adding
        // MP_BINARY_OP_INPLACE_OFFSET, so x += y works on types that only implement +.
        if (r == null && op >= MP_BINARY_OP_INPLACE_OR && op <= MP_BINARY_OP_INPLACE_POWER) return mp_binary_op(data, op + MP_BINARY_OP_INPLACE_OFFSET, lhs, rhs);
        // For multiplication with a small int or bool on the left, the operands are swapped so the
        // right operand's type gets a turn. 3 * [1] then reaches the list's handler as [1] * 3.
        if (r == null && op == MP_BINARY_OP_MULTIPLY && (mp_obj_is_small_int(lhs) || mp_obj_is_type(lhs, &data->objbool.mp_type_bool))) r = binary_maybe(data, op, rhs, lhs);
        return r != null ? r : type_error(data, "unsupported types for %q: '%s', '%s'"u8, binary_op_method_name[op], type_name(data, lhs), type_name(data, rhs));
    }
    public static byte* mp_getiter(GlobalData* data, byte* o_in, mp_obj_iter_buf_t* iter_buf)
    {
        // Without a caller-supplied iter_buf, a new one is heap-allocated for getiter to fill. A
        // type with no getiter, or a null result from it, raises TypeError.
        var t = mp_obj_get_type(data, o_in); var r = t->getiter != null ? t->getiter(data, o_in, iter_buf != null ? iter_buf : m_new_obj<mp_obj_iter_buf_t>(data)) : null;
        return r != null ? r : raise_for_type(data, "'%s' object isn't iterable"u8, o_in);
    }
    public static byte* mp_iternext(GlobalData* data, byte* o_in) => mp_iternext_allow_raise(data, o_in);
    public static byte* mp_iternext_allow_raise(GlobalData* data, byte* o_in) { var t = mp_obj_get_type(data, o_in); return t->iternext != null ? t->iternext(data, o_in) : not_iterator(data, o_in); }
    public static byte* mp_call_function_0(GlobalData* data, byte* fun) => mp_call_function_n_kw(data, fun, 0, 0, null);
    /// <summary>
    /// The address of the parameter serves as a one-element argument array.
    /// </summary>
    public static byte* mp_call_function_1(GlobalData* data, byte* fun, byte* arg) => mp_call_function_n_kw(data, fun, 1, 0, &arg);
    public static byte* mp_call_function_2(GlobalData* data, byte* fun, byte* arg1, byte* arg2) { var a = stackalloc byte*[] { arg1, arg2 }; return mp_call_function_n_kw(data, fun, 2, 0, a); }
    public static byte* mp_call_function_n_kw(GlobalData* data, byte* fun_in, long n_args, long n_kw, byte** args)
    {
        var t = mp_obj_get_type(data, fun_in);
        return t->call != null ? t->call(data, fun_in, n_args, n_kw, args) : not_callable(data, fun_in);
    }
    /// <summary>
    /// args[0] is the function and args[1] is either self or null. With self, the call starts at
    /// args + 1 and counts one more positional. Without it, the call starts at args + 2.
    /// </summary>
    public static byte* mp_call_method_n_kw(GlobalData* data, long n_args, long n_kw, byte** args) { long s = args[1] == null ? 0 : 1; return mp_call_function_n_kw(data, args[0], n_args + s, n_kw, args + 2 - s); }
    public static byte* mp_call_method_n_kw_var(GlobalData* data, byte have_self, long n_args_n_kw, byte** args)
    {
        // In n_args_n_kw, the low byte is the positional count and the higher bits the keyword
        // count. n_kw counts key and value slots, so it is twice the number of keywords. s is 1
        // only when a self slot exists and holds an object, and p then starts at self.
        long s = have_self != 0 && args[1] != null ? 1 : 0, n = s + (n_args_n_kw & 0xff), n_kw = n_args_n_kw >> 8 << 1, n_star = 0, k = 0;
        var p = args + 1 + have_self - s;
        // The star (*) and double-star (**) objects follow the positional and keyword slots.
        byte* star = p[n + n_kw], dstar = p[n + n_kw + 1];
        var si = star != null ? get_items(data, star, &n_star) : null;
        var map = dstar == null ? null : mp_obj_dict_get_map(data, dstar);
        long n_dict = map == null ? 0 : map->used;
        // One array holds positionals, star items, keyword pairs and dictionary pairs, at 8 bytes
        // per pointer. Example: self, positional x, keyword k=v and *(a, b) with no ** become
        // self, x, a, b, k, v, called with 4 positional and 1 keyword.
        var a = (byte**)m_malloc(data, (n + n_star + n_kw + 2 * n_dict + 1) * 8, 0);
        for (; k < n + n_star + n_kw; k++) a[k] = k < n ? p[k] : k < n + n_star ? si[k - n] : p[k - n_star];
        // Dictionary keys are converted to qstr objects with mp_obj_str_get_qstr.
        for (long i = 0; i < n_dict; i++) { a[k++] = MP_OBJ_NEW_QSTR(mp_obj_str_get_qstr(data, map->table[i].key)); a[k++] = map->table[i].value; }
        return mp_call_function_n_kw(data, args[0], n + n_star, n_kw / 2 + n_dict, a);
    }
    /// <summary>
    /// Tuples and lists are read in place. Anything else is first turned into a list by calling the
    /// list type on it.
    /// </summary>
    static byte** get_items(GlobalData* data, byte* seq, long* len) => seq_items(data, is_tuple(data, seq) || is_list(data, seq) ? seq : mp_call_function_1(data, (byte*)&data->objlist.mp_type_list, seq), len);
    static void unpack(GlobalData* data, byte* seq, long l, long r, int star, byte** items)
    {
        long len; var q = get_items(data, seq, &len);
        // An error is raised when there are fewer items than fixed targets, or more items than l
        // when there is no star target.
        if (len < l + r) value_error(data, "need more than %d values to unpack"u8, len);
        if (star == 0 && len > l) value_error(data, "too many values to unpack (expected %d)"u8, l);
        // Results are written in reverse, so after the VM advances sp the first item is on top.
        // For a, *b, c = [1, 2, 3, 4] (l = 1, r = 1) this gives items[2] = 1, items[1] = [2, 3]
        // and items[0] = 4.
        for (long i = 0; i < l; i++) items[l + r + star - 1 - i] = q[i];
        for (long i = 0; i < r; i++) items[r - 1 - i] = q[len - r + i];
        if (star != 0) items[r] = mp_obj_new_list(data, len - l - r, q + l);
    }
    public static void mp_unpack_sequence(GlobalData* data, byte* seq_in, long num, byte** items) => unpack(data, seq_in, num, 0, 0, items);
    /// <summary>
    /// The low byte counts the targets before the star and the higher bits the targets after it.
    /// </summary>
    public static void mp_unpack_ex(GlobalData* data, byte* seq_in, long num_in, byte** items) => unpack(data, seq_in, num_in & 0xff, num_in >> 8, 1, items);
    /// <summary>
    /// A null second slot means a plain attribute; otherwise the function and self are combined
    /// into a bound method.
    /// </summary>
    static byte* bind(GlobalData* data, byte** d) => d[1] == null ? d[0] : mp_obj_new_bound_meth(data, d[0], d[1]);
    public static byte* mp_load_attr(GlobalData* data, byte* @base, long attr) { var d = stackalloc byte*[2]; mp_load_method(data, @base, attr, d); return bind(data, d); }
    static void attribute_error(GlobalData* data, byte* o, long attr) => raise_msg(data, &data->objexcept.mp_type_AttributeError, "'%s' object has no attribute '%q'"u8, type_name(data, o), attr);
    public static void mp_load_method(GlobalData* data, byte* @base, long attr, byte** d) { mp_load_method_maybe(data, @base, attr, d); if (d[0] == null) attribute_error(data, @base, attr); }
    public static void mp_convert_member_lookup(GlobalData* data, byte* self, _mp_obj_type_t* type, byte* member, byte** d)
    {
        var t = mp_obj_get_type(data, member); var o = &data->objtype;
        // staticmethod and classmethod wrappers are unwrapped to their function. The second slot
        // gets the class for a classmethod, the instance for plain functions and gen_wrap objects,
        // and null otherwise, so no self is passed in that case.
        d[0] = t == &o->mp_type_staticmethod || t == &o->mp_type_classmethod ? ((mp_obj_static_class_method_t*)member)->fun : member;
        d[1] = t == &o->mp_type_classmethod ? (byte*)type : dotnet_obj_is_fun(data, member) != 0 || t == &data->objgenerator.mp_type_gen_wrap ? self : null;
    }
    public static void mp_load_method_maybe(GlobalData* data, byte* obj, long attr, byte** d)
    {
        d[0] = d[1] = null;
        var t = mp_obj_get_type(data, obj);
        // __class__ is answered from the type directly, ahead of the type's attr slot.
        if (attr == MP_QSTR___class__) d[0] = (byte*)t;
        else if (t->attr != null) t->attr(data, obj, attr, d);
        // The class lookup runs only when the attr slot produced nothing and is_class(t) is false.
        var m = d[0] != null || is_class(t) ? null : class_lookup(data, t, attr);
        if (m != null) mp_convert_member_lookup(data, obj, t, m, d);
    }
    public static void mp_load_method_protected(GlobalData* data, byte* obj, long attr, byte** d, byte catch_all_exc)
    {
        nlr_buf_t nlr = default;
        // On a caught exception, AttributeError (or any exception when catch_all_exc is set) is
        // swallowed by setting d[0] to null. Anything else is raised again through nlr_raise, so
        // that assignment never completes.
        try { nlr_push_tail(data, &nlr); mp_load_method(data, obj, attr, d); nlr_pop(data); }
        catch (LongjmpException) { d[0] = catch_all_exc != 0 || is_exc(data, nlr.ret_val, &data->objexcept.mp_type_AttributeError) ? null : nlr_raise(data, nlr.ret_val); }
    }
    static bool is_exc(GlobalData* data, byte* e, _mp_obj_type_t* t) => mp_obj_exception_match(data, e, (byte*)t) != 0;
    static byte* nlr_raise(GlobalData* data, byte* e) { nlr_jump(data, e); return null; }
    public static void mp_store_attr(GlobalData* data, byte* @base, long attr, byte* value)
    {
        // MP_OBJ_SENTINEL in d[0] asks the attr slot to store the value, and a null value means
        // delete. The slot reports success by setting d[0] to null, so an unchanged sentinel, or a
        // type without an attr slot, raises AttributeError.
        var t = mp_obj_get_type(data, @base); var d = stackalloc byte*[] { MP_OBJ_SENTINEL, value };
        if (t->attr != null) t->attr(data, @base, attr, d);
        if (d[0] != null) attribute_error(data, @base, attr);
    }
    public static int mp_resume(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, byte** ret_val)
    {
        // A plain iterator cannot take a sent value, so send_value is not passed on. A thrown
        // exception is raised right here, and exhaustion returns None with MP_VM_RETURN_NORMAL.
        if (mp_obj_is_type(self_in, &data->objgenerator.mp_type_gen_instance)) return mp_obj_gen_resume(data, self_in, send_value, throw_value, ret_val);
        if (throw_value != null) nlr_jump(data, throw_value);
        if ((*ret_val = mp_iternext(data, self_in)) != MP_OBJ_STOP_ITERATION) return MP_VM_RETURN_YIELD;
        *ret_val = mp_const_none(data);
        return MP_VM_RETURN_NORMAL;
    }
    /// <summary>
    /// An exception class is instantiated with no arguments, an instance is raised as is, and
    /// anything else raises TypeError.
    /// </summary>
    public static byte* mp_make_raise_obj(GlobalData* data, byte* o) => mp_obj_is_exception_type(data, o) != 0 ? mp_call_function_0(data, o)
        : mp_obj_is_exception_instance(data, o) != 0 ? o : type_error(data, "exceptions must derive from BaseException"u8);
    public static byte* mp_parse_compile_execute(GlobalData* data, mp_lexer_t* lex, int parse_input_kind, mp_obj_dict_t* globals, mp_obj_dict_t* locals)
    {
        var s = &data->mp_state_ctx;
        mp_obj_dict_t* g = s->dict_globals, l = s->dict_locals;
        // The finally block restores the previous scopes even when parsing, compiling or running
        // raises.
        s->dict_globals = globals; s->dict_locals = locals;
        try { var tree = mp_parse(data, lex, parse_input_kind); return mp_call_function_0(data, mp_compile(data, (mp_parse_tree_t*)&tree, lex->source_name, 0, (byte)(parse_input_kind == MP_PARSE_SINGLE_INPUT ? 1 : 0))); }
        finally { s->dict_globals = g; s->dict_locals = l; }
    }
    public static byte* mp_call_function_2_protected(GlobalData* data, byte* fun, byte* arg1, byte* arg2)
    {
        nlr_buf_t nlr = default; var a = stackalloc byte*[] { arg1, arg2 };
        // MP_OBJ_SENTINEL as arg2 marks a one-argument call. On an exception, the exception is
        // printed and null is returned.
        try { nlr_push_tail(data, &nlr); var r = mp_call_function_n_kw(data, fun, arg2 == MP_OBJ_SENTINEL ? 1 : 2, 0, a); nlr_pop(data); return r; }
        catch (LongjmpException) { mp_obj_print_exception(data, mp_plat_print(data), nlr.ret_val); return null; }
    }
    public static byte* mp_call_function_1_protected(GlobalData* data, byte* fun, byte* arg) => mp_call_function_2_protected(data, fun, arg, MP_OBJ_SENTINEL);
    /// <summary>
    /// The slot is cleared before raising, so each pending exception is raised only once.
    /// </summary>
    public static void mp_handle_pending(GlobalData* data) { var s = &data->mp_state_ctx; var e = s->mp_pending_exception; s->mp_pending_exception = null; if (e != null) nlr_jump(data, e); }
    public static void mp_stack_ctrl_init(GlobalData* data) { byte here; mp_stack_set_top(data, &here); }
    public static void mp_stack_set_top(GlobalData* data, byte* top) => data->mp_state_ctx.stack_top = top;
    /// <summary>
    /// Usage is the distance from stack_top down to a local of this frame, which measures depth on
    /// a downward-growing stack.
    /// </summary>
    public static long mp_stack_usage(GlobalData* data) { byte here; return data->mp_state_ctx.stack_top - &here; }
    /// <summary>
    /// The limit is 1 &lt;&lt; 20, that is 1048576 bytes of stack.
    /// </summary>
    public static void mp_stack_check(GlobalData* data) { if (mp_stack_usage(data) >= 1 << 20) mp_raise_RuntimeError(data, MP_ERROR_TEXT(data, "maximum recursion depth exceeded"u8)); }
    /// <summary>
    /// BigMul yields the high 64 bits of the product. The product fits in a long only when those
    /// bits equal the sign of the low half (l &gt;&gt; 63). The method returns 1 when the product
    /// does not fit a long or is not a small int.
    /// </summary>
    public static byte mp_small_int_mul_overflow(GlobalData* data, long x, long y) => (byte)(Math.BigMul(x, y, out long l) != l >> 63 || !MP_SMALL_INT_FITS(l) ? 1 : 0);
    /// <summary>
    /// The result takes the sign of the divisor: -7 mod 3 is (-1 + 3) % 3 = 2, and 7 mod -3 is (1 -
    /// 3) % -3 = -2. The divisor must be nonzero.
    /// </summary>
    public static long mp_small_int_modulo(GlobalData* data, long dividend, long divisor) => (dividend % divisor + divisor) % divisor;
    /// <summary>
    /// Rounds toward negative infinity: -7 / 2 truncates to -3, the remainder is nonzero and the
    /// signs differ, so the result is -4.
    /// </summary>
    public static long mp_small_int_floor_divide(GlobalData* data, long num, long denom) => num / denom - (num % denom != 0 && (num < 0) != (denom < 0) ? 1 : 0);
}
