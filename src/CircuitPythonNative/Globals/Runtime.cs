using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_init(GlobalData* data) => throw new NotImplementedException();

        public static void mp_deinit(GlobalData* data) => throw new NotImplementedException();

        public static byte* mp_load_name(GlobalData* data, long qst) => throw new NotImplementedException();

        public static byte* mp_load_global(GlobalData* data, long qst) => throw new NotImplementedException();

        public static byte* mp_load_build_class(GlobalData* data) => throw new NotImplementedException();

        public static void mp_store_name(GlobalData* data, long qst, byte* obj) => throw new NotImplementedException();

        public static void mp_delete_name(GlobalData* data, long qst) => throw new NotImplementedException();

        public static void mp_store_global(GlobalData* data, long qst, byte* obj) => throw new NotImplementedException();

        public static void mp_delete_global(GlobalData* data, long qst) => throw new NotImplementedException();

        public static byte* mp_unary_op(GlobalData* data, int op, byte* arg) => throw new NotImplementedException();

        public static byte* mp_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs) => throw new NotImplementedException();

        public static byte* mp_getiter(GlobalData* data, byte* o_in, mp_obj_iter_buf_t* iter_buf) => throw new NotImplementedException();

        public static byte* mp_iternext(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static byte* mp_call_function_0(GlobalData* data, byte* fun) => throw new NotImplementedException();

        public static byte* mp_call_function_n_kw(GlobalData* data, byte* fun_in, long n_args, long n_kw, byte** args) => throw new NotImplementedException();

        public static byte* mp_call_function_1(GlobalData* data, byte* fun, byte* arg) => throw new NotImplementedException();

        public static byte* mp_call_function_2(GlobalData* data, byte* fun, byte* arg1, byte* arg2) => throw new NotImplementedException();

        public static byte* mp_call_method_n_kw(GlobalData* data, long n_args, long n_kw, byte** args) => throw new NotImplementedException();

        public static byte* mp_call_method_n_kw_var(GlobalData* data, byte have_self, long n_args_n_kw, byte** args) => throw new NotImplementedException();

        public static void mp_unpack_sequence(GlobalData* data, byte* seq_in, long num, byte** items) => throw new NotImplementedException();

        public static void mp_unpack_ex(GlobalData* data, byte* seq_in, long num_in, byte** items) => throw new NotImplementedException();

        public static byte* mp_load_attr(GlobalData* data, byte* @base, long attr) => throw new NotImplementedException();

        public static void mp_load_method(GlobalData* data, byte* @base, long attr, byte** dest) => throw new NotImplementedException();

        public static void mp_convert_member_lookup(GlobalData* data, byte* self, _mp_obj_type_t* type, byte* member, byte** dest) => throw new NotImplementedException();

        public static void mp_load_method_maybe(GlobalData* data, byte* obj, long attr, byte** dest) => throw new NotImplementedException();

        public static void mp_load_method_protected(GlobalData* data, byte* obj, long attr, byte** dest, byte catch_all_exc) => throw new NotImplementedException();

        public static void mp_store_attr(GlobalData* data, byte* @base, long attr, byte* value) => throw new NotImplementedException();

        public static byte* mp_iternext_allow_raise(GlobalData* data, byte* o_in) => throw new NotImplementedException();

        public static int mp_resume(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) => throw new NotImplementedException();

        public static byte* mp_make_raise_obj(GlobalData* data, byte* o) => throw new NotImplementedException();

        public static byte* mp_parse_compile_execute(GlobalData* data, mp_lexer_t* lex, int parse_input_kind, mp_obj_dict_t* globals, mp_obj_dict_t* locals) => throw new NotImplementedException();

        public static byte* mp_call_function_1_protected(GlobalData* data, byte* fun, byte* arg) => throw new NotImplementedException();

        public static byte* mp_call_function_2_protected(GlobalData* data, byte* fun, byte* arg1, byte* arg2) => throw new NotImplementedException();

        public static void mp_handle_pending(GlobalData* data) => throw new NotImplementedException();

        public static void mp_stack_ctrl_init(GlobalData* data) => throw new NotImplementedException();

        public static void mp_stack_set_top(GlobalData* data, byte* top) => throw new NotImplementedException();

        public static long mp_stack_usage(GlobalData* data) => throw new NotImplementedException();

        public static byte mp_small_int_mul_overflow(GlobalData* data, long x, long y) => throw new NotImplementedException();

        public static long mp_small_int_modulo(GlobalData* data, long dividend, long divisor) => throw new NotImplementedException();

        public static long mp_small_int_floor_divide(GlobalData* data, long num, long denom) => throw new NotImplementedException();
    }
}
