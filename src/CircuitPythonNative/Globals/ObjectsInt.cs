using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_obj_int_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) => throw new NotImplementedException();

        public static byte* mp_obj_int_formatted(GlobalData* data, byte** buf, long* buf_size, long* fmt_size, byte* self_in, int @base, byte* prefix, byte base_char, byte comma) => throw new NotImplementedException();

        public static long mp_int_format_size(GlobalData* data, long num_bits, int @base, byte* prefix, byte comma) => throw new NotImplementedException();

        public static void mp_small_int_buffer_overflow_check(GlobalData* data, long val, long nbytes, byte is_signed) => throw new NotImplementedException();

        public static int mp_obj_int_sign(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static byte* mp_obj_int_unary_op(GlobalData* data, int op, byte* o_in) => throw new NotImplementedException();

        public static byte* mp_obj_int_binary_op(GlobalData* data, int op, byte* lhs_in, byte* rhs_in) => throw new NotImplementedException();

        public static byte* mp_obj_int_binary_op_extra_cases(GlobalData* data, int op, byte* lhs_in, byte* rhs_in) => throw new NotImplementedException();

        public static byte* mp_obj_new_int_from_str_len(GlobalData* data, byte** str, long len, byte neg, int @base) => throw new NotImplementedException();

        public static byte* mp_obj_new_int_from_ll(GlobalData* data, long val) => throw new NotImplementedException();

        public static byte* mp_obj_new_int_from_ull(GlobalData* data, long val) => throw new NotImplementedException();

        public static byte* mp_obj_new_int_from_uint(GlobalData* data, long value) => throw new NotImplementedException();

        public static byte* mp_obj_new_int(GlobalData* data, long value) => throw new NotImplementedException();

        public static long mp_obj_int_get_truncated(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static long mp_obj_int_get_checked(GlobalData* data, byte* self_in) => throw new NotImplementedException();
    }
}
