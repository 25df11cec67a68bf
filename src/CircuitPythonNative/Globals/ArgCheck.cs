/*
 * Checks argument counts and unpacks positional and keyword arguments into one value slot per
 * allowed argument, raising TypeError on any mismatch. mp_arg_check_num reduces a keyword map to
 * its entry count and defers to mp_arg_check_num_kw_array. mp_arg_parse_all_kw_array wraps the
 * keyword pairs that follow the positionals in a fixed map, then runs mp_arg_parse_all.
 * mp_arg_parse_all fills out_vals in the order of the allowed array, and it fails if any
 * positional or keyword is left unconsumed.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// <summary>
    /// A null keyword map counts as zero keywords.
    /// </summary>
    public static void mp_arg_check_num(GlobalData* data, long n, mp_map_t* kw, long n_args_min, long n_args_max, byte takes_kw) =>
        mp_arg_check_num_kw_array(data, n, kw == null ? 0 : kw->used, n_args_min, n_args_max, takes_kw);
    public static void mp_arg_check_num_kw_array(GlobalData* data, long n, long n_kw, long n_args_min, long n_args_max, byte takes_kw)
    {
        if (n_kw != 0 && takes_kw == 0) type_error(data, "function doesn't take keyword arguments"u8);
        // When min equals max, the exact-count message is raised before the missing and too-many
        // checks. For example, min = max = 2 with n = 3 reports "takes 2 positional arguments but
        // 3 were given".
        if (n_args_min == n_args_max && n != n_args_min) type_error(data, "function takes %d positional arguments but %d were given"u8, n_args_min, n);
        if (n < n_args_min) type_error(data, "function missing %d required arguments"u8, n_args_min - n);
        if (n > n_args_max) type_error(data, "function expected at most %d arguments, got %d"u8, n_args_max, n);
    }
    public static void mp_arg_error_terse_mismatch(GlobalData* data) => mp_raise_TypeError(data, translate(data, &data->argcheck._str));
    /// The kind is in the low byte of an argument's flags; an INT or BOOL default is the number itself in defval.
    public const ushort MP_ARG_BOOL = 1, MP_ARG_INT = 2, MP_ARG_OBJ = 3, MP_ARG_REQUIRED = 0x100, MP_ARG_KW_ONLY = 0x200;
    public static void mp_arg_parse_all(GlobalData* data, long n_pos, byte** pos, mp_map_t* kws, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals)
    {
        long pos_used = 0, kws_used = 0;
        for (long i = 0; i < n_allowed; i++)
        {
            var a = allowed[i]; var e = kws == null ? null : map_value(data, kws, a.qst); byte* v = null; int k = a.flags & 0xff;
            // The i-th allowed slot takes the next positional only while i < n_pos and the slot is
            // not keyword-only. Positionals therefore fill the leading slots in order, and a
            // keyword is consulted only for the slots they do not reach.
            if (i < n_pos && (a.flags & MP_ARG_KW_ONLY) == 0) v = pos[pos_used++];
            else if (e != null) { v = e; kws_used++; }
            else if ((a.flags & MP_ARG_REQUIRED) != 0) type_error(data, "function missing %d required arguments"u8, 1L);
            // A default is stored as given. A supplied INT or BOOL value is converted and stored
            // as the number itself in the pointer-sized slot, while an OBJ value is stored
            // unchanged.
            out_vals[i].u_obj = v == null ? a.defval : k == MP_ARG_OBJ ? v : (byte*)(k == MP_ARG_BOOL ? mp_obj_is_true(data, v) : mp_obj_get_int(data, v));
        }
        // Any positional left over, for example one that would land on a keyword-only slot, fails
        // here. So does a keyword that named no consumed slot, including one for an argument
        // already given positionally.
        if (pos_used < n_pos || kws != null && kws_used < kws->used) mp_arg_error_terse_mismatch(data);
    }
    public static void mp_arg_parse_all_kw_array(GlobalData* data, long n_pos, long n_kw, byte** args, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals)
    {
        // The map is built as a fixed table over the n_kw keyword entries that start directly
        // after the n_pos positionals in args.
        mp_map_t kw; mp_map_init_fixed_table(data, &kw, n_kw, args + n_pos); mp_arg_parse_all(data, n_pos, args, &kw, n_allowed, allowed, out_vals);
    }
}
