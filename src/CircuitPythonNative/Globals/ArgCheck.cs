namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// Kind in the low byte (an INT default is the number itself in defval), then REQUIRED and KW_ONLY.
    public const ushort MP_ARG_BOOL = 0x001, MP_ARG_INT = 0x002, MP_ARG_OBJ = 0x003, MP_ARG_KIND_MASK = 0x0ff, MP_ARG_REQUIRED = 0x100, MP_ARG_KW_ONLY = 0x200;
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
    public static void mp_arg_parse_all(GlobalData* data, long n_pos, byte** pos, mp_map_t* kws, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals)
    {
        long pos_found = 0, kws_found = 0;
        for (long i = 0; i < n_allowed; i++)
        {
            byte* given = null;
            var elem = kws == null ? null : mp_map_lookup(data, kws, MP_OBJ_NEW_QSTR(allowed[i].qst), MP_MAP_LOOKUP);
            if (i < n_pos && (allowed[i].flags & MP_ARG_KW_ONLY) == 0) { given = pos[i]; pos_found++; }
            else if (elem != null) { given = elem->value; kws_found++; }
            else if ((allowed[i].flags & MP_ARG_REQUIRED) != 0) type_error(data, "'%q' argument required"u8, (long)allowed[i].qst);
            var kind = allowed[i].flags & MP_ARG_KIND_MASK;
            out_vals[i].u_obj = given == null ? allowed[i].defval : kind == MP_ARG_OBJ ? given : null;
            if (given != null && kind != MP_ARG_OBJ) out_vals[i].u_int = kind == MP_ARG_BOOL ? mp_obj_is_true(data, given) : mp_obj_get_int(data, given);
        }
        if (pos_found < n_pos) type_error(data, "extra positional arguments given"u8);
        if (kws != null && kws_found < kws->used) type_error(data, "extra keyword arguments given"u8);
    }
    public static void mp_arg_parse_all_kw_array(GlobalData* data, long n_pos, long n_kw, byte** args, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals)
    {
        mp_map_t kw;
        mp_map_init_fixed_table(data, &kw, n_kw, args + n_pos);
        mp_arg_parse_all(data, n_pos, args, &kw, n_allowed, allowed, out_vals);
    }
}
