/*
 * Sets up the iterator types and provides the generic object operations built on type slots. These
 * cover type lookup for tagged values, printing, truth, equality, integer and index conversion,
 * subscription, buffers and the dotnet_obj_is_* tests. Most operations fetch the type with
 * mp_obj_get_type and call one of its slots, raising TypeError with the type name when the slot is
 * missing. Iteration by indexing uses mp_obj_getitem_iter_t, written into a caller-provided
 * iterator buffer.
 */
namespace CircuitPythonNative;
/// <summary>
/// fun is null for plain sequence indexing, and index is the next position to fetch.
/// </summary>
public unsafe struct mp_obj_getitem_iter_t { public _mp_obj_type_t* type; public byte* fun, self; public long index; }
public static unsafe partial class Globals
{
    public static void init_objects(GlobalData* data)
    {
        init_dict(data); init_exceptions(data); init_sequences(data);
        var t = mp_init_type(data, &data->objpolyiter.mp_type_polymorph_iter, MP_QSTR_iterator); t->getiter = &mp_identity_getiter; t->iternext = &polymorph_iternext;
        // The getitem iterator type is copied from the fully set-up polymorph type, then given its
        // own iternext, so the copy must come after the assignments above.
        data->objgetitemiter.it_type = *t; data->objgetitemiter.it_type.iternext = &getitem_iternext;
    }
    static void init_locals(GlobalData* data, _mp_obj_type_t* type, mp_obj_dict_t* dict, long* table, long* o, string names, int[] arities, delegate*<GlobalData*, long, byte**, byte*>[] funs)
    {
        var n = names.Split(' '); type->locals_dict = mp_init_fixed_dict(data, dict, (_mp_rom_map_elem_t*)table, n.Length);
        // arities packs each method's data: bits 0-3 hold the minimum, bits 4-7 the maximum and
        // bits 8 and up the takes_kw flag, so 0x121 means min 1, max 2, keywords taken. A name's
        // qstr id is its position in qstr_static_names followed by qstr_extra_names, so a name
        // missing from both gets id -1. Each function object takes three longs at o.
        for (int i = 0, a; i < n.Length; i++, o += 3)
            ((_mp_rom_map_elem_t*)table)[i] = entry(Array.IndexOf([.. qstr_static_names, .. qstr_extra_names], n[i]), fun_var(data, o, (a = arities[i]) & 15, a >> 4 & 15, funs[i], (byte)(a >> 8)));
    }
    /// <summary>
    /// Objects of this type keep their own iternext function in the second pointer-sized slot,
    /// right after the type pointer.
    /// </summary>
    static byte* polymorph_iternext(GlobalData* data, byte* self) => ((delegate*<GlobalData*, byte*, byte*>*)self)[1](data, self);
    static byte* getitem_iternext(GlobalData* data, byte* self)
    {
        var s = (mp_obj_getitem_iter_t*)self; var i = MP_OBJ_NEW_SMALL_INT(s->index++); nlr_buf_t nlr = default;
        // i holds the position before the increment. Without fun, iteration stops once the new
        // index exceeds the length: for length 2, positions 0 and 1 are fetched and position 2
        // stops. MP_OBJ_SENTINEL as value makes mp_obj_subscr a load.
        if (s->fun == null) return s->index > MP_OBJ_SMALL_INT_VALUE(mp_obj_len(data, s->self)) ? MP_OBJ_STOP_ITERATION : mp_obj_subscr(data, s->self, i, MP_OBJ_SENTINEL);
        // The function receives (self, index). An IndexError or StopIteration it raises ends the
        // iteration; any other exception is raised again.
        try { nlr_push_tail(data, &nlr); var v = mp_call_function_2(data, s->fun, s->self, i); nlr_pop(data); return v; }
        catch (LongjmpException) { var e = nlr.ret_val; return is_exc(data, e, &data->objexcept.mp_type_IndexError) || is_exc(data, e, &data->objexcept.mp_type_StopIteration) ? MP_OBJ_STOP_ITERATION : nlr_raise(data, e); }
    }
    /// <summary>
    /// ib must be large enough for mp_obj_getitem_iter_t. args[0] is the function (null for plain
    /// indexing) and args[1] the object.
    /// </summary>
    public static byte* mp_obj_new_getitem_iter(GlobalData* data, byte** args, mp_obj_iter_buf_t* ib)
    {
        *(mp_obj_getitem_iter_t*)ib = new mp_obj_getitem_iter_t { type = &data->objgetitemiter.it_type, fun = args[0], self = args[1] }; return (byte*)ib;
    }
    /// <summary>
    /// Small ints and qstrs have no header, so their type comes from the tag; any other value must
    /// point to an object whose first field is its type.
    /// </summary>
    public static _mp_obj_type_t* mp_obj_get_type(GlobalData* data, byte* o) => mp_obj_is_small_int(o) ? &data->objint.mp_type_int : mp_obj_is_qstr(o) ? &data->objstr.mp_type_str : ((mp_obj_base_t*)o)->type;
    public static byte* mp_obj_get_type_str(GlobalData* data, byte* o) => qstr_str(data, mp_obj_get_type(data, o)->name);
    public static void mp_obj_print_helper(GlobalData* data, mp_print_t* pr, byte* o, int kind)
    {
        var t = mp_obj_get_type(data, o);
        if (t->print != null) t->print(data, pr, o, kind); else mp_printf(data, pr, cstr("<%q object at %p>"u8), t->name, (IntPtr)o);
    }
    public static void mp_obj_print(GlobalData* data, byte* o, int kind) => mp_obj_print_helper(data, mp_plat_print(data), o, kind);
    public static byte mp_obj_is_true(GlobalData* data, byte* arg)
    {
        // None is false. Otherwise the bool result is used, falling back to the length, and
        // anything but False or small int 0 is true. A type with neither answer gives null, which
        // counts as true, while an empty list's length 0 counts as false.
        if (arg == mp_const_none(data)) return 0;
        var r = unary_maybe(data, MP_UNARY_OP_BOOL, arg);
        if (r == null) r = mp_obj_len_maybe(data, arg);
        return (byte)(r != mp_const_false(data) && r != MP_OBJ_NEW_SMALL_INT(0) ? 1 : 0);
    }
    static byte* unary_maybe(GlobalData* data, int op, byte* o) { var t = mp_obj_get_type(data, o); return t->unary_op != null ? t->unary_op(data, op, o) : null; }
    public static byte* mp_obj_len_maybe(GlobalData* data, byte* o) => unary_maybe(data, MP_UNARY_OP_LEN, o);
    /// <summary>
    /// Instances have callability decided by mp_obj_instance_is_callable, even when their type has
    /// a call slot.
    /// </summary>
    public static byte mp_obj_is_callable(GlobalData* data, byte* o) => mp_obj_get_type(data, o)->call == null ? (byte)0 : is_instance(o) ? mp_obj_instance_is_callable(data, o) : (byte)1;
    public static byte mp_obj_equal(GlobalData* data, byte* o1, byte* o2)
    {
        if (o1 == o2) return 1;
        // Two distinct values that are not object pointers, such as small ints or qstrs, are
        // unequal without asking any type.
        if (!mp_obj_is_obj(o1) && !mp_obj_is_obj(o2)) return 0;
        // The left operand's type is tried first, then the right's with operands swapped. No
        // answer from either means unequal.
        var r = binary_maybe(data, MP_BINARY_OP_EQUAL, o1, o2); if (r == null) r = binary_maybe(data, MP_BINARY_OP_EQUAL, o2, o1);
        return r == null ? (byte)0 : mp_obj_is_true(data, r);
    }
    public static long mp_obj_get_int(GlobalData* data, byte* arg) { long v; if (mp_obj_get_int_maybe(data, arg, &v) == 0) raise_for_type(data, "can't convert %s to int"u8, arg); return v; }
    public static long mp_obj_get_int_truncated(GlobalData* data, byte* arg) => mp_obj_get_int(data, arg);
    public static byte mp_obj_get_int_maybe(GlobalData* data, byte* arg, long* value) { if (!is_int(data, arg)) return 0; *value = int_value(arg); return 1; }
    public static void mp_obj_get_array(GlobalData* data, byte* o, long* len, byte*** items)
    {
        // Accepts any type whose subscr handler is the tuple's. Lists among them are read as lists
        // and the rest as tuples.
        if (mp_obj_get_type(data, o)->subscr != data->objtuple.mp_type_tuple.subscr) raise_for_type(data, "object '%s' isn't a tuple or list"u8, o);
        if (is_list(data, o)) mp_obj_list_get(data, o, len, items); else mp_obj_tuple_get(data, o, len, items);
    }
    public static void mp_obj_get_array_fixed_n(GlobalData* data, byte* o, long len, byte*** items)
    {
        long n; mp_obj_get_array(data, o, &n, items);
        if (n != len) value_error(data, "requested length %d but object has length %d"u8, len, n);
    }
    public static long mp_get_index(GlobalData* data, _mp_obj_type_t* type, long len, byte* ix, byte is_slice)
    {
        long i;
        if (mp_obj_get_int_maybe(data, ix, &i) == 0) type_error(data, "%q indices must be integers, not %s"u8, type->name, type_name(data, ix));
        // Negative indexes count from the end. Slice bounds clamp to 0..len, and a plain index
        // gets one unsigned compare that also rejects values still negative. Example with len 5:
        // -2 gives 3 and -7 raises IndexError, while as slice bounds -7 gives 0 and 9 gives 5.
        if (i < 0) i += len;
        if (is_slice != 0) return Math.Clamp(i, 0, len);
        if ((ulong)i >= (ulong)len) raise_msg(data, &data->objexcept.mp_type_IndexError, "%q index out of range"u8, type->name);
        return i;
    }
    /// <summary>
    /// Small ints are their own id; other values use their address as a small int.
    /// </summary>
    public static byte* mp_obj_id(GlobalData* data, byte* o) => mp_obj_is_small_int(o) ? o : MP_OBJ_NEW_SMALL_INT((long)o);
    public static byte* mp_obj_len(GlobalData* data, byte* o) => mp_unary_op(data, MP_UNARY_OP_LEN, o);
    public static byte* mp_obj_subscr(GlobalData* data, byte* @base, byte* ix, byte* value)
    {
        var t = mp_obj_get_type(data, @base); var r = t->subscr != null ? t->subscr(data, @base, ix, value) : null;
        // A null result means the operation is unsupported. MP_OBJ_SENTINEL marks a load, so the
        // message picks not subscriptable over item assignment.
        return r != null ? r : raise_for_type(data, value == MP_OBJ_SENTINEL ? "'%s' object isn't subscriptable"u8 : "'%s' object doesn't support item assignment"u8, @base);
    }
    static byte* raise_for_type(GlobalData* data, ReadOnlySpan<byte> message, byte* o) => type_error(data, message, type_name(data, o));
    public static byte* mp_identity(GlobalData* data, byte* self) => self;
    public static byte* mp_identity_getiter(GlobalData* data, byte* self, mp_obj_iter_buf_t* ib) => self;
    /// <summary>
    /// Without a function the iterator works by len and subscr. The stack arguments are copied into
    /// ib, so their lifetime does not matter.
    /// </summary>
    public static byte* mp_obj_new_generic_iterator(GlobalData* data, byte* obj, mp_obj_iter_buf_t* ib) { var a = stackalloc byte*[] { null, obj }; return mp_obj_new_getitem_iter(data, a, ib); }
    public static byte mp_get_buffer(GlobalData* data, byte* obj, mp_buffer_info_t* bi, long flags) { var t = mp_obj_get_type(data, obj); return (byte)(t->buffer_p != null && t->buffer_p(data, obj, bi, flags) == 0 ? 1 : 0); }
    public static void mp_get_buffer_raise(GlobalData* data, byte* obj, mp_buffer_info_t* bi, long flags) { if (mp_get_buffer(data, obj, bi, flags) == 0) raise_for_type(data, "object with buffer protocol required"u8, obj); }
    /// <summary>
    /// Only hash is handled, by identity; other ops return null as unsupported.
    /// </summary>
    public static byte* mp_generic_unary_op(GlobalData* data, int op, byte* o) => op == MP_UNARY_OP_HASH ? mp_obj_id(data, o) : null;
    /// <summary>
    /// Exact type match only, so instances of subclasses do not count.
    /// </summary>
    static byte is_of(GlobalData* data, byte* o, _mp_obj_type_t* type) => (byte)(mp_obj_get_type(data, o) == type ? 1 : 0);
    public static byte dotnet_obj_is_none(GlobalData* data, byte* o) => (byte)(o == mp_const_none(data) ? 1 : 0);
    public static byte dotnet_obj_is_small_int(GlobalData* data, byte* o) => (byte)(mp_obj_is_small_int(o) ? 1 : 0);
    public static byte dotnet_obj_is_int(GlobalData* data, byte* o) => is_of(data, o, &data->objint.mp_type_int);
    public static byte dotnet_obj_is_str(GlobalData* data, byte* o) => is_of(data, o, &data->objstr.mp_type_str);
    public static byte dotnet_obj_is_bytes(GlobalData* data, byte* o) => is_of(data, o, &data->objstr.mp_type_bytes);
    public static byte dotnet_obj_is_tuple(GlobalData* data, byte* o) => is_of(data, o, &data->objtuple.mp_type_tuple);
    public static byte dotnet_obj_is_list(GlobalData* data, byte* o) => is_of(data, o, &data->objlist.mp_type_list);
    public static byte dotnet_obj_is_dict(GlobalData* data, byte* o) => is_of(data, o, &data->objdict.mp_type_dict);
    public static byte dotnet_obj_is_fun(GlobalData* data, byte* o)
    {
        var t = mp_obj_get_type(data, o);
        // Relies on the function types from mp_type_fun_builtin_0 through mp_type_fun_bc lying
        // consecutively in objfun; closures are matched separately.
        return (byte)(t >= &data->objfun.mp_type_fun_builtin_0 && t <= &data->objfun.mp_type_fun_bc || t == &data->objclosure.closure_type ? 1 : 0);
    }
    public static byte dotnet_obj_is_exception(GlobalData* data, byte* o) => mp_obj_is_exception_instance(data, o);
}
