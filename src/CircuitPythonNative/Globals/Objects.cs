using System;
namespace CircuitPythonNative;
/// An iterator whose own routine gives the next item (objpolyiter's type calls it).
public unsafe struct mp_obj_polymorph_iter_t { public _mp_obj_type_t* type; public delegate*<GlobalData*, byte*, byte*> iternext; }
/// Calls a __getitem__ method (fun, self) with 0, 1, ... until IndexError; without fun, subscripts self up to its len.
public unsafe struct mp_obj_getitem_iter_t { public _mp_obj_type_t* type; public byte* fun, self; public long index; }
public static unsafe partial class Globals
{
    public static void init_objects_a(GlobalData* data)
    {
        init_dict(data); init_exceptions(data); init_sequences(data);
        var type = mp_init_type(data, &data->objpolyiter.mp_type_polymorph_iter, MP_QSTR_iterator);
        type->getiter = &mp_identity_getiter; type->iternext = &polymorph_iternext;
        type = mp_init_type(data, &data->objgetitemiter.it_type, MP_QSTR_iterator);
        type->getiter = &mp_identity_getiter; type->iternext = &getitem_iternext;
    }
    /// Static var-argument methods (24-byte objects); arities[i] = min | max &lt;&lt; 4 (| 0x100: keywords).
    static void init_locals(GlobalData* data, _mp_obj_type_t* type, mp_obj_dict_t* dict, long* table, long* objects, string method_names, int[] arities, delegate*<GlobalData*, long, byte**, byte*>[] funs)
    {
        var names = method_names.Split(' ');
        type->locals_dict = mp_init_fixed_dict(data, dict, (_mp_rom_map_elem_t*)table, names.Length);
        for (int i = 0; i < names.Length; i++, objects += 3)
        {
            var q = Array.IndexOf(qstr_static_names, names[i]);
            objects[0] = (long)&data->objfun.mp_type_fun_builtin_var; objects[1] = arities[i] >> 8 | (arities[i] & 15) << 8 | (arities[i] >> 4 & 15) << 16; objects[2] = (long)funs[i];
            table[2 * i] = (long)MP_OBJ_NEW_QSTR(q < 0 ? qstr_static_names.Length + Array.IndexOf(qstr_extra_names, names[i]) : q); table[2 * i + 1] = (long)objects;
        }
    }
    static byte* polymorph_iternext(GlobalData* data, byte* self) => ((mp_obj_polymorph_iter_t*)self)->iternext(data, self);
    static byte* getitem_iternext(GlobalData* data, byte* self_in)
    {
        var self = (mp_obj_getitem_iter_t*)self_in; var index = MP_OBJ_NEW_SMALL_INT(self->index++);
        if (self->fun == null) return self->index > MP_OBJ_SMALL_INT_VALUE(mp_obj_len(data, self->self)) ? MP_OBJ_STOP_ITERATION : mp_obj_subscr(data, self->self, index, MP_OBJ_SENTINEL);
        var args = stackalloc byte*[] { self->fun, self->self, index };
        nlr_buf_t nlr = default;
        try { nlr_push_tail(data, &nlr); var value = mp_call_method_n_kw(data, 1, 0, args); nlr_pop(data); return value; }
        catch (LongjmpException)
        {
            var e = &data->objexcept;
            if (mp_obj_exception_match(data, nlr.ret_val, (byte*)&e->mp_type_IndexError) == 0 && mp_obj_exception_match(data, nlr.ret_val, (byte*)&e->mp_type_StopIteration) == 0) nlr_jump(data, nlr.ret_val);
            return MP_OBJ_STOP_ITERATION;
        }
    }
    public static byte* mp_obj_new_getitem_iter(GlobalData* data, byte** args, mp_obj_iter_buf_t* iter_buf)
    {
        var o = iter_buf != null ? (mp_obj_getitem_iter_t*)iter_buf : m_new_obj<mp_obj_getitem_iter_t>(data);
        *o = new mp_obj_getitem_iter_t { type = &data->objgetitemiter.it_type, fun = args[0], self = args[1] };
        return (byte*)o;
    }
    public static _mp_obj_type_t* mp_obj_get_type(GlobalData* data, byte* o_in) =>
        mp_obj_is_small_int(o_in) ? &data->objint.mp_type_int : mp_obj_is_qstr(o_in) ? &data->objstr.mp_type_str : ((mp_obj_base_t*)o_in)->type;
    public static byte* mp_obj_get_type_str(GlobalData* data, byte* o_in) => qstr_str(data, mp_obj_get_type(data, o_in)->name);
    public static void mp_obj_print_helper(GlobalData* data, mp_print_t* print, byte* o_in, int kind)
    {
        var type = mp_obj_get_type(data, o_in);
        if (type->print != null) type->print(data, print, o_in, kind);
        else mp_printf(data, print, cstr("<%q object at %p>"u8), (long)type->name, (IntPtr)o_in);
    }
    public static void mp_obj_print(GlobalData* data, byte* o_in, int kind) => mp_obj_print_helper(data, mp_plat_print(data), o_in, kind);
    public static byte mp_obj_is_true(GlobalData* data, byte* arg)
    {
        if (arg == mp_const_false(data) || arg == mp_const_none(data) || arg == MP_OBJ_NEW_SMALL_INT(0)) return 0;
        if (arg == mp_const_true(data) || mp_obj_is_small_int(arg)) return 1;
        var type = mp_obj_get_type(data, arg);
        var result = type->unary_op != null ? type->unary_op(data, MP_UNARY_OP_BOOL, arg) : null;
        if (result != null) return (byte)(result == mp_const_true(data) ? 1 : 0);
        var len = mp_obj_len_maybe(data, arg);
        return (byte)(len != MP_OBJ_NEW_SMALL_INT(0) ? 1 : 0);
    }
    public static byte* mp_obj_len_maybe(GlobalData* data, byte* o_in)
    {
        var type = mp_obj_get_type(data, o_in);
        return type->unary_op != null ? type->unary_op(data, MP_UNARY_OP_LEN, o_in) : null;
    }
    public static byte mp_obj_is_callable(GlobalData* data, byte* o_in)
    {
        var type = mp_obj_get_type(data, o_in);
        if (type->call == null) return 0;
        return type->make_new == (delegate*<GlobalData*, _mp_obj_type_t*, long, byte**, mp_map_t*, byte*>)&mp_obj_instance_make_new ? mp_obj_instance_is_callable(data, o_in) : (byte)1;
    }
    public static byte mp_obj_equal(GlobalData* data, byte* o1, byte* o2)
    {
        byte* t1, t2; long n1, n2;
        if (o1 == o2) return 1;
        if (mp_obj_is_small_int(o1) && mp_obj_is_small_int(o2) || mp_obj_is_qstr(o1) && mp_obj_is_qstr(o2)) return 0;
        int k1 = obj_text(data, o1, &t1, &n1), k2 = obj_text(data, o2, &t2, &n2);
        if (k1 != 0 && k2 != 0) return (byte)(k1 == k2 && new ReadOnlySpan<byte>(t1, (int)n1).SequenceEqual(new ReadOnlySpan<byte>(t2, (int)n2)) ? 1 : 0);
        for (int i = 0; i < 2; i++)
        {
            var type = mp_obj_get_type(data, i == 0 ? o1 : o2);
            var result = type->binary_op != null ? type->binary_op(data, MP_BINARY_OP_EQUAL, i == 0 ? o1 : o2, i == 0 ? o2 : o1) : null;
            if (result != null) return mp_obj_is_true(data, result);
        }
        return 0;
    }
    public static long mp_obj_get_int(GlobalData* data, byte* arg)
    {
        long value;
        if (mp_obj_get_int_maybe(data, arg, &value) == 0) raise_for_type(data, "can't convert %s to int"u8, arg);
        return value;
    }
    public static long mp_obj_get_int_truncated(GlobalData* data, byte* arg) => mp_obj_get_int(data, arg);
    public static byte mp_obj_get_int_maybe(GlobalData* data, byte* arg, long* value)
    {
        if (mp_obj_is_small_int(arg)) *value = MP_OBJ_SMALL_INT_VALUE(arg);
        else if (mp_obj_is_type(arg, &data->objbool.mp_type_bool)) *value = ((_mp_obj_bool_t*)arg)->value;
        else return 0;
        return 1;
    }
    public static void mp_obj_get_array(GlobalData* data, byte* o, long* len, byte*** items)
    {
        if (is_list(data, o)) mp_obj_list_get(data, o, len, items);
        else if (mp_obj_get_type(data, o)->getiter == data->objtuple.mp_type_tuple.getiter) mp_obj_tuple_get(data, o, len, items);
        else raise_for_type(data, "object '%s' isn't a tuple or list"u8, o);
    }
    public static void mp_obj_get_array_fixed_n(GlobalData* data, byte* o, long len, byte*** items)
    {
        long n;
        mp_obj_get_array(data, o, &n, items);
        if (n != len) mp_raise_ValueError_varg(data, MP_ERROR_TEXT(data, "requested length %d but object has length %d"u8), len, n);
    }
    public static long mp_get_index(GlobalData* data, _mp_obj_type_t* type, long len, byte* index, byte is_slice)
    {
        long i;
        if (mp_obj_get_int_maybe(data, index, &i) == 0) mp_raise_TypeError_varg(data, MP_ERROR_TEXT(data, "%q indices must be integers, not %s"u8), (long)type->name, (IntPtr)mp_obj_get_type_str(data, index));
        if (i < 0) i += len;
        if (is_slice != 0) return Math.Clamp(i, 0, len);
        if (i < 0 || i >= len) mp_raise_msg_varg(data, &data->objexcept.mp_type_IndexError, MP_ERROR_TEXT(data, "%q index out of range"u8), (long)type->name);
        return i;
    }
    public static byte* mp_obj_id(GlobalData* data, byte* o_in) => mp_obj_is_small_int(o_in) ? o_in : MP_OBJ_NEW_SMALL_INT((long)o_in);
    public static byte* mp_obj_len(GlobalData* data, byte* o_in)
    {
        var len = mp_obj_len_maybe(data, o_in);
        if (len == null) raise_for_type(data, "object of type '%s' has no len()"u8, o_in);
        return len;
    }
    public static byte* mp_obj_subscr(GlobalData* data, byte* @base, byte* index, byte* value)
    {
        var type = mp_obj_get_type(data, @base);
        var result = type->subscr != null ? type->subscr(data, @base, index, value) : null;
        if (result == null) raise_for_type(data, value == MP_OBJ_SENTINEL ? "'%s' object isn't subscriptable"u8 : "'%s' object doesn't support item assignment"u8, @base);
        return result;
    }
    static void raise_for_type(GlobalData* data, ReadOnlySpan<byte> message, byte* o) => mp_raise_TypeError_varg(data, MP_ERROR_TEXT(data, message), (IntPtr)mp_obj_get_type_str(data, o));
    public static byte* mp_identity(GlobalData* data, byte* self) => self;
    public static byte* mp_identity_getiter(GlobalData* data, byte* self, mp_obj_iter_buf_t* iter_buf) => self;
    public static byte* mp_obj_new_generic_iterator(GlobalData* data, byte* obj, mp_obj_iter_buf_t* iter_buf)
    {
        var args = stackalloc byte*[] { null, obj };
        return mp_obj_new_getitem_iter(data, args, iter_buf);
    }
    public static byte mp_get_buffer(GlobalData* data, byte* obj, mp_buffer_info_t* bufinfo, long flags)
    {
        var type = mp_obj_get_type(data, obj);
        return (byte)(type->buffer_p != null && type->buffer_p(data, obj, bufinfo, flags) == 0 ? 1 : 0);
    }
    public static void mp_get_buffer_raise(GlobalData* data, byte* obj, mp_buffer_info_t* bufinfo, long flags)
    {
        if (mp_get_buffer(data, obj, bufinfo, flags) == 0) mp_raise_TypeError(data, MP_ERROR_TEXT(data, "object with buffer protocol required"u8));
    }
    public static byte* mp_generic_unary_op(GlobalData* data, int op, byte* o_in) => op == MP_UNARY_OP_HASH ? mp_obj_id(data, o_in) : null;
    static byte is_of(GlobalData* data, byte* o, _mp_obj_type_t* type) => (byte)(mp_obj_get_type(data, o) == type ? 1 : 0);
    public static byte dotnet_obj_is_none(GlobalData* data, byte* o_in) => (byte)(o_in == mp_const_none(data) ? 1 : 0);
    public static byte dotnet_obj_is_small_int(GlobalData* data, byte* o_in) => (byte)(mp_obj_is_small_int(o_in) ? 1 : 0);
    public static byte dotnet_obj_is_int(GlobalData* data, byte* o_in) => is_of(data, o_in, &data->objint.mp_type_int);
    public static byte dotnet_obj_is_str(GlobalData* data, byte* o_in) => is_of(data, o_in, &data->objstr.mp_type_str);
    public static byte dotnet_obj_is_bytes(GlobalData* data, byte* o_in) => is_of(data, o_in, &data->objstr.mp_type_bytes);
    public static byte dotnet_obj_is_tuple(GlobalData* data, byte* o_in) => is_of(data, o_in, &data->objtuple.mp_type_tuple);
    public static byte dotnet_obj_is_list(GlobalData* data, byte* o_in) => is_of(data, o_in, &data->objlist.mp_type_list);
    public static byte dotnet_obj_is_dict(GlobalData* data, byte* o_in) => is_of(data, o_in, &data->objdict.mp_type_dict);
    public static byte dotnet_obj_is_fun(GlobalData* data, byte* o_in)
    {
        var type = mp_obj_get_type(data, o_in);
        return (byte)(type >= &data->objfun.mp_type_fun_builtin_0 && type <= &data->objfun.mp_type_fun_bc || type == &data->objclosure.closure_type ? 1 : 0);
    }
    public static byte dotnet_obj_is_exception(GlobalData* data, byte* o_in) => mp_obj_is_exception_instance(data, o_in);
}
