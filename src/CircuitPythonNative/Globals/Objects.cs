using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static _mp_obj_type_t* mp_obj_get_type(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte* mp_obj_get_type_str(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static void mp_obj_print_helper(GlobalData* data, mp_print_t* print, byte* o_in, int kind) => throw new NotImplementedException();

        public static void mp_obj_print(GlobalData* data, byte* o_in, int kind) => throw new NotImplementedException();

        public static byte mp_obj_is_true(GlobalData* data, byte* arg) => throw new NotImplementedException();

        public static byte* mp_obj_len_maybe(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte mp_obj_is_callable(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte mp_obj_equal(GlobalData* data, byte* o1, byte* o2) => throw new NotImplementedException();

        public static long mp_obj_get_int(GlobalData* data, byte* arg) => throw new NotImplementedException();

        public static long mp_obj_get_int_truncated(GlobalData* data, byte* arg) => throw new NotImplementedException();

        public static byte mp_obj_get_int_maybe(GlobalData* data, byte* arg, long* value) => throw new NotImplementedException();

        public static void mp_obj_get_array(GlobalData* data, byte* o, long* len, byte*** items) => throw new NotImplementedException();

        public static void mp_obj_get_array_fixed_n(GlobalData* data, byte* o, long len, byte*** items) => throw new NotImplementedException();

        public static long mp_get_index(GlobalData* data, _mp_obj_type_t* type, long len, byte* index, byte is_slice) => throw new NotImplementedException();

        public static byte* mp_obj_id(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte* mp_obj_len(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte* mp_obj_subscr(GlobalData* data, byte* @base, byte* index, byte* value) => throw new NotImplementedException();

        public static byte* mp_identity(GlobalData* data, byte* self) => throw new NotImplementedException();

        public static byte* mp_identity_getiter(GlobalData* data, byte* self, mp_obj_iter_buf_t* iter_buf) => throw new NotImplementedException();

        public static byte* mp_obj_new_generic_iterator(GlobalData* data, byte* obj, mp_obj_iter_buf_t* iter_buf) => throw new NotImplementedException();

        public static byte mp_get_buffer(GlobalData* data, byte* obj, mp_buffer_info_t* bufinfo, long flags) => throw new NotImplementedException();

        public static void mp_get_buffer_raise(GlobalData* data, byte* obj, mp_buffer_info_t* bufinfo, long flags) => throw new NotImplementedException();

        public static byte* mp_generic_unary_op(GlobalData* data, int op, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_none(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_small_int(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_int(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_str(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_bytes(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_tuple(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_list(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_dict(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_fun(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte dotnet_obj_is_exception(GlobalData* data, byte* o_in) => throw new NotImplementedException();
    }
}
