using System;
using System.Numerics;
using CircuitPythonNative.AnonymousTypes;
namespace CircuitPythonNative;
/// A slice; absent parts are None.
public unsafe struct mp_obj_slice_t { public _mp_obj_type_t* type; public byte* start, stop, step; }
/// A range, and (type range_it) its iterator, whose start is the next value.
public unsafe struct mp_obj_range_t { public _mp_obj_type_t* type; public long start, stop, step; }
public static unsafe partial class Globals
{
    public static void init_objects_b(GlobalData* data)
    {
        var t = mp_init_type(data, &data->objint.mp_type_int, MP_QSTR_int);
        t->print = &mp_obj_int_print; t->make_new = &int_make_new; t->unary_op = &mp_obj_int_unary_op; t->binary_op = &mp_obj_int_binary_op;
        var m = &data->objint.int_locals_dict_table;
        t->locals_dict = mp_init_fixed_dict(data, &data->objint.int_locals_dict, m, 2);
        m[0].key = MP_OBJ_NEW_QSTR(MP_QSTR_to_bytes); m[0].value = init_method(data, &data->objint.int_to_bytes_obj, &int_to_bytes, 1, 3);
        m[1].key = MP_OBJ_NEW_QSTR(MP_QSTR_from_bytes); m[1].value = init_method(data, &data->objint.int_from_bytes_obj, &int_from_bytes, 1, 3);
        var b = &data->objbool;
        t = mp_init_type(data, &b->mp_type_bool, MP_QSTR_bool);
        t->print = &bool_print; t->make_new = &bool_make_new; t->unary_op = &mp_obj_int_unary_op; t->binary_op = &mp_obj_int_binary_op; t->parent = &data->objint.mp_type_int;
        b->mp_const_false_obj.type = b->mp_const_true_obj.type = t; b->mp_const_true_obj.value = 1;
        var n = &data->objnone;
        mp_init_type(data, &n->mp_type_NoneType, MP_QSTR_NoneType)->print = &none_print; n->mp_const_none_obj.type = &n->mp_type_NoneType;
        "None"u8.CopyTo(new Span<byte>(&n->_str, 4)); "null"u8.CopyTo(new Span<byte>(&n->_str_1, 4));
        var s = &data->objsingleton;
        mp_init_type(data, &s->mp_type_singleton, MP_QSTR_ellipsis)->print = &singleton_print;
        s->mp_const_ellipsis_obj.type = &s->mp_type_singleton; s->mp_const_ellipsis_obj.name = MP_QSTR_Ellipsis;
        "%q"u8.CopyTo(new Span<byte>(&s->_str, 2)); "bad typecode"u8.CopyTo(new Span<byte>(&data->binary._str, 12));
        mp_init_type(data, &data->objslice.mp_type_slice, MP_QSTR_slice);
        t = mp_init_type(data, &data->objrange.mp_type_range, MP_QSTR_range);
        t->print = &range_print; t->make_new = &range_make_new; t->unary_op = &range_unary_op; t->subscr = &range_subscr; t->getiter = &range_getiter;
        t = mp_init_type(data, &data->objrange.mp_type_range_it, MP_QSTR_iterator); t->getiter = &mp_identity_getiter; t->iternext = &range_it_iternext;
        init_objects_str(data);
    }
    static byte* init_method(GlobalData* data, Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp* f, delegate*<GlobalData*, long, byte**, byte*> fun, int min, int max)
    {
        f->Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_var; f->Byte2 = (byte)min; f->Byte3 = (byte)max; f->Struct5.FunctionPointer0 = fun;
        return (byte*)f;
    }
    static bool is_int(GlobalData* data, byte* o) => mp_obj_is_small_int(o) || mp_obj_is_type(o, &data->objbool.mp_type_bool);
    static long int_value(byte* o) => mp_obj_is_small_int(o) ? MP_OBJ_SMALL_INT_VALUE(o) : ((_mp_obj_bool_t*)o)->value;
    static byte* new_int_wide(GlobalData* data, Int128 v)
    {
        if (v < MP_SMALL_INT_MIN || v > MP_SMALL_INT_MAX) mp_raise_OverflowError_varg(data, MP_ERROR_TEXT(data, "small int overflow"u8));
        return MP_OBJ_NEW_SMALL_INT((long)v);
    }
    static void print_text(GlobalData* data, mp_print_t* print, byte* text, long len) => print->print_strn(data, print->data, text, len);
    public static void mp_obj_int_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        byte* buf = stackalloc byte[32];
        long size = 32, len; print_text(data, print, mp_obj_int_formatted(data, &buf, &size, &len, self_in, 10, null, (byte)'a', 0), len);
    }
    public static byte* mp_obj_int_formatted(GlobalData* data, byte** buf, long* buf_size, long* fmt_size, byte* self_in, int @base, byte* prefix, byte base_char, byte comma)
    {
        long needed = mp_int_format_size(data, 64, @base, prefix, comma), value = int_value(self_in);
        if (*buf_size < needed) *buf = m_new<byte>(data, *buf_size = needed);
        var u = (ulong)Math.Abs(value); byte* b = *buf + *buf_size - 1, end = b; *b = 0;
        for (int i = 0, d; i == 0 || u != 0; i++, u /= (ulong)@base)
        {
            if (comma != 0 && i > 0 && i % 3 == 0) *--b = comma;
            *--b = (byte)((d = (int)(u % (ulong)@base)) < 10 ? '0' + d : base_char + d - 10);
        }
        for (long n = prefix == null ? 0 : e.strlen(prefix); n > 0;) *--b = prefix[--n];
        if (value < 0) *--b = (byte)'-';
        *fmt_size = end - b;
        return b;
    }
    public static long mp_int_format_size(GlobalData* data, long num_bits, int @base, byte* prefix, byte comma)
    {
        long digits = num_bits / BitOperations.Log2((uint)@base) + 1;
        return digits + (comma != 0 ? digits / 3 : 0) + (prefix == null ? 0 : e.strlen(prefix)) + 2;
    }
    public static void mp_small_int_buffer_overflow_check(GlobalData* data, long val, long nbytes, byte is_signed)
    {
        if (!(nbytes >= 8 ? is_signed != 0 || val >= 0 : is_signed != 0 ? val >> (int)(nbytes * 8 - 1) is 0 or -1 : val >> (int)(nbytes * 8) == 0))
            mp_raise_OverflowError_varg(data, MP_ERROR_TEXT(data, "int too big to convert"u8));
    }
    public static int mp_obj_int_sign(GlobalData* data, byte* self_in) => Math.Sign(int_value(self_in));
    public static byte* mp_obj_int_unary_op(GlobalData* data, int op, byte* o_in)
    {
        long v = int_value(o_in);
        return op switch
        {
            MP_UNARY_OP_BOOL or MP_UNARY_OP_NOT => mp_obj_new_bool(data, v != 0 == (op == MP_UNARY_OP_BOOL)),
            MP_UNARY_OP_POSITIVE or MP_UNARY_OP_INT or MP_UNARY_OP_HASH => MP_OBJ_NEW_SMALL_INT(v),
            MP_UNARY_OP_NEGATIVE => mp_obj_new_int(data, -v),
            MP_UNARY_OP_INVERT => MP_OBJ_NEW_SMALL_INT(~v),
            MP_UNARY_OP_ABS => mp_obj_new_int(data, Math.Abs(v)),
            _ => null,
        };
    }
    public static byte* mp_obj_int_binary_op(GlobalData* data, int op, byte* lhs_in, byte* rhs_in)
    {
        if (!is_int(data, rhs_in)) return mp_obj_int_binary_op_extra_cases(data, op, lhs_in, rhs_in);
        long a = int_value(lhs_in), b = int_value(rhs_in); op += op >= MP_BINARY_OP_INPLACE_OR && op <= MP_BINARY_OP_INPLACE_POWER ? MP_BINARY_OP_INPLACE_OFFSET : 0;
        if (b == 0 && op is MP_BINARY_OP_FLOOR_DIVIDE or MP_BINARY_OP_MODULO or MP_BINARY_OP_DIVMOD)
            mp_raise_msg(data, &data->objexcept.mp_type_ZeroDivisionError, MP_ERROR_TEXT(data, "division by zero"u8));
        if (b < 0 && op is MP_BINARY_OP_LSHIFT or MP_BINARY_OP_RSHIFT) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "negative shift count"u8));
        if (b < 0 && op == MP_BINARY_OP_POWER) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "negative power with no float support"u8));
        if (op <= MP_BINARY_OP_NOT_EQUAL) return compare_result(data, op, a.CompareTo(b));
        Int128 r = 1, x = a;
        switch (op)
        {
            case MP_BINARY_OP_OR: return MP_OBJ_NEW_SMALL_INT(a | b);
            case MP_BINARY_OP_XOR: return MP_OBJ_NEW_SMALL_INT(a ^ b);
            case MP_BINARY_OP_AND: return MP_OBJ_NEW_SMALL_INT(a & b);
            case MP_BINARY_OP_LSHIFT: return new_int_wide(data, a == 0 ? 0 : b > 63 ? Int128.MaxValue : (Int128)a << (int)b);
            case MP_BINARY_OP_RSHIFT: return MP_OBJ_NEW_SMALL_INT(a >> (int)Math.Min(b, 63));
            case MP_BINARY_OP_ADD: return mp_obj_new_int(data, a + b);
            case MP_BINARY_OP_SUBTRACT: return mp_obj_new_int(data, a - b);
            case MP_BINARY_OP_MULTIPLY: return new_int_wide(data, (Int128)a * b);
            case MP_BINARY_OP_FLOOR_DIVIDE: return mp_obj_new_int(data, mp_small_int_floor_divide(data, a, b));
            case MP_BINARY_OP_MODULO: return MP_OBJ_NEW_SMALL_INT(mp_small_int_modulo(data, a, b));
            case MP_BINARY_OP_DIVMOD:
                byte** items = stackalloc byte*[] { mp_obj_new_int(data, mp_small_int_floor_divide(data, a, b)), MP_OBJ_NEW_SMALL_INT(mp_small_int_modulo(data, a, b)) };
                return mp_obj_new_tuple(data, 2, items);
            case MP_BINARY_OP_POWER:
                for (; b > 0; b >>= 1)
                {
                    if ((b & 1) != 0) r = MP_OBJ_SMALL_INT_VALUE(new_int_wide(data, r * x));
                    if (b > 1) x = MP_OBJ_SMALL_INT_VALUE(new_int_wide(data, x * x));
                }
                return MP_OBJ_NEW_SMALL_INT((long)r);
        }
        return null;
    }
    static byte* compare_result(GlobalData* data, int op, int c) => mp_obj_new_bool(data, op switch
    {
        MP_BINARY_OP_LESS => c < 0, MP_BINARY_OP_MORE => c > 0, MP_BINARY_OP_EQUAL => c == 0, MP_BINARY_OP_LESS_EQUAL => c <= 0, MP_BINARY_OP_MORE_EQUAL => c >= 0, _ => c != 0
    });
    /// An int times a str, bytes, tuple or list repeats the sequence; anything else is unsupported (null).
    public static byte* mp_obj_int_binary_op_extra_cases(GlobalData* data, int op, byte* lhs_in, byte* rhs_in) =>
        op is MP_BINARY_OP_MULTIPLY or MP_BINARY_OP_INPLACE_MULTIPLY && (mp_obj_is_str_or_bytes(data, rhs_in) || mp_obj_is_type(rhs_in, &data->objtuple.mp_type_tuple)
        || mp_obj_is_type(rhs_in, &data->objlist.mp_type_list)) ? mp_binary_op(data, MP_BINARY_OP_MULTIPLY, rhs_in, lhs_in) : null;
    public static byte* mp_obj_new_int_from_str_len(GlobalData* data, byte** str, long len, byte neg, int @base)
    {
        Int128 v = 0; byte* p = *str;
        for (int c, d; p < *str + len && (d = (c = *p | 0x20) >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'z' ? c - 'a' + 10 : *p == '_' ? -1 : 99) < @base; p++)
            if (d >= 0) v = MP_OBJ_SMALL_INT_VALUE(new_int_wide(data, v * @base + (neg != 0 ? -d : d)));
        *str = p;
        return MP_OBJ_NEW_SMALL_INT((long)v);
    }
    public static byte* mp_obj_new_int_from_ll(GlobalData* data, long val) => mp_obj_new_int(data, val);
    public static byte* mp_obj_new_int_from_ull(GlobalData* data, long val) => mp_obj_new_int(data, val < 0 ? long.MaxValue : val);
    public static byte* mp_obj_new_int_from_uint(GlobalData* data, long value) => mp_obj_new_int_from_ull(data, value);
    public static byte* mp_obj_new_int(GlobalData* data, long value) => new_int_wide(data, value);
    public static long mp_obj_int_get_truncated(GlobalData* data, byte* self_in) => int_value(self_in);
    public static long mp_obj_int_get_checked(GlobalData* data, byte* self_in) => int_value(self_in);
    static byte* int_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 2, 0);
        if (n_args == 0 || n_args == 1 && !mp_obj_is_str_or_bytes(data, args[0])) return MP_OBJ_NEW_SMALL_INT(n_args == 0 ? 0 : mp_obj_get_int(data, args[0]));
        long len; byte* s = mp_obj_str_get_data(data, args[0], &len);
        return mp_parse_num_integer(data, s, len, n_args == 2 ? (int)mp_obj_get_int(data, args[1]) : 10, null);
    }
    static byte is_big(GlobalData* data, long n_args, byte** args, int i) => (byte)(n_args <= i || mp_obj_str_get_qstr(data, args[i]) != MP_QSTR_little ? 1 : 0);
    static byte* int_to_bytes(GlobalData* data, long n_args, byte** args)
    {
        long v = mp_obj_get_int(data, args[0]), len = n_args > 1 ? mp_obj_get_int(data, args[1]) : 1; mp_small_int_buffer_overflow_check(data, v, len, 0);
        byte* buf, result = str_alloc(data, &data->objstr.mp_type_bytes, len, &buf); mp_binary_set_int(data, len, is_big(data, n_args, args, 2), buf, v);
        return result;
    }
    /// int.from_bytes(bytes, byteorder="big"), unsigned; a plain function in int's locals, so the class argument is optional.
    static byte* int_from_bytes(GlobalData* data, long n_args, byte** args)
    {
        if (mp_obj_is_type(args[0], &data->objtype.mp_type_type)) { args++; n_args--; }
        mp_buffer_info_t info; mp_get_buffer_raise(data, args[0], &info, 1); byte big = is_big(data, n_args, args, 1); Int128 v = 0;
        for (long i = 0; i < info.len; i++) v = MP_OBJ_SMALL_INT_VALUE(new_int_wide(data, v << 8 | info.buf[big != 0 ? i : info.len - 1 - i]));
        return MP_OBJ_NEW_SMALL_INT((long)v);
    }
    static void bool_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        bool v = ((_mp_obj_bool_t*)self_in)->value != 0;
        mp_print_str(data, print, kind == PRINT_JSON ? v ? cstr("true"u8) : cstr("false"u8) : v ? cstr("True"u8) : cstr("False"u8));
    }
    static byte* bool_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 1, 0);
        return mp_obj_new_bool(data, n_args == 1 && mp_obj_is_true(data, args[0]) != 0);
    }
    static void none_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) => mp_print_str(data, print, kind == PRINT_JSON ? &data->objnone._str_1 : &data->objnone._str);
    static void singleton_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) => mp_printf(data, print, &data->objsingleton._str, ((_mp_obj_singleton_t*)self_in)->name);
    public static byte* mp_obj_new_slice(GlobalData* data, byte* start, byte* stop, byte* step)
    {
        var s = m_new_obj<mp_obj_slice_t>(data); *s = new mp_obj_slice_t { type = &data->objslice.mp_type_slice, start = start, stop = stop, step = step };
        return (byte*)s;
    }
    /// Start, stop and step of a slice over len items as Python's slice.indices gives them (stop -1: before the front). True when step is 1.
    public static bool mp_obj_slice_indices(GlobalData* data, byte* self_in, long len, mp_bound_slice_t* result)
    {
        var s = (mp_obj_slice_t*)self_in; byte* none = mp_const_none(data);
        long step = s->step == none ? 1 : mp_obj_get_int(data, s->step), lo = step < 0 ? -1 : 0, hi = step < 0 ? len - 1 : len;
        if (step == 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "zero step"u8));
        result->start = s->start == none ? step < 0 ? hi : lo : Math.Clamp(mp_obj_get_int(data, s->start) + (mp_obj_get_int(data, s->start) < 0 ? len : 0), lo, hi);
        result->stop = s->stop == none ? step < 0 ? lo : hi : Math.Clamp(mp_obj_get_int(data, s->stop) + (mp_obj_get_int(data, s->stop) < 0 ? len : 0), lo, hi);
        result->step = step;
        return step == 1;
    }
    static byte* new_range(GlobalData* data, _mp_obj_type_t* type, long start, long stop, long step, mp_obj_iter_buf_t* iter_buf)
    {
        var r = iter_buf != null ? (mp_obj_range_t*)iter_buf : m_new_obj<mp_obj_range_t>(data);
        *r = new mp_obj_range_t { type = type, start = start, stop = stop, step = step };
        return (byte*)r;
    }
    static byte* range_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 1, 3, 0);
        long start = n_args > 1 ? mp_obj_get_int(data, args[0]) : 0, stop = mp_obj_get_int(data, args[n_args > 1 ? 1 : 0]), step = n_args > 2 ? mp_obj_get_int(data, args[2]) : 1;
        if (step == 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "zero step"u8));
        return new_range(data, type, start, stop, step, null);
    }
    static long range_len(mp_obj_range_t* r) => Math.Max(0, (r->stop - r->start + r->step - Math.Sign(r->step)) / r->step);
    static void range_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        var r = (mp_obj_range_t*)self_in; mp_printf(data, print, r->step == 1 ? cstr("range(%d, %d)"u8) : cstr("range(%d, %d, %d)"u8), r->start, r->stop, r->step);
    }
    static byte* range_unary_op(GlobalData* data, int op, byte* self_in)
    {
        long len = range_len((mp_obj_range_t*)self_in);
        return op == MP_UNARY_OP_BOOL ? mp_obj_new_bool(data, len != 0) : op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(len) : null;
    }
    static byte* range_subscr(GlobalData* data, byte* self_in, byte* index, byte* value)
    {
        var r = (mp_obj_range_t*)self_in; mp_bound_slice_t b;
        if (value != MP_OBJ_SENTINEL) return null;
        if (!mp_obj_is_type(index, &data->objslice.mp_type_slice)) return MP_OBJ_NEW_SMALL_INT(r->start + mp_get_index(data, r->type, range_len(r), index, 0) * r->step);
        mp_obj_slice_indices(data, index, range_len(r), &b);
        return new_range(data, r->type, r->start + b.start * r->step, r->start + b.stop * r->step, r->step * b.step, null);
    }
    static byte* range_getiter(GlobalData* data, byte* self_in, mp_obj_iter_buf_t* iter_buf)
    {
        var r = (mp_obj_range_t*)self_in;
        return new_range(data, &data->objrange.mp_type_range_it, r->start, r->stop, r->step, iter_buf);
    }
    static byte* range_it_iternext(GlobalData* data, byte* self_in)
    {
        var r = (mp_obj_range_t*)self_in;
        if (r->step > 0 ? r->start >= r->stop : r->start <= r->stop) return MP_OBJ_STOP_ITERATION;
        r->start += r->step;
        return MP_OBJ_NEW_SMALL_INT(r->start - r->step);
    }
}
