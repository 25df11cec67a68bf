/*
 * Builds the builtins module's globals table and implements the builtin functions as handlers
 * taking the data, an argument count, the arguments and, for some, a keyword map. Functions are
 * registered by reflection from a name:arity spec, followed by the core types, the exception types
 * and Ellipsis. Several builtins share one body by passing a changed count: any runs all with n =
 * 0, hasattr runs getattr with n = 0, and min and eval run max and exec with n negated.
 */
using System.Reflection;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// Functions are the methods builtin_<name> (or mp_builtin_<name>), with min:max args (x = any).
    static void init_builtins(GlobalData* data)
    {
        // t walks the table entries, and f walks successive function-object slots starting at the
        // __build_class__ object; each spec word consumes one of each.
        var b = &data->modbuiltins; var t = &b->mp_module_builtins_globals_table; var f = &b->mp_builtin___build_class___obj;
        *t++ = entry(MP_QSTR___name__, MP_OBJ_NEW_QSTR(MP_QSTR_builtins));
        // Each word is name:min max, where the last two characters are the argument bounds and 'x'
        // means 255. For example, "getattr:23" allows 2 to 3 arguments and "print:0x" allows 0 to
        // 255.
        foreach (var w in ("__build_class__:2x __import__:15 dir:01 eval:13 exec:13 getattr:23 next:12 pow:23 sum:12 abs:11 all:11 any:11 bin:11 callable:11 chr:11 hash:11 hex:11 id:11 " +
            "iter:11 len:11 oct:11 ord:11 repr:11 __repl_print__:11 divmod:22 hasattr:22 isinstance:22 issubclass:22 globals:00 locals:00 setattr:33 max:1x min:1x print:0x sorted:11").Split(' '))
        {
            // w[..^3] strips the ":mn" suffix; a private builtin_ method is looked up first, then
            // a public mp_builtin_ one.
            var m = typeof(Globals).GetMethod("builtin_" + w[..^3], BindingFlags.NonPublic | BindingFlags.Static) ?? typeof(Globals).GetMethod("mp_builtin_" + w[..^3]);
            *t++ = entry(Array.IndexOf(qstr_static_names, w[..^3]), fun_var(data, f++, w[^2] - '0', w[^1] == 'x' ? 255 : w[^1] - '0', (void*)m.MethodHandle.GetFunctionPointer(), (byte)(m.GetParameters().Length - 3)));
        }
        var v = stackalloc void*[] { &data->objint.mp_type_int, &data->objbool.mp_type_bool, &data->objstr.mp_type_str, &data->objstr.mp_type_bytes,
            &data->objtuple.mp_type_tuple, &data->objlist.mp_type_list, &data->objdict.mp_type_dict, &data->objrange.mp_type_range, &data->objslice.mp_type_slice, &data->objproperty.mp_type_property };
        // There are 40 type entries: the 10 listed above, then 5 types laid out consecutively from
        // mp_type_type, then 25 exceptions laid out from mp_type_BaseException.
        for (var i = 0; i < 40; i++)
        {
            var y = i < 10 ? (_mp_obj_type_t*)v[i] : i < 15 ? &data->objtype.mp_type_type + i - 10 : &data->objexcept.mp_type_BaseException + i - 15;
            *t++ = entry(y->name, y);
        }
        *t = entry(MP_QSTR_Ellipsis, &data->objsingleton.mp_const_ellipsis_obj);
        b->mp_module_builtins.type = &data->objmodule.mp_type_module;
        // The table holds 77 entries: __name__, 35 functions, 40 types and Ellipsis.
        b->mp_module_builtins.globals = mp_init_fixed_dict(data, &b->mp_module_builtins_globals, &b->mp_module_builtins_globals_table, 77);
    }
    static byte* builtin_abs(GlobalData* data, long n, byte** a) => mp_unary_op(data, MP_UNARY_OP_ABS, a[0]);
    static byte* builtin_len(GlobalData* data, long n, byte** a) => mp_obj_len(data, a[0]);
    static byte* builtin_iter(GlobalData* data, long n, byte** a) => mp_getiter(data, a[0], null);
    static byte* builtin_globals(GlobalData* data, long n, byte** a) => (byte*)mp_globals_get(data);
    static byte* builtin_locals(GlobalData* data, long n, byte** a) => (byte*)mp_locals_get(data);
    static byte* builtin_hash(GlobalData* data, long n, byte** a) => mp_unary_op(data, MP_UNARY_OP_HASH, a[0]);
    static byte* builtin_id(GlobalData* data, long n, byte** a) => mp_obj_id(data, a[0]);
    static byte* builtin_callable(GlobalData* data, long n, byte** a) => mp_obj_new_bool(data, mp_obj_is_callable(data, a[0]) != 0);
    static byte* builtin_divmod(GlobalData* data, long n, byte** a) => mp_binary_op(data, MP_BINARY_OP_DIVMOD, a[0], a[1]);
    static byte* builtin_setattr(GlobalData* data, long n, byte** a) { mp_store_attr(data, a[0], mp_obj_str_get_qstr(data, a[1]), a[2]); return mp_const_none(data); }
    static byte* int_with_prefix(GlobalData* data, byte* o, int @base)
    {
        // The value is read as an int and printed with its base prefix and lowercase digits; for
        // example, hex(255) gives "0xff".
        vstr_t s; mp_print_t p; vstr_init_print(data, &s, 16, &p); mp_print_mp_int(data, &p, MP_OBJ_NEW_SMALL_INT(mp_obj_get_int(data, o)), @base, 'a', PF_FLAG_SHOW_PREFIX, (byte)' ', 0, 0);
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &s);
    }
    static byte* builtin_bin(GlobalData* data, long n, byte** a) => int_with_prefix(data, a[0], 2);
    static byte* builtin_oct(GlobalData* data, long n, byte** a) => int_with_prefix(data, a[0], 8);
    static byte* builtin_hex(GlobalData* data, long n, byte** a) => int_with_prefix(data, a[0], 16);
    /// <summary>
    /// The dict serves as a set of names, with None as every value; a null map adds nothing.
    /// </summary>
    static void dir_add(GlobalData* data, byte* d, mp_map_t* map) { for (var i = 0; map != null && i < map->used; i++) mp_obj_dict_store(data, d, map->table[i].key, mp_const_none(data)); }
    static void dir_add_type(GlobalData* data, byte* d, _mp_obj_type_t* t)
    {
        dir_add(data, d, t->locals_dict == null ? null : &t->locals_dict->map);
        // Recurses through every base, and names that repeat collapse into one dict key.
        for (long i = 0; i < n_bases(data, t); i++) dir_add_type(data, d, base_at(data, t, i));
    }
    /// The names of the locals, or of an object's members, module globals and type (with its bases).
    static byte* builtin_dir(GlobalData* data, long n, byte** a)
    {
        var d = mp_obj_new_dict(data, 0); var t = n == 0 ? null : mp_obj_get_type(data, a[0]);
        // With no argument, the locals are used. Otherwise the instance's members are used when
        // is_class holds for its type, a module's globals for a module, and no map for anything
        // else.
        dir_add(data, d, n == 0 ? &mp_locals_get(data)->map : is_class(t) ? &((mp_obj_instance_t*)a[0])->members
            : t == &data->objmodule.mp_type_module ? &((_mp_obj_module_t*)a[0])->globals->map : null);
        // For a type object, its own attributes and bases are listed rather than those of type.
        if (n != 0) dir_add_type(data, d, t == &data->objtype.mp_type_type ? (_mp_obj_type_t*)a[0] : t);
        // sorted builds a list from the dict, which gives its keys in order.
        return builtin_sorted(data, 1, &d, null);
    }
    /// <summary>
    /// Both use one loop that returns as soon as an item's truth differs from n != 0. all arrives
    /// with n = 1 and returns False at the first falsy item. any passes n = 0 and returns True at
    /// the first truthy item. An exhausted iterator returns bool(n != 0).
    /// </summary>
    static byte* builtin_any(GlobalData* data, long n, byte** a) => builtin_all(data, 0, a);
    static byte* builtin_all(GlobalData* data, long n, byte** a)
    {
        var it = mp_getiter(data, a[0], null);
        for (byte* x; (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;) if ((mp_obj_is_true(data, x) != 0) != (n != 0)) return mp_obj_new_bool(data, n == 0);
        return mp_obj_new_bool(data, n != 0);
    }
    static byte* builtin_repr(GlobalData* data, long n, byte** a) => object_to_str(data, a[0], PRINT_REPR);
    static byte* builtin_chr(GlobalData* data, long n, byte** a)
    {
        var c = mp_obj_get_int(data, a[0]); var b = stackalloc byte[4];
        // The unsigned compare also rejects negative values; a valid code point is encoded to 1 to
        // 4 UTF-8 bytes.
        return (ulong)c < 0x110000 ? mp_obj_new_str(data, b, unichar_to_utf8(data, (int)c, b)) : value_error(data, "chr() arg not in range(0x110000)"u8);
    }
    static byte* builtin_ord(GlobalData* data, long n, byte** a)
    {
        long len; var s = mp_obj_str_get_data(data, a[0], &len);
        System.Text.Rune.DecodeFromUtf8(new ReadOnlySpan<byte>(s, (int)len), out var r, out var k);
        // The argument is accepted only when all of its bytes form one UTF-8 character, and a
        // bytes object only at length 1. For example, "é" has 2 bytes that decode as one rune and
        // gives 233, while b"\xc3\xa9" raises.
        return len > 0 && k == len && (len == 1 || !mp_obj_is_type(a[0], &data->objstr.mp_type_bytes)) ? MP_OBJ_NEW_SMALL_INT(len == 1 ? s[0] : r.Value)
            : type_error(data, "ord() expected a character, but string of length %d found"u8, len);
    }
    static byte* builtin___repl_print__(GlobalData* data, long n, byte** a)
    {
        // A REPL result of None prints nothing.
        if (a[0] != mp_const_none(data)) { mp_obj_print(data, a[0], PRINT_REPR); printf(data, cstr("\n"u8)); }
        return mp_const_none(data);
    }
    static byte* builtin_getattr(GlobalData* data, long n, byte** a)
    {
        var d = stackalloc byte*[2]; var q = mp_obj_str_get_qstr(data, a[1]);
        mp_load_method_protected(data, a[0], q, d, 0);
        // n = 0 is the hasattr mode, which reports whether any attribute was found.
        if (n == 0) return mp_obj_new_bool(data, d[0] != null);
        if (d[0] == null && n == 2) attribute_error(data, a[0], q);
        // With three arguments, a missing attribute returns the default. A found method is bound
        // to its object through the two-slot result.
        return d[0] == null ? a[2] : bind(data, d);
    }
    static byte* builtin_hasattr(GlobalData* data, long n, byte** a) => builtin_getattr(data, 0, a);
    /// Exception matching of a type is the subclass test (with a tuple of classes).
    static byte* builtin_isinstance(GlobalData* data, long n, byte** a) => mp_obj_new_bool(data, mp_obj_exception_match(data, (byte*)mp_obj_get_type(data, a[0]), a[1]) != 0);
    static byte* builtin_issubclass(GlobalData* data, long n, byte** a) => mp_obj_is_type(a[0], &data->objtype.mp_type_type)
        ? mp_obj_new_bool(data, mp_obj_exception_match(data, a[0], a[1]) != 0) : type_error(data, "issubclass() arg 1 must be a class"u8);
    static byte* builtin___build_class__(GlobalData* data, long n, byte** a)
    {
        // Runs the class body with a fresh dict as locals. The previous locals are restored even
        // when the body raises.
        var l = (mp_obj_dict_t*)mp_obj_new_dict(data, 0); var old = mp_locals_get(data); byte* cell;
        mp_locals_set(data, l);
        try { cell = mp_call_function_0(data, a[0]); } finally { mp_locals_set(data, old); }
        var c = mp_obj_new_type(data, mp_obj_str_get_qstr(data, a[1]), mp_obj_new_tuple(data, n - 2, a + 2), (byte*)l);
        // If the body returns a cell, which the class scope does for __class__, the new class is
        // stored in it.
        if (mp_obj_is_type(cell, &data->objcell.mp_type_cell)) mp_obj_cell_set(data, cell, c);
        return c;
    }
    static byte* builtin_exec(GlobalData* data, long n, byte** a)
    {
        // A negative n means eval, and k is the real argument count.
        long len, k = Math.Abs(n); var s = mp_obj_str_get_data(data, a[0], &len);
        var g = k > 1 && !is_none(data, a[1]) ? (mp_obj_dict_t*)a[1] : mp_globals_get(data);
        // Locals default to the given globals when globals were supplied, and otherwise to the
        // current locals.
        var l = k > 2 && !is_none(data, a[2]) ? (mp_obj_dict_t*)a[2] : k > 1 ? g : mp_locals_get(data);
        return mp_parse_compile_execute(data, mp_lexer_new_from_str_len(data, MP_QSTR__lt_string_gt_, s, len, 0), n < 0 ? MP_PARSE_EVAL_INPUT : MP_PARSE_FILE_INPUT, g, l);
    }
    static byte* builtin_eval(GlobalData* data, long n, byte** a) => builtin_exec(data, -n, a);
    static byte* builtin_min(GlobalData* data, long n, byte** a, mp_map_t* kw) => builtin_max(data, -n, a, kw);
    /// n &lt; 0: min.
    static byte* builtin_max(GlobalData* data, long n, byte** a, mp_map_t* kw)
    {
        byte* best = null, bk = null, key = map_value(data, kw, MP_QSTR_key);
        // One argument is iterated itself; several are gathered into a tuple. A negative n selects
        // min.
        var it = mp_getiter(data, n is 1 or -1 ? a[0] : mp_obj_new_tuple(data, Math.Abs(n), a), null);
        for (byte* x, k; (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;)
        {
            k = is_none(data, key) ? x : mp_call_function_1(data, key, x);
            // Only a strictly better key replaces the best, so the first of equal extremes is
            // kept; for example, max over 1, 3, 3 keeps the first 3.
            if (best == null || mp_obj_is_true(data, mp_binary_op(data, n > 0 ? MP_BINARY_OP_MORE : MP_BINARY_OP_LESS, k, bk)) != 0) { best = x; bk = k; }
        }
        // An empty input returns the default keyword if one was given, and otherwise raises
        // ValueError.
        return best != null || (best = map_value(data, kw, MP_QSTR_default)) != null ? best : value_error(data, "arg is an empty sequence"u8);
    }
    static byte* builtin_next(GlobalData* data, long n, byte** a)
    {
        var x = mp_iternext(data, a[0]);
        // A second argument is returned on exhaustion; without one, StopIteration is raised.
        return x != MP_OBJ_STOP_ITERATION ? x : n == 2 ? a[1] : nlr_raise(data, mp_obj_new_exception(data, &data->objexcept.mp_type_StopIteration));
    }
    static byte* builtin_pow(GlobalData* data, long n, byte** a)
    {
        if (n == 2) return mp_binary_op(data, MP_BINARY_OP_POWER, a[0], a[1]);
        long y = mp_obj_get_int(data, a[1]), z = mp_obj_get_int(data, a[2]);
        if (z == 0 || y < 0) value_error(data, z == 0 ? "pow() 3rd argument cannot be 0"u8 : "negative power with no float support"u8);
        // ModPow can leave a negative remainder for a negative base, so the result is reduced
        // again modulo z. For example, pow(-2, 3, 5) comes out as 2.
        return MP_OBJ_NEW_SMALL_INT(mp_small_int_modulo(data, (long)System.Numerics.BigInteger.ModPow(mp_obj_get_int(data, a[0]), y, z), z));
    }
    static byte* builtin_print(GlobalData* data, long n, byte** a, mp_map_t* kw)
    {
        byte* sep = map_value(data, kw, MP_QSTR_sep), end = map_value(data, kw, MP_QSTR_end); var p = mp_plat_print(data);
        // The loop runs n + 1 times. Before each argument except the first it prints sep, and on
        // the last round it prints end. For example, print(1, 2) writes "1", then " 2", then a
        // newline.
        for (long i = 0; i <= n; i++)
        {
            var o = i == n ? end : i > 0 ? sep : null;
            // A None or absent sep or end falls back to a space or a newline.
            if (is_none(data, o)) mp_print_str(data, p, cstr(i == n ? "\n"u8 : i > 0 ? " "u8 : ""u8));
            else mp_obj_print_helper(data, p, o, PRINT_STR);
            if (i < n) mp_obj_print_helper(data, p, a[i], PRINT_STR);
        }
        return mp_const_none(data);
    }
    /// <summary>
    /// Builds a new list from the iterable and sorts it in place, passing the keyword map on to
    /// list sort.
    /// </summary>
    static byte* builtin_sorted(GlobalData* data, long n, byte** a, mp_map_t* kw) { var l = mp_call_function_1(data, (byte*)&data->objlist.mp_type_list, a[0]); mp_obj_list_sort(data, 1, &l, kw); return l; }
    static byte* builtin_sum(GlobalData* data, long n, byte** a)
    {
        // The start value is 0 unless a second argument is given.
        var r = n == 2 ? a[1] : MP_OBJ_NEW_SMALL_INT(0); var it = mp_getiter(data, a[0], null);
        for (byte* x; (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;) r = mp_binary_op(data, MP_BINARY_OP_ADD, r, x);
        return r;
    }
}
