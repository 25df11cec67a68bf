using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_str_print_quoted(GlobalData* data, mp_print_t* print, byte* str_data, long str_len, byte is_bytes) => throw new NotImplementedException();

        public static void mp_str_print_json(GlobalData* data, mp_print_t* print, byte* str_data, long str_len) => throw new NotImplementedException();

        public static byte* mp_obj_str_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args) => throw new NotImplementedException();

        public static byte* mp_obj_new_str_from_vstr(GlobalData* data, _mp_obj_type_t* type, vstr_t* vstr) => throw new NotImplementedException();

        public static byte* mp_obj_new_str_copy(GlobalData* data, _mp_obj_type_t* type, byte* data_in, long len) => throw new NotImplementedException();

        public static byte* mp_obj_new_str(GlobalData* data, byte* data_in, long len) => throw new NotImplementedException();

        public static byte* find_subbytes(GlobalData* data, byte* haystack, long hlen, byte* needle, long nlen, int direction) => throw new NotImplementedException();

        public static byte* mp_obj_str_binary_op(GlobalData* data, int op, byte* lhs_in, byte* rhs_in) => throw new NotImplementedException();

        public static long str_offset_to_index(GlobalData* data, _mp_obj_type_t* type, byte* self_data, long self_len, long offset) => throw new NotImplementedException();

        public static byte* str_index_to_ptr(GlobalData* data, _mp_obj_type_t* type, byte* self_data, long self_len, byte* index, byte is_slice) => throw new NotImplementedException();

        public static byte* mp_obj_str_split(GlobalData* data, long n_args, byte** args) => throw new NotImplementedException();

        public static byte* mp_obj_new_str_of_type(GlobalData* data, _mp_obj_type_t* type, byte* data_in, long len) => throw new NotImplementedException();

        public static byte* mp_obj_str_get_data(GlobalData* data, byte* self_in, long* len) => throw new NotImplementedException();

        public static byte* mp_obj_str_format(GlobalData* data, long n_args, byte** args, mp_map_t* kwargs) => throw new NotImplementedException();

        public static long mp_obj_str_get_buffer(GlobalData* data, byte* self_in, mp_buffer_info_t* bufinfo, long flags) => throw new NotImplementedException();

        public static byte* mp_obj_new_bytes(GlobalData* data, byte* data_in, long len) => throw new NotImplementedException();

        public static byte* mp_obj_new_str_via_qstr(GlobalData* data, byte* data_in, long len) => throw new NotImplementedException();

        public static byte* mp_obj_str_intern(GlobalData* data, byte* str) => throw new NotImplementedException();

        public static byte* mp_obj_str_intern_checked(GlobalData* data, byte* obj) => throw new NotImplementedException();

        public static byte mp_obj_str_equal(GlobalData* data, byte* s1, byte* s2) => throw new NotImplementedException();

        public static long mp_obj_str_get_qstr(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static byte* mp_obj_str_get_str(GlobalData* data, byte* self_in) => throw new NotImplementedException();
    }
}
