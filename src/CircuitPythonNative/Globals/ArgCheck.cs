using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_arg_check_num(GlobalData* data, long n_args, mp_map_t* kw_args, long n_args_min, long n_args_max, byte takes_kw) => throw new NotImplementedException();

        public static void mp_arg_check_num_kw_array(GlobalData* data, long n_args, long n_kw, long n_args_min, long n_args_max, byte takes_kw) => throw new NotImplementedException();

        public static void mp_arg_error_terse_mismatch(GlobalData* data) => throw new NotImplementedException();

        public static void mp_arg_parse_all(GlobalData* data, long n_pos, byte** pos, mp_map_t* kws, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals) => throw new NotImplementedException();

        public static void mp_arg_parse_all_kw_array(GlobalData* data, long n_pos, long n_kw, byte** args, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals) => throw new NotImplementedException();
    }
}
