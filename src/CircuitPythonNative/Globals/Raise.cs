using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_raise_msg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_TypeError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_ValueError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_AttributeError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_msg_varg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* fmt, params object[] arguments) => throw new NotImplementedException();

        public static void mp_raise_RuntimeError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_ImportError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_IndexError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_ValueError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => throw new NotImplementedException();

        public static void mp_raise_TypeError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => throw new NotImplementedException();

        public static void mp_raise_OSError(GlobalData* data, int errno_) => throw new NotImplementedException();

        public static void mp_raise_OSError_msg(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_OSError_msg_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => throw new NotImplementedException();

        public static void mp_raise_NotImplementedError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_NotImplementedError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => throw new NotImplementedException();

        public static void mp_raise_OverflowError_varg(GlobalData* data, compressed_string_t* fmt, params object[] arguments) => throw new NotImplementedException();

        public static void mp_raise_MpyError(GlobalData* data, compressed_string_t* msg) => throw new NotImplementedException();

        public static void mp_raise_reload_exception(GlobalData* data) => throw new NotImplementedException();
    }
}
