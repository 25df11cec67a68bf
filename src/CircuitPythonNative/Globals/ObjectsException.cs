using System;
using System.Runtime.InteropServices;
namespace CircuitPythonNative;
/// An exception: its type, the traceback as (file qstr, line, block qstr) triples (alloc and len count values), the args tuple.
public unsafe struct mp_obj_exception_t { public _mp_obj_type_t* type; public long traceback_alloc, traceback_len; public long* traceback_data; public mp_obj_tuple_t* args; }
public unsafe partial struct mp_state_ctx_t
{
    /// Given out when the heap is full; kept here so that its traceback is a root.
    public mp_obj_exception_t mp_emergency_exception;
}
public static unsafe partial class Globals
{
    /// Parent of each type of objexcept by position (-1: none).
    static readonly sbyte[] exception_parents = { -1, 0, 1, 0, 0, 0, 1, 6, 6, 1, 1, 1, 1, 1, 13, 13, 1, 1, 20, 1, 1, 1, 21, 1, 1, 0 };
    static void init_exceptions(GlobalData* data)
    {
        var types = &data->objexcept.mp_type_BaseException;
        var names = ("BaseException Exception StopIteration GeneratorExit SystemExit KeyboardInterrupt ArithmeticError ZeroDivisionError OverflowError " +
            "AssertionError AttributeError EOFError ImportError LookupError IndexError KeyError MemoryError NameError NotImplementedError OSError " +
            "RuntimeError SyntaxError IndentationError TypeError ValueError ReloadException").Split(' ');
        for (int i = 0; i < names.Length; i++)
        {
            var type = mp_init_type(data, types + i, Array.IndexOf(qstr_static_names, names[i]));
            type->print = &mp_obj_exception_print; type->make_new = &mp_obj_exception_make_new; type->attr = &mp_obj_exception_attr;
            type->parent = exception_parents[i] < 0 ? null : types + exception_parents[i];
        }
    }
    static mp_obj_exception_t* native_exception(GlobalData* data, byte* o) =>
        (mp_obj_exception_t*)(mp_obj_is_native_exception_instance(data, o) != 0 ? o : mp_instance_cast_to_native_base(data, o, (byte*)&data->objexcept.mp_type_BaseException));
    /// Whether type is ancestor or derives from it: native exception types here, other classes through mp_obj_is_subclass_fast.
    static bool exception_subclass(GlobalData* data, _mp_obj_type_t* type, void* ancestor)
    {
        while (type != null && type != ancestor && type->make_new == data->objexcept.mp_type_BaseException.make_new) type = (_mp_obj_type_t*)type->parent;
        return type != null && (type == ancestor || mp_obj_is_subclass_fast(data, (byte*)type, (byte*)ancestor) != 0);
    }
    public static void mp_obj_print_exception(GlobalData* data, mp_print_t* print, byte* exc)
    {
        long n = 0; long* v = null;
        if (mp_obj_is_exception_instance(data, exc) != 0) mp_obj_exception_get_traceback(data, exc, &n, &v);
        if (n > 0) mp_print_str(data, print, cstr("Traceback (most recent call last):\n"u8));
        for (long i = n - 3; i >= 0; i -= 3) mp_printf(data, print, cstr("  File \"%q\", line %d, in %q\n"u8), v[i], v[i + 1], v[i + 2]);
        mp_obj_print_helper(data, print, exc, PRINT_EXC);
        mp_print_str(data, print, cstr("\n"u8));
    }
    /// repr gives Name(args); str the lone argument (repr for KeyError) or the args tuple; PRINT_EXC gives "Name: " and the str form.
    public static void mp_obj_exception_print(GlobalData* data, mp_print_t* print, byte* o_in, int kind)
    {
        var o = (mp_obj_exception_t*)o_in; var len = o->args->len; var first = o->args->items;
        if (kind != PRINT_STR) mp_printf(data, print, cstr(kind == PRINT_REPR && len == 1 ? "%q("u8 : kind == PRINT_REPR || len == 0 ? "%q"u8 : "%q: "u8), (long)o->type->name);
        if (kind == PRINT_REPR && len == 1) { mp_obj_print_helper(data, print, first, PRINT_REPR); mp_print_str(data, print, cstr(")"u8)); }
        if (kind == PRINT_REPR || len > 1) { if (len != 1) mp_obj_tuple_print(data, print, (byte*)o->args, PRINT_REPR); return; }
        if (len == 1) mp_obj_print_helper(data, print, first, o->type == &data->objexcept.mp_type_KeyError ? PRINT_REPR : PRINT_STR);
    }
    public static byte mp_obj_is_native_exception_instance(GlobalData* data, byte* o) => (byte)(mp_obj_get_type(data, o)->make_new == data->objexcept.mp_type_BaseException.make_new ? 1 : 0);
    public static byte* mp_obj_exception_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 255, 0);
        return mp_obj_new_exception_args(data, type, n_args, args);
    }
    public static byte* mp_obj_exception_get_value(GlobalData* data, byte* self_in)
    {
        var args = native_exception(data, self_in)->args;
        return args->len == 0 ? mp_const_none(data) : args->items;
    }
    public static void mp_obj_exception_attr(GlobalData* data, byte* self_in, long attr, byte** dest)
    {
        if (dest[0] != null) return;
        if (attr == MP_QSTR_args) dest[0] = (byte*)native_exception(data, self_in)->args;
        if (attr == MP_QSTR_value || attr == MP_QSTR_errno) dest[0] = mp_obj_exception_get_value(data, self_in);
    }
    public static byte* mp_obj_new_exception(GlobalData* data, _mp_obj_type_t* exc_type) => mp_obj_new_exception_args(data, exc_type, 0, null);
    public static byte* mp_obj_new_exception_args(GlobalData* data, _mp_obj_type_t* exc_type, long n_args, byte** args)
    {
        var o = (mp_obj_exception_t*)m_malloc_maybe(data, sizeof(mp_obj_exception_t), 0);
        if (o == null) { o = &data->mp_state_ctx.mp_emergency_exception; n_args = 0; }
        *o = new mp_obj_exception_t { type = exc_type, args = (mp_obj_tuple_t*)mp_const_empty_tuple(data) };
        o->args = (mp_obj_tuple_t*)mp_obj_new_tuple(data, n_args, args);
        return (byte*)o;
    }
    public static byte* mp_obj_new_exception_arg1(GlobalData* data, _mp_obj_type_t* exc_type, byte* arg) => mp_obj_new_exception_args(data, exc_type, 1, &arg);
    public static byte* mp_obj_new_exception_msg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* msg) => mp_obj_new_exception_msg_varg(data, exc_type, msg);
    public static byte* mp_obj_new_exception_msg_varg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* fmt, params object[] arguments)
    {
        var handle = GCHandle.Alloc(arguments);
        var ap = new __va_list_tag { handle = GCHandle.ToIntPtr(handle) };
        try { return mp_obj_new_exception_msg_vlist(data, exc_type, fmt, &ap); }
        finally { handle.Free(); }
    }
    public static byte* mp_obj_new_exception_msg_vlist(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* fmt, __va_list_tag* ap)
    {
        var o = mp_obj_new_exception(data, exc_type);
        if (fmt == null || o == (byte*)&data->mp_state_ctx.mp_emergency_exception) return o;
        var text = stackalloc byte[256]; vstr_t vstr;
        vstr_init(data, &vstr, 32);
        vstr_vprintf(data, &vstr, decompress(data, fmt, text), ap);
        var arg = mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &vstr);
        ((mp_obj_exception_t*)o)->args = (mp_obj_tuple_t*)mp_obj_new_tuple(data, 1, &arg);
        return o;
    }
    public static byte mp_obj_is_exception_type(GlobalData* data, byte* self_in) =>
        (byte)(mp_obj_is_type(self_in, &data->objtype.mp_type_type) && exception_subclass(data, (_mp_obj_type_t*)self_in, &data->objexcept.mp_type_BaseException) ? 1 : 0);
    public static byte mp_obj_is_exception_instance(GlobalData* data, byte* self_in) => (byte)(exception_subclass(data, mp_obj_get_type(data, self_in), &data->objexcept.mp_type_BaseException) ? 1 : 0);
    public static byte mp_obj_exception_match(GlobalData* data, byte* exc, byte* exc_type)
    {
        long n; byte** items;
        if (mp_obj_is_type(exc_type, &data->objtuple.mp_type_tuple))
        {
            mp_obj_tuple_get(data, exc_type, &n, &items);
            for (long i = 0; i < n; i++) if (mp_obj_exception_match(data, exc, items[i]) != 0) return 1;
            return 0;
        }
        return (byte)(exception_subclass(data, mp_obj_is_exception_instance(data, exc) != 0 ? mp_obj_get_type(data, exc) : (_mp_obj_type_t*)exc, exc_type) ? 1 : 0);
    }
    public static void mp_obj_exception_clear_traceback(GlobalData* data, byte* self_in) => native_exception(data, self_in)->traceback_len = 0;
    public static void mp_obj_exception_add_traceback(GlobalData* data, byte* self_in, long @file, long line, long block)
    {
        var o = native_exception(data, self_in);
        if (o->traceback_len + 3 > o->traceback_alloc)
        {
            var values = (long*)(o->traceback_data == null ? m_malloc_maybe(data, 96, 0) : m_realloc_maybe(data, (byte*)o->traceback_data, 8 * o->traceback_alloc + 96, 1));
            if (values == null) return;
            o->traceback_data = values; o->traceback_alloc += 12;
        }
        var entry = o->traceback_data + o->traceback_len;
        entry[0] = @file; entry[1] = line; entry[2] = block;
        o->traceback_len += 3;
    }
    public static void mp_obj_exception_get_traceback(GlobalData* data, byte* self_in, long* n, long** values)
    {
        var o = native_exception(data, self_in);
        *n = o->traceback_len; *values = o->traceback_data;
    }
}
