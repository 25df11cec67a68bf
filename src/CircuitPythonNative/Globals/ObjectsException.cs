/*
 * Builds and inspects exception objects. init_exceptions gives each exception type in the module
 * table the same print, make_new and attr hooks and links each type to its parent. The
 * constructors below fill an mp_obj_exception_t whose args is always a tuple, and they format any
 * message once into a single str argument. A traceback is a growing array of (file, line, block)
 * triples: mp_obj_exception_add_traceback appends to it and mp_obj_print_exception prints it in
 * reverse. When memory runs out, construction falls back to the one shared mp_emergency_exception,
 * with no args and no message.
 */
namespace CircuitPythonNative;
public unsafe struct mp_obj_exception_t { public _mp_obj_type_t* type; public long traceback_len; public long* traceback_data; public mp_obj_tuple_t* args; }
public unsafe partial struct mp_state_ctx_t { public mp_obj_exception_t mp_emergency_exception; }
public static unsafe partial class Globals
{
    static void init_exceptions(GlobalData* data)
    {
        var b = &data->objexcept.mp_type_BaseException;
        foreach (var f in typeof(Modules.objexcept.ModuleData).GetFields())
        {
            // The field's byte offset divided by 120 gives its slot i. The slot picks both the
            // type at b + i and a character of the string. That character minus 'A' is the
            // parent's slot, and any character below 'A' makes p negative, so the type gets no
            // parent.
            int i = (int)Marshal.OffsetOf<Modules.objexcept.ModuleData>(f.Name) / 120, p = "@ABAAABGGBBBBBNNBBUBBBVBBA"[i] - 'A';
            // Drops the first eight characters of the field name and uses the index of the rest in
            // qstr_static_names as the type's name.
            var t = mp_init_type(data, b + i, Array.IndexOf(qstr_static_names, f.Name[8..]));
            t->print = &mp_obj_exception_print; t->make_new = &mp_obj_exception_make_new; t->attr = &mp_obj_exception_attr; t->parent = p < 0 ? null : b + p;
        }
    }
    /// <summary>
    /// The accessors below reach the exception struct through this, at the address op_native gives
    /// for o.
    /// </summary>
    static mp_obj_exception_t* native_exception(GlobalData* data, byte* o) => (mp_obj_exception_t*)op_native(o);
    public static void mp_obj_print_exception(GlobalData* data, mp_print_t* pr, byte* exc)
    {
        long n = 0; long* v = null;
        // For anything that isn't an exception instance, n stays 0, so no traceback header prints
        // and only the object itself is shown.
        if (mp_obj_is_exception_instance(data, exc) != 0) mp_obj_exception_get_traceback(data, exc, &n, &v);
        if (n > 0) mp_print_str(data, pr, cstr("Traceback (most recent call last):\n"u8));
        // Triples are read from the last one back: with n = 6 the entry at 3 prints before the
        // entry at 0, the reverse of the order add_traceback appended them.
        for (long i = n - 3; i >= 0; i -= 3) mp_printf(data, pr, cstr("  File \"%q\", line %d, in %q\n"u8), v[i], v[i + 1], v[i + 2]);
        mp_obj_print_helper(data, pr, exc, PRINT_EXC); mp_print_str(data, pr, cstr("\n"u8));
    }
    public static void mp_obj_exception_print(GlobalData* data, mp_print_t* pr, byte* o_in, int kind) => exception_print(data, pr, o_in, kind, ((mp_obj_base_t*)o_in)->type->name);
    /// name: of the exception's type, or of the class whose instance holds it as its native part.
    static void exception_print(GlobalData* data, mp_print_t* pr, byte* o_in, int kind, long name)
    {
        var o = (mp_obj_exception_t*)o_in; var n = o->args->len; bool r = kind == PRINT_REPR;
        // For PRINT_REPR, no args gives Name() through the empty tuple, one arg gives
        // Name(repr(arg)) and two give Name(a, b). For PRINT_STR the name is left out: no args
        // prints nothing, one prints str(arg) and more print the tuple. Other kinds print Name, or
        // Name: followed by what PRINT_STR would show.
        if (kind != PRINT_STR) mp_printf(data, pr, cstr(r && n == 1 ? "%q("u8 : r || n == 0 ? "%q"u8 : "%q: "u8), name);
        // KeyError is matched exactly, not by subclass, and shows its single argument with repr,
        // so a missing key 'a' prints with its quotes.
        if (r ? n != 1 : n > 1) mp_obj_tuple_print(data, pr, (byte*)o->args, PRINT_REPR);
        else if (n == 1) { mp_obj_print_helper(data, pr, o->args->items, r || o->type == &data->objexcept.mp_type_KeyError ? PRINT_REPR : PRINT_STR); if (r) mp_print_str(data, pr, cstr(")"u8)); }
    }
    /// <summary>
    /// True for any type whose constructor is mp_obj_exception_make_new, which init_exceptions
    /// installs on each type in the module table.
    /// </summary>
    public static byte mp_obj_is_native_exception_instance(GlobalData* data, byte* o) => (byte)(mp_obj_get_type(data, o)->make_new == data->objexcept.mp_type_BaseException.make_new ? 1 : 0);
    public static byte* mp_obj_exception_make_new(GlobalData* data, _mp_obj_type_t* type, long na, byte** args, mp_map_t* kw) { mp_arg_check_num(data, na, kw, 0, 255, 0); return mp_obj_new_exception_args(data, type, na, args); }
    /// <summary>
    /// The first argument, or None when the exception has none.
    /// </summary>
    public static byte* mp_obj_exception_get_value(GlobalData* data, byte* self) { var a = native_exception(data, self)->args; return a->len == 0 ? mp_const_none(data) : a->items; }
    public static void mp_obj_exception_attr(GlobalData* data, byte* self, long attr, byte** dest)
    {
        // Only loads are answered (dest[0] still null). errno and value give the same thing, and
        // any other name leaves dest[0] null.
        if (dest[0] == null) dest[0] = attr == MP_QSTR_args ? (byte*)native_exception(data, self)->args : attr == MP_QSTR_value || attr == MP_QSTR_errno ? mp_obj_exception_get_value(data, self) : null;
    }
    public static byte* mp_obj_new_exception(GlobalData* data, _mp_obj_type_t* t) => mp_obj_new_exception_args(data, t, 0, null);
    public static byte* mp_obj_new_exception_args(GlobalData* data, _mp_obj_type_t* t, long na, byte** args)
    {
        var o = (mp_obj_exception_t*)m_malloc_maybe(data, sizeof(mp_obj_exception_t), 0);
        // On allocation failure the shared emergency object is reused and overwritten. na is
        // forced to 0 so args becomes the preallocated empty tuple and nothing more is allocated.
        if (o == null) { o = &data->mp_state_ctx.mp_emergency_exception; na = 0; }
        *o = new mp_obj_exception_t { type = t, args = (mp_obj_tuple_t*)mp_obj_new_tuple(data, na, args) }; return (byte*)o;
    }
    /// <summary>
    /// The address of the parameter serves as a one-element argument array.
    /// </summary>
    public static byte* mp_obj_new_exception_arg1(GlobalData* data, _mp_obj_type_t* t, byte* arg) => mp_obj_new_exception_args(data, t, 1, &arg);
    public static byte* mp_obj_new_exception_msg(GlobalData* data, _mp_obj_type_t* t, compressed_string_t* msg) => mp_obj_new_exception_msg_varg(data, t, msg);
    public static byte* mp_obj_new_exception_msg_varg(GlobalData* data, _mp_obj_type_t* t, compressed_string_t* fmt, params object[] a)
    { byte* o = null; va_call(data, a, ap => { o = mp_obj_new_exception_msg_vlist(data, t, fmt, ap); return 0; }); return o; }
    public static byte* mp_obj_new_exception_msg_vlist(GlobalData* data, _mp_obj_type_t* t, compressed_string_t* fmt, __va_list_tag* ap)
    {
        var o = mp_obj_new_exception(data, t);
        // A null format leaves args empty. The emergency object is returned before formatting so
        // no memory is requested while it is in use.
        if (fmt == null || o == &data->mp_state_ctx.mp_emergency_exception) return o;
        // The compressed message is expanded into a 256-byte stack buffer and then formatted with
        // the arguments into a growable vstr.
        var text = stackalloc byte[256]; vstr_t v; vstr_init(data, &v, 32); vstr_vprintf(data, &v, decompress(data, fmt, text), ap);
        // The new one-element tuple replaces the empty args set by mp_obj_new_exception.
        var arg = mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &v);
        ((mp_obj_exception_t*)o)->args = (mp_obj_tuple_t*)mp_obj_new_tuple(data, 1, &arg); return o;
    }
    public static byte mp_obj_is_exception_type(GlobalData* data, byte* self) => mp_obj_is_type(self, &data->objtype.mp_type_type) ? mp_obj_is_subclass_fast(data, self, (byte*)&data->objexcept.mp_type_BaseException) : (byte)0;
    public static byte mp_obj_is_exception_instance(GlobalData* data, byte* self) => mp_obj_is_exception_type(data, (byte*)mp_obj_get_type(data, self));
    public static byte mp_obj_exception_match(GlobalData* data, byte* exc, byte* t)
    {
        // A class that isn't a tuple is tested directly. exc may be an instance, tested through
        // its type, or itself a class. A tuple is searched from its last entry back with
        // recursion, so nested tuples work and an empty tuple never matches.
        if (!is_tuple(data, t)) return mp_obj_is_subclass_fast(data, mp_obj_is_exception_instance(data, exc) != 0 ? (byte*)mp_obj_get_type(data, exc) : exc, t);
        long n; var a = seq_items(data, t, &n);
        while (n-- > 0) if (mp_obj_exception_match(data, exc, a[n]) != 0) return 1;
        return 0;
    }
    /// <summary>
    /// Only the length is reset; the buffer stays, and add_traceback grows it again from the start.
    /// </summary>
    public static void mp_obj_exception_clear_traceback(GlobalData* data, byte* self) => native_exception(data, self)->traceback_len = 0;
    public static void mp_obj_exception_add_traceback(GlobalData* data, byte* self, long @file, long line, long block)
    {
        // Each call grows the array by 24 bytes for one triple, so with traceback_len 3 the block
        // becomes 48 bytes. On failure the frame is dropped and the old traceback is kept.
        var o = native_exception(data, self); var v = (long*)m_realloc_maybe(data, (byte*)o->traceback_data, 8 * o->traceback_len + 24, 1);
        if (v == null) return;
        o->traceback_data = v; v += o->traceback_len; v[0] = @file; v[1] = line; v[2] = block; o->traceback_len += 3;
    }
    /// <summary>
    /// values points into the exception's own array, so it is good only until the next
    /// add_traceback reallocates it.
    /// </summary>
    public static void mp_obj_exception_get_traceback(GlobalData* data, byte* self, long* n, long** values) { var o = native_exception(data, self); *n = o->traceback_len; *values = o->traceback_data; }
}
