/*
 * Implements int as small ints only, along with bool, None, Ellipsis, slice and range. Arithmetic
 * is done in BigInteger, and every result goes back through new_int_wide, which raises
 * OverflowError outside MP_SMALL_INT_MIN..MP_SMALL_INT_MAX instead of widening. bool is a copy of
 * the int type with int as its parent and reuses int's operators, while None and Ellipsis share
 * const_print with it. mp_obj_slice_indices turns a slice object into bounded indices that
 * range_subscr and the sequence code use. A range iterator is a retyped copy of the range placed
 * in the caller's iterator buffer.
 */
using System.Numerics;
namespace CircuitPythonNative;
/// <summary>
/// start, stop and step are objects; None stands for an omitted part.
/// </summary>
public unsafe struct mp_obj_slice_t { public _mp_obj_type_t* type; public byte* start, stop, step; }
/// A range; as its iterator (range_it), start is the next value.
public unsafe struct mp_obj_range_t { public _mp_obj_type_t* type; public long start, stop, step; }
public static unsafe partial class Globals
{
    public static void init_objects_int(GlobalData* data)
    {
        var i = &data->objint; var t = mp_init_type(data, &i->mp_type_int, MP_QSTR_int);
        t->print = &mp_obj_int_print; t->make_new = &int_make_new; t->unary_op = &mp_obj_int_unary_op; t->binary_op = &mp_obj_int_binary_op;
        // Registers to_bytes and from_bytes as int methods; bool gets them too through the copy
        // below.
        init_locals(data, t, &i->int_locals_dict, (long*)&i->int_locals_dict_table, (long*)&i->int_to_bytes_obj, "to_bytes from_bytes", [0x31, 0x31], [&int_to_bytes, &int_from_bytes]);
        // The copy comes after int is fully set up, so bool inherits its unary and binary ops and
        // its locals. Only print, make_new and parent differ.
        var b = &data->objbool; var bt = &b->mp_type_bool; *bt = *t; mp_init_type(data, bt, MP_QSTR_bool)->print = &const_print;
        bt->make_new = &bool_make_new; bt->parent = t; b->mp_const_false_obj.type = b->mp_const_true_obj.type = bt; b->mp_const_true_obj.value = 1;
        var n = &data->objnone; mp_init_type(data, &n->mp_type_NoneType, MP_QSTR_NoneType)->print = &const_print; n->mp_const_none_obj.type = &n->mp_type_NoneType;
        var s = &data->objsingleton; mp_init_type(data, &s->mp_type_singleton, MP_QSTR_ellipsis)->print = &const_print; s->mp_const_ellipsis_obj.type = &s->mp_type_singleton;
        mp_init_type(data, &data->objslice.mp_type_slice, MP_QSTR_slice);
        var r = &data->objrange; t = mp_init_type(data, &r->mp_type_range, MP_QSTR_range);
        t->print = &range_print; t->make_new = &range_make_new; t->unary_op = &range_unary_op; t->subscr = &range_subscr; t->getiter = &range_getiter;
        t = mp_init_type(data, &r->mp_type_range_it, MP_QSTR_iterator); t->getiter = &mp_identity_getiter; t->iternext = &range_it_iternext;
        init_objects_str(data);
    }
    /// <summary>
    /// A bool counts as an int in arithmetic, so True + 1 gives 2.
    /// </summary>
    static bool is_int(GlobalData* data, byte* o) => mp_obj_is_small_int(o) || mp_obj_is_type(o, &data->objbool.mp_type_bool);
    static long int_value(byte* o) => mp_obj_is_small_int(o) ? MP_OBJ_SMALL_INT_VALUE(o) : ((_mp_obj_bool_t*)o)->value;
    /// <summary>
    /// Every int result passes through here, so a value that leaves the small-int range raises
    /// OverflowError rather than growing.
    /// </summary>
    static byte* new_int_wide(GlobalData* data, BigInteger v) { if (v < MP_SMALL_INT_MIN || v > MP_SMALL_INT_MAX) mp_raise_OverflowError_varg(data, MP_ERROR_TEXT(data, "small int overflow"u8)); return MP_OBJ_NEW_SMALL_INT((long)v); }
    public static void mp_obj_int_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) => mp_print_mp_int(data, print, self_in, 10, 'a', 0, (byte)' ', 0, 0);
    public static byte* mp_obj_int_formatted(GlobalData* data, byte** buf, long* buf_size, long* fmt_size, byte* self_in, int @base, byte* prefix, byte base_char, byte comma)
    {
        // The buffer is sized for 64 bits in the given base. u is the magnitude, and the digits
        // are written backwards from the end of the buffer, after a trailing 0.
        long n = mp_int_format_size(data, 64, @base, prefix, comma), v = int_value(self_in), k = prefix == null ? 0 : libc.strlen(prefix); var u = (ulong)Math.Abs(v);
        if (*buf_size < n) *buf = m_new<byte>(data, *buf_size = n);
        byte* b = *buf + *buf_size - 1, end = b; *b = 0;
        // The i == 0 test makes the loop run once even for 0, which prints as 0. With commas,
        // -1234567 in base 10 is written as 7, 6, 5, a comma, 4, 3, 2, a comma and 1, then the
        // prefix and the sign: -1,234,567.
        for (int i = 0, d; i == 0 || u != 0; i++, u /= (ulong)@base)
        {
            if (comma != 0 && i > 0 && i % 3 == 0) *--b = comma;
            *--b = (byte)((d = (int)(u % (ulong)@base)) < 10 ? '0' + d : base_char + d - 10);
        }
        while (k > 0) *--b = prefix[--k];
        // The result starts partway into the buffer, and fmt_size counts its characters without
        // the trailing 0.
        if (v < 0) *--b = (byte)'-';
        *fmt_size = end - b; return b;
    }
    public static long mp_int_format_size(GlobalData* data, long num_bits, int @base, byte* prefix, byte comma)
    {
        // Divides by the floor of log2 of the base, which over-counts digits for bases that aren't
        // powers of two. 64 bits in base 10 give 64 / 3 + 1 = 22 digits, plus 7 commas if asked
        // and 2 more bytes for the sign and the terminator.
        long digits = num_bits / BitOperations.Log2((uint)@base) + 1;
        return digits + (comma != 0 ? digits / 3 : 0) + (prefix == null ? 0 : libc.strlen(prefix)) + 2;
    }
    public static void mp_small_int_buffer_overflow_check(GlobalData* data, long val, long nbytes, byte is_signed)
    {
        // lim is 2 to the power of the usable bits. One byte allows 0..255 unsigned or -128..127
        // signed, and a negative value always fails when unsigned.
        var lim = BigInteger.One << (int)(nbytes * 8 - is_signed);
        if (val >= lim || val < (is_signed != 0 ? -lim : 0)) mp_raise_OverflowError_varg(data, MP_ERROR_TEXT(data, "int too big to convert"u8));
    }
    public static int mp_obj_int_sign(GlobalData* data, byte* self_in) => Math.Sign(int_value(self_in));
    public static byte* mp_obj_int_unary_op(GlobalData* data, int op, byte* o_in)
    {
        long v = int_value(o_in);
        // LEN is unsupported and gives null. BOOL gives v != 0 and NOT gives v == 0. Every other
        // op, HASH included, returns v or its negation, inversion or absolute value, range-checked
        // by mp_obj_new_int.
        return op == MP_UNARY_OP_LEN ? null : op is MP_UNARY_OP_BOOL or MP_UNARY_OP_NOT ? mp_obj_new_bool(data, v != 0 == (op == MP_UNARY_OP_BOOL))
            : mp_obj_new_int(data, op switch { MP_UNARY_OP_NEGATIVE => -v, MP_UNARY_OP_INVERT => ~v, MP_UNARY_OP_ABS => Math.Abs(v), _ => v });
    }
    public static byte* mp_obj_int_binary_op(GlobalData* data, int op, byte* lhs_in, byte* rhs_in)
    {
        // A right operand that isn't an int or a bool goes to the sequence-repeat case.
        if (!is_int(data, rhs_in)) return mp_obj_int_binary_op_extra_cases(data, op, lhs_in, rhs_in);
        // s clamps shift counts to 0..64. A left shift of a nonzero value by 64 already overflows,
        // and a right shift by more than 64 gives 0 or -1, the same as shifting by 64.
        long a = int_value(lhs_in), b = int_value(rhs_in); BigInteger x = a; int s = (int)Math.Clamp(b, 0, 64);
        // Comparison ops, numbered up to NOT_EQUAL, are answered from the sign of a.CompareTo(b).
        if (op <= MP_BINARY_OP_NOT_EQUAL) return mp_obj_new_bool(data, cmp_result(op, a.CompareTo(b)) != 0);
        if (b == 0 && op is MP_BINARY_OP_FLOOR_DIVIDE or MP_BINARY_OP_MODULO or MP_BINARY_OP_DIVMOD) raise_msg(data, &data->objexcept.mp_type_ZeroDivisionError, "division by zero"u8);
        // There are no floats, so a negative exponent or shift count raises ValueError.
        if (b < 0 && op is MP_BINARY_OP_LSHIFT or MP_BINARY_OP_RSHIFT or MP_BINARY_OP_POWER) value_error(data, op == MP_BINARY_OP_POWER ? "negative power with no float support"u8 : "negative shift count"u8);
        // divmod builds a 2-tuple of the floor quotient and the modulo, each range-checked.
        if (op == MP_BINARY_OP_DIVMOD) { var d = stackalloc byte*[] { new_int_wide(data, mp_small_int_floor_divide(data, a, b)), new_int_wide(data, mp_small_int_modulo(data, a, b)) }; return mp_obj_new_tuple(data, 2, d); }
        // The exponent is capped at 64 plus its parity. Bases 0, 1 and -1 then give the same
        // result with the right sign, and any larger base already overflows, so 3 ** 1000 computes
        // 3 ** 64 and raises OverflowError. Unknown ops give null.
        BigInteger? r = op switch
        {
            MP_BINARY_OP_OR => x | b, MP_BINARY_OP_XOR => x ^ b, MP_BINARY_OP_AND => x & b, MP_BINARY_OP_LSHIFT => x << s, MP_BINARY_OP_RSHIFT => x >> s,
            MP_BINARY_OP_ADD => x + b, MP_BINARY_OP_SUBTRACT => x - b, MP_BINARY_OP_MULTIPLY => x * b, MP_BINARY_OP_FLOOR_DIVIDE => mp_small_int_floor_divide(data, a, b),
            MP_BINARY_OP_MODULO => mp_small_int_modulo(data, a, b), MP_BINARY_OP_POWER => BigInteger.Pow(x, (int)Math.Min(b, 64 + (b & 1))), _ => null,
        };
        return r == null ? null : new_int_wide(data, r.Value);
    }
    /// <summary>
    /// Only int * sequence is handled here, by swapping the operands so the str, bytes, tuple or
    /// list multiply does the work: 3 * 'ab' becomes 'ab' * 3.
    /// </summary>
    public static byte* mp_obj_int_binary_op_extra_cases(GlobalData* data, int op, byte* lhs_in, byte* rhs_in) => op == MP_BINARY_OP_MULTIPLY && (mp_obj_is_str_or_bytes(data, rhs_in)
        || is_tuple(data, rhs_in) || is_list(data, rhs_in)) ? mp_binary_op(data, op, rhs_in, lhs_in) : null;
    public static byte* mp_obj_new_int_from_str_len(GlobalData* data, byte** str, long len, byte neg, int @base)
    {
        BigInteger v = 0; byte* p = *str;
        // Reads digits and underscores until a character is neither, skipping the underscores. neg
        // builds the value from negated digits. For '1_0x' in base 10 the result is 10 and str is
        // left pointing at x.
        for (int d; p < *str + len && ((d = digit_value(*p)) < @base || *p == '_'); p++)
            if (d < @base) v = v * @base + (neg != 0 ? -d : d);
        *str = p;
        return new_int_wide(data, v);
    }
    public static byte* mp_obj_new_int_from_ll(GlobalData* data, long val) => new_int_wide(data, val);
    /// <summary>
    /// The bits are read as unsigned, so -1 becomes 2 ** 64 - 1 and overflows.
    /// </summary>
    public static byte* mp_obj_new_int_from_ull(GlobalData* data, long val) => new_int_wide(data, (ulong)val);
    public static byte* mp_obj_new_int_from_uint(GlobalData* data, long value) => new_int_wide(data, (ulong)value);
    public static byte* mp_obj_new_int(GlobalData* data, long value) => new_int_wide(data, value);
    /// <summary>
    /// All ints are small, so truncation and the checked read both reduce to reading the value.
    /// </summary>
    public static long mp_obj_int_get_truncated(GlobalData* data, byte* self_in) => int_value(self_in);
    public static long mp_obj_int_get_checked(GlobalData* data, byte* self_in) => int_value(self_in);
    static byte* int_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 2, 0); long len;
        // int() is 0, and int(x) of a non-string goes through mp_obj_get_int. A str or bytes is
        // parsed in the given base, 10 by default.
        if (n_args == 0 || n_args == 1 && !mp_obj_is_str_or_bytes(data, args[0])) return MP_OBJ_NEW_SMALL_INT(n_args == 0 ? 0 : mp_obj_get_int(data, args[0]));
        return mp_parse_num_integer(data, mp_obj_str_get_data(data, args[0], &len), len, n_args == 2 ? (int)mp_obj_get_int(data, args[1]) : 10, null);
    }
    /// <summary>
    /// Big-endian unless argument i is present and is the qstr little.
    /// </summary>
    static bool is_big(GlobalData* data, long n_args, byte** args, int i) => n_args <= i || mp_obj_str_get_qstr(data, args[i]) != MP_QSTR_little;
    static byte* int_to_bytes(GlobalData* data, long n_args, byte** args)
    {
        // length defaults to 1 and the check is unsigned, so a negative value, or one wider than
        // length bytes, raises OverflowError.
        long v = mp_obj_get_int(data, args[0]), len = n_args > 1 ? mp_obj_get_int(data, args[1]) : 1; mp_small_int_buffer_overflow_check(data, v, len, 0);
        byte* buf, result = str_alloc(data, &data->objstr.mp_type_bytes, len, &buf); mp_binary_set_int(data, len, (byte)(is_big(data, n_args, args, 2) ? 1 : 0), buf, v);
        return result;
    }
    /// Unsigned; a plain function, so the class argument is optional.
    static byte* int_from_bytes(GlobalData* data, long n_args, byte** args)
    {
        // When called through the class, args[0] is the type and is skipped so the buffer comes
        // first.
        if (mp_obj_is_type(args[0], &data->objtype.mp_type_type)) { args++; n_args--; }
        mp_buffer_info_t info; mp_get_buffer_raise(data, args[0], &info, 1); bool big = is_big(data, n_args, args, 1); BigInteger v = 0;
        // Bytes 01 02 give 258 big-endian and 513 little-endian.
        for (long i = 0; i < info.len; i++) v = v << 8 | info.buf[big ? i : info.len - 1 - i];
        return new_int_wide(data, v);
    }
    /// The names sit 6 bytes apart in the tables.
    static void const_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        // False sits at 0, True at 6, None at 12 and Ellipsis at 18, which is also used for any
        // other type. Each piece is read as a C string, so it ends at its \0.
        var b = (_mp_obj_bool_t*)self_in; int at = b->type == &data->objbool.mp_type_bool ? 6 * (int)b->value : b->type == &data->objnone.mp_type_NoneType ? 12 : 18;
        mp_print_str(data, print, cstr((kind == PRINT_JSON ? "false\0true\0 null\0 Ellipsis"u8 : "False\0True\0 None\0 Ellipsis"u8)[at..]));
    }
    /// <summary>
    /// bool() is False; bool(x) is the truth of x.
    /// </summary>
    static byte* bool_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args) { mp_arg_check_num(data, n_args, kw_args, 0, 1, 0); return mp_obj_new_bool(data, n_args == 1 && mp_obj_is_true(data, args[0]) != 0); }
    public static byte* mp_obj_new_slice(GlobalData* data, byte* start, byte* stop, byte* step) { var s = m_new_obj<mp_obj_slice_t>(data); *s = new mp_obj_slice_t { type = &data->objslice.mp_type_slice, start = start, stop = stop, step = step }; return (byte*)s; }
    /// As Python's slice.indices (stop -1: before the front); true when step is 1.
    public static bool mp_obj_slice_indices(GlobalData* data, byte* self_in, long len, mp_bound_slice_t* result)
    {
        var s = (mp_obj_slice_t*)self_in; byte* none = mp_const_none(data);
        // lo and hi bound the indices: 0..len for a positive step and -1..len-1 for a negative
        // one. For length 5, [::-1] gives start 4, stop -1, step -1, and [-2:] gives start 3, stop
        // 5.
        long step = s->step == none ? 1 : mp_obj_get_int(data, s->step), lo = step < 0 ? -1 : 0, hi = step < 0 ? len - 1 : len;
        if (step == 0) value_error(data, "zero step"u8);
        *result = new mp_bound_slice_t { start = s->start == none ? step < 0 ? hi : lo : slice_bound(data, s->start, len, lo, hi),
            stop = s->stop == none ? step < 0 ? lo : hi : slice_bound(data, s->stop, len, lo, hi), step = step };
        // Callers take true as the mark of a contiguous slice.
        return step == 1;
    }
    /// <summary>
    /// A negative index is offset by len once and then clamped, so -7 with length 5 becomes -2 and
    /// then lo.
    /// </summary>
    static long slice_bound(GlobalData* data, byte* o, long len, long lo, long hi) { long i = mp_obj_get_int(data, o); return Math.Clamp(i < 0 ? i + len : i, lo, hi); }
    static byte* new_range(GlobalData* data, _mp_obj_type_t* type, long start, long stop, long step)
    {
        if (step == 0) value_error(data, "zero step"u8);
        var r = m_new_obj<mp_obj_range_t>(data); *r = new mp_obj_range_t { type = type, start = start, stop = stop, step = step };
        return (byte*)r;
    }
    static byte* range_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 1, 3, 0);
        // One argument is the stop; two or three give start, stop and step.
        return new_range(data, type, n_args > 1 ? mp_obj_get_int(data, args[0]) : 0, mp_obj_get_int(data, args[n_args > 1 ? 1 : 0]), n_args > 2 ? mp_obj_get_int(data, args[2]) : 1);
    }
    /// <summary>
    /// Counts steps, rounding a partial step up: range(0, 10, 3) gives (10 + 2) / 3 = 4, and
    /// range(10, 0, -3) gives (-10 - 2) / -3 = 4. A range that runs the wrong way comes out
    /// negative and is clipped to 0.
    /// </summary>
    static long range_len(mp_obj_range_t* r) => Math.Max(0, (r->stop - r->start + r->step - Math.Sign(r->step)) / r->step);
    static void range_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) { var r = (mp_obj_range_t*)self_in; mp_printf(data, print, cstr(r->step == 1 ? "range(%d, %d)"u8 : "range(%d, %d, %d)"u8), r->start, r->stop, r->step); }
    /// Truth falls back to the length.
    static byte* range_unary_op(GlobalData* data, int op, byte* self_in) => op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(range_len((mp_obj_range_t*)self_in)) : null;
    static byte* range_subscr(GlobalData* data, byte* self_in, byte* index, byte* value)
    {
        var r = (mp_obj_range_t*)self_in; mp_bound_slice_t b;
        // Ranges are read-only, so store and delete return null.
        if (value != MP_OBJ_SENTINEL) return null;
        // An integer index is normalised against the length by mp_get_index and then mapped to
        // start + i * step.
        if (!mp_obj_is_type(index, &data->objslice.mp_type_slice)) return MP_OBJ_NEW_SMALL_INT(r->start + mp_get_index(data, r->type, range_len(r), index, 0) * r->step);
        mp_obj_slice_indices(data, index, range_len(r), &b);
        // Slice bounds map back through start and step: range(0, 10, 2)[1:3] is range(2, 6, 2),
        // and range(5)[::-1] is range(4, -1, -1).
        return new_range(data, r->type, r->start + b.start * r->step, r->start + b.stop * r->step, r->step * b.step);
    }
    /// <summary>
    /// The iterator is built in the caller's iter_buf without allocation, as a copy retyped to
    /// range_it, so iterating never changes the range itself.
    /// </summary>
    static byte* range_getiter(GlobalData* data, byte* self_in, mp_obj_iter_buf_t* iter_buf) { var r = (mp_obj_range_t*)iter_buf; *r = *(mp_obj_range_t*)self_in; r->type = &data->objrange.mp_type_range_it; return (byte*)r; }
    /// <summary>
    /// Stops once start reaches stop in the step's direction. Otherwise start is advanced and its
    /// old value is returned.
    /// </summary>
    static byte* range_it_iternext(GlobalData* data, byte* self_in) { var r = (mp_obj_range_t*)self_in; return (r->step > 0 ? r->start >= r->stop : r->start <= r->stop) ? MP_OBJ_STOP_ITERATION : MP_OBJ_NEW_SMALL_INT((r->start += r->step) - r->step); }
}
