using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static void mp_arg_check_num(GlobalData* data, long n, mp_map_t* kw, long n_args_min, long n_args_max, byte takes_kw) =>
        mp_arg_check_num_kw_array(data, n, kw == null ? 0 : kw->used, n_args_min, n_args_max, takes_kw);
    public static void mp_arg_check_num_kw_array(GlobalData* data, long n, long n_kw, long n_args_min, long n_args_max, byte takes_kw)
    {
        if (n_kw != 0 && takes_kw == 0) type_error(data, "function doesn't take keyword arguments"u8);
        if (n_args_min == n_args_max && n != n_args_min)
            type_error(data, "function takes %d positional arguments but %d were given"u8, n_args_min, n);
        if (n < n_args_min) type_error(data, "function missing %d required positional arguments"u8, n_args_min - n);
        if (n > n_args_max) type_error(data, "function expected at most %d arguments, got %d"u8, n_args_max, n);
    }
    public static void mp_arg_error_terse_mismatch(GlobalData* data) => mp_raise_TypeError(data, translate(data, &data->argcheck._str));
    public static void mp_arg_parse_all(GlobalData* data, long n_pos, byte** pos, mp_map_t* kws, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals) => throw new NotImplementedException();
    public static void mp_arg_parse_all_kw_array(GlobalData* data, long n_pos, long n_kw, byte** args, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals) => throw new NotImplementedException();
}
