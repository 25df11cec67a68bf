namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// Pairs of an errno number and its name.
    public static readonly long[] errno_table =
    {
        1, MP_QSTR_EPERM, 2, MP_QSTR_ENOENT, 5, MP_QSTR_EIO, 9, MP_QSTR_EBADF, 11, MP_QSTR_EAGAIN, 12, MP_QSTR_ENOMEM,
        13, MP_QSTR_EACCES, 17, MP_QSTR_EEXIST, 19, MP_QSTR_ENODEV, 21, MP_QSTR_EISDIR, 22, MP_QSTR_EINVAL, 28, MP_QSTR_ENOSPC,
    };
    public static byte* mp_errno_to_str(GlobalData* data, byte* errno_val)
    {
        for (int i = 0; i < errno_table.Length; i += 2) if (MP_OBJ_NEW_SMALL_INT(errno_table[i]) == errno_val) return MP_OBJ_NEW_QSTR(errno_table[i + 1]);
        return errno_val;
    }
    /// The name of the number (buf is not needed), or null.
    public static byte* mp_common_errno_to_str(GlobalData* data, byte* errno_val, byte* buf, long len)
    {
        var name = mp_errno_to_str(data, errno_val);
        return name == errno_val ? null : qstr_str(data, MP_OBJ_QSTR_VALUE(name));
    }
}
