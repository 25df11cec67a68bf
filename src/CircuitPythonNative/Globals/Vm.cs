using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static long exec_small_int(GlobalData* data, byte** pip) => throw new NotImplementedException();

        public static int mp_execute_bytecode(GlobalData* data, mp_code_state_t* code_state, byte* inject_exc) => throw new NotImplementedException();

        public static long mp_decode_uint(GlobalData* data, byte** ptr) => throw new NotImplementedException();

        public static long mp_decode_uint_value(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static byte* mp_decode_uint_skip(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static void mp_setup_code_state_mid_head(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** var_pos_kw_args) => throw new NotImplementedException();

        public static void mp_setup_code_state_mid(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** var_pos_kw_args) => throw new NotImplementedException();

        public static void mp_setup_code_state(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args) => throw new NotImplementedException();

        public static void mp_setup_code_state_tail(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state) => throw new NotImplementedException();
    }
}
