namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static void mp_raise_msg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* msg) => nlr_jump(data, mp_obj_new_exception_msg(data, exc_type, msg));
    public static void mp_raise_TypeError(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_TypeError, msg);
    public static void mp_raise_ValueError(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_ValueError, msg);
    public static void mp_raise_AttributeError(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_AttributeError, msg);
    public static void mp_raise_msg_varg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* fmt, params object[] arguments) => nlr_jump(data, mp_obj_new_exception_msg_varg(data, exc_type, fmt, arguments));
    public static void mp_raise_RuntimeError(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_RuntimeError, msg);
    public static void mp_raise_ImportError(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_ImportError, msg);
    public static void mp_raise_IndexError(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_IndexError, msg);
    public static void mp_raise_ValueError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => mp_raise_msg_varg(data, &data->objexcept.mp_type_ValueError, fmt, arguments);
    public static void mp_raise_TypeError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => mp_raise_msg_varg(data, &data->objexcept.mp_type_TypeError, fmt, arguments);
    public static void mp_raise_OSError(GlobalData* data, int errno_) => nlr_jump(data, mp_obj_new_exception_arg1(data, &data->objexcept.mp_type_OSError, MP_OBJ_NEW_SMALL_INT(errno_)));
    public static void mp_raise_OSError_msg(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_OSError, msg);
    public static void mp_raise_OSError_msg_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => mp_raise_msg_varg(data, &data->objexcept.mp_type_OSError, fmt, arguments);
    public static void mp_raise_NotImplementedError(GlobalData* data, compressed_string_t* msg) => mp_raise_msg(data, &data->objexcept.mp_type_NotImplementedError, msg);
    public static void mp_raise_NotImplementedError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => mp_raise_msg_varg(data, &data->objexcept.mp_type_NotImplementedError, fmt, arguments);
    public static void mp_raise_OverflowError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => mp_raise_msg_varg(data, &data->objexcept.mp_type_OverflowError, fmt, arguments);
    /// This build has no type of its own for it.
    public static void mp_raise_MpyError(GlobalData* data, compressed_string_t* msg) => mp_raise_ValueError(data, msg);
    public static void mp_raise_reload_exception(GlobalData* data) => nlr_jump(data, mp_obj_new_exception(data, &data->objexcept.mp_type_ReloadException));
}
