/*
 * Turns error conditions into raised Python exceptions. Each mp_raise_* helper picks an exception
 * type from data->objexcept and builds the exception object from a compressed message, a formatted
 * message, an errno or no argument at all. It then passes the object to nlr_jump, the non-local
 * exit that main and mp_execute_bytecode catch after nlr_push_tail. mp_errno_to_str and
 * mp_common_errno_to_str map a few errno numbers to their symbolic names through a table of pairs.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static void mp_raise_msg(GlobalData* data, _mp_obj_type_t* t, compressed_string_t* m) => nlr_jump(data, mp_obj_new_exception_msg(data, t, m));
    /// <summary>
    /// The format and its arguments are passed on unchanged, and the formatting is done in
    /// mp_obj_new_exception_msg_varg.
    /// </summary>
    public static void mp_raise_msg_varg(GlobalData* data, _mp_obj_type_t* t, compressed_string_t* f, params object[] a) => nlr_jump(data, mp_obj_new_exception_msg_varg(data, t, f, a));
    public static void mp_raise_TypeError(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_TypeError, m);
    public static void mp_raise_ValueError(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_ValueError, m);
    public static void mp_raise_AttributeError(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_AttributeError, m);
    public static void mp_raise_RuntimeError(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_RuntimeError, m);
    public static void mp_raise_ImportError(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_ImportError, m);
    public static void mp_raise_IndexError(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_IndexError, m);
    public static void mp_raise_OSError_msg(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_OSError, m);
    public static void mp_raise_NotImplementedError(GlobalData* data, compressed_string_t* m) => mp_raise_msg(data, &data->objexcept.mp_type_NotImplementedError, m);
    /// This build has no type of its own for it.
    public static void mp_raise_MpyError(GlobalData* data, compressed_string_t* m) => mp_raise_ValueError(data, m);
    public static void mp_raise_ValueError_varg(GlobalData* data, compressed_string_t* f, params object[] a) => mp_raise_msg_varg(data, &data->objexcept.mp_type_ValueError, f, a);
    public static void mp_raise_TypeError_varg(GlobalData* data, compressed_string_t* f, params object[] a) => mp_raise_msg_varg(data, &data->objexcept.mp_type_TypeError, f, a);
    public static void mp_raise_OSError_msg_varg(GlobalData* data, compressed_string_t* f, params object[] a) => mp_raise_msg_varg(data, &data->objexcept.mp_type_OSError, f, a);
    public static void mp_raise_NotImplementedError_varg(GlobalData* data, compressed_string_t* f, params object[] a) => mp_raise_msg_varg(data, &data->objexcept.mp_type_NotImplementedError, f, a);
    public static void mp_raise_OverflowError_varg(GlobalData* data, compressed_string_t* f, params object[] a) => mp_raise_msg_varg(data, &data->objexcept.mp_type_OverflowError, f, a);
    /// <summary>
    /// The errno is kept as a small-int argument rather than as text, so mp_raise_OSError(data, 2)
    /// raises OSError(2), and mp_errno_to_str can later turn that object into a name.
    /// </summary>
    public static void mp_raise_OSError(GlobalData* data, int errno_) => nlr_jump(data, mp_obj_new_exception_arg1(data, &data->objexcept.mp_type_OSError, MP_OBJ_NEW_SMALL_INT(errno_)));
    public static void mp_raise_reload_exception(GlobalData* data) => nlr_jump(data, mp_obj_new_exception(data, &data->objexcept.mp_type_ReloadException));
    /// <summary>
    /// Flat table of (number, qstr) pairs read two entries at a time: even indices hold errno
    /// numbers and odd indices the qstr of their name. Numbers that are not listed have no name.
    /// </summary>
    static readonly long[] errno_table = { 1, MP_QSTR_EPERM, 2, MP_QSTR_ENOENT, 5, MP_QSTR_EIO, 9, MP_QSTR_EBADF, 11, MP_QSTR_EAGAIN, 12, MP_QSTR_ENOMEM,
        13, MP_QSTR_EACCES, 17, MP_QSTR_EEXIST, 19, MP_QSTR_ENODEV, 21, MP_QSTR_EISDIR, 22, MP_QSTR_EINVAL, 28, MP_QSTR_ENOSPC };
    public static byte* mp_errno_to_str(GlobalData* data, byte* e)
    {
        // Each number is boxed with MP_OBJ_NEW_SMALL_INT and compared with e as an object pointer.
        // For e equal to small int 5 this returns the qstr object for EIO.
        for (int i = 0; i < errno_table.Length; i += 2) if (MP_OBJ_NEW_SMALL_INT(errno_table[i]) == e) return MP_OBJ_NEW_QSTR(errno_table[i + 1]);
        // Unknown numbers come back unchanged, and mp_common_errno_to_str uses that to detect a
        // miss.
        return e;
    }
    /// The name of the number (buf is not needed), or null.
    public static byte* mp_common_errno_to_str(GlobalData* data, byte* e, byte* buf, long len) { var n = mp_errno_to_str(data, e); return n == e ? null : qstr_str(data, MP_OBJ_QSTR_VALUE(n)); }
}
