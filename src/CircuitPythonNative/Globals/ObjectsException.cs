using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_obj_print_exception(GlobalData* data, mp_print_t* print, byte* exc) => throw new NotImplementedException();

        public static void mp_obj_exception_print(GlobalData* data, mp_print_t* print, byte* o_in, int kind) => throw new NotImplementedException();

        public static byte mp_obj_is_native_exception_instance(GlobalData* data, byte* o) => throw new NotImplementedException();

        public static byte* mp_obj_exception_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args) => throw new NotImplementedException();

        public static byte* mp_obj_exception_get_value(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static void mp_obj_exception_attr(GlobalData* data, byte* self_in, long attr, byte** dest) => throw new NotImplementedException();

        public static byte* mp_obj_new_exception(GlobalData* data, _mp_obj_type_t* exc_type) => throw new NotImplementedException();

        public static byte* mp_obj_new_exception_args(GlobalData* data, _mp_obj_type_t* exc_type, long n_args, byte** args) => throw new NotImplementedException();

        public static byte* mp_obj_new_exception_arg1(GlobalData* data, _mp_obj_type_t* exc_type, byte* arg) => throw new NotImplementedException();

        public static byte* mp_obj_new_exception_msg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* msg) => throw new NotImplementedException();

        public static byte* mp_obj_new_exception_msg_varg(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* fmt, params object[] arguments) => throw new NotImplementedException();

        public static byte* mp_obj_new_exception_msg_vlist(GlobalData* data, _mp_obj_type_t* exc_type, compressed_string_t* fmt, __va_list_tag* ap) => throw new NotImplementedException();

        public static byte mp_obj_is_exception_type(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static byte mp_obj_is_exception_instance(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static byte mp_obj_exception_match(GlobalData* data, byte* exc, byte* exc_type) => throw new NotImplementedException();

        public static void mp_obj_exception_clear_traceback(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static void mp_obj_exception_add_traceback(GlobalData* data, byte* self_in, long @file, long line, long block) => throw new NotImplementedException();

        public static void mp_obj_exception_get_traceback(GlobalData* data, byte* self_in, long* n, long** values) => throw new NotImplementedException();
    }
}
