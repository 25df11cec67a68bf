using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void raise_bad_format(GlobalData* data) => mp_raise_ValueError(data, MP_ERROR_TEXT(data, "bad format string"u8));
    static long parse_digits(byte** p, byte* top) { long n = 0; for (; *p < top && **p >= '0' && **p <= '9'; (*p)++) n = n * 10 + **p - '0'; return n; }
    /// Formats one value: type is the conversion letter (0: none), align &lt; &gt; ^ = (0: the value's default), sign + or space.
    static void format_field(GlobalData* data, vstr_t* v, byte* value, int type, byte fill, int align, int sign, bool alt, byte comma, long width)
    {
        byte* buf = stackalloc byte[100], s;
        long size = 100, len, head = 0;
        if (type is 'd' or 'n' or 'x' or 'X' or 'o' or 'b' || type == 0 && mp_obj_is_small_int(value))
        {
            long n = mp_obj_get_int(data, value);
            byte* prefix = !alt || type is 'd' or 'n' or 0 ? null : type == 'X' ? cstr("0X"u8) : type == 'o' ? cstr("0o"u8) : type == 'b' ? cstr("0b"u8) : cstr("0x"u8);
            s = mp_obj_int_formatted(data, &buf, &size, &len, MP_OBJ_NEW_SMALL_INT(n), type is 'x' or 'X' ? 16 : type == 'o' ? 8 : type == 'b' ? 2 : 10, prefix, (byte)(type == 'X' ? 'A' : 'a'), comma);
            if (n >= 0 && sign is '+' or ' ') { *--s = (byte)sign; len++; }
            head = (n < 0 || sign is '+' or ' ' ? 1 : 0) + (prefix == null ? 0 : 2); align = align == 0 ? '>' : align;
        }
        else
        {
            if (type == 'c')
            {
                vstr_t c; vstr_init(data, &c, 4);
                if (mp_obj_is_str_or_bytes(data, value)) { s = mp_obj_str_get_data(data, value, &len); vstr_add_strn(data, &c, s, len); }
                else vstr_add_char(data, &c, (int)mp_obj_get_int(data, value));
                value = mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &c);
            }
            else if (type is not (0 or 's' or 'r')) raise_bad_format(data);
            if (type == 'r' || !mp_obj_is_str_or_bytes(data, value) || is_bytes(data, value)) value = object_to_str(data, value, type == 'r' ? PRINT_REPR : PRINT_STR);
            s = mp_obj_str_get_data(data, value, &len);
            align = align is 0 or '=' ? '<' : align;
        }
        long pad = Math.Max(0, width - str_offset_to_index(data, &data->objstr.mp_type_str, s, len, len)), left = align == '<' ? 0 : align == '^' ? pad / 2 : pad;
        head = align == '=' ? head : 0; vstr_add_strn(data, v, s, head);
        for (long i = 0; i < pad; i++) { if (i == left) vstr_add_strn(data, v, s + head, len - head); vstr_add_byte(data, v, fill); }
        if (left == pad) vstr_add_strn(data, v, s + head, len - head);
    }
    /// pattern % args (a tuple or a single value): conversions s r d i x X o c, flags - + space 0 #, a width.
    static byte* str_modulo_format(GlobalData* data, byte* pattern, byte* args)
    {
        long len, n_items = 1, next = 0; byte* p = mp_obj_str_get_data(data, pattern, &len), top = p + len; byte** items = &args;
        if (mp_obj_is_type(args, &data->objtuple.mp_type_tuple)) { n_items = ((mp_obj_tuple_t*)args)->len; items = &((mp_obj_tuple_t*)args)->items; }
        vstr_t v; vstr_init(data, &v, len + 16);
        for (; p < top; p++)
        {
            if (*p != '%' || ++p < top && *p == '%') { vstr_add_byte(data, &v, *p); continue; }
            byte fill = (byte)' '; int align = 0, sign = 0; bool alt = false;
            for (; p < top && "-+ 0#"u8.IndexOf(*p) >= 0; p++)
            {
                if (*p == '-') align = '<';
                else if (*p == '#') alt = true;
                else if (*p == '0') fill = (byte)'0';
                else sign = *p;
            }
            long width = parse_digits(&p, top);
            if (p == top) raise_bad_format(data);
            if (next >= n_items) mp_raise_TypeError(data, MP_ERROR_TEXT(data, "not enough arguments for format string"u8));
            int type = *p == 'i' ? 'd' : *p; bool number = type is 'd' or 'x' or 'X' or 'o';
            format_field(data, &v, items[next++], type, number && align == 0 ? fill : (byte)' ', number && align == 0 && fill == '0' ? '=' : align, sign, alt, 0, width);
        }
        if (next < n_items) mp_raise_TypeError(data, MP_ERROR_TEXT(data, "not all arguments converted during string formatting"u8));
        return mp_obj_new_str_from_vstr(data, str_type(data, pattern), &v);
    }
    /// str.format: fields {} {0} {name}, !r or !s, and :[[fill]align][sign][#][0][width][,][type].
    public static byte* mp_obj_str_format(GlobalData* data, long n_args, byte** args, mp_map_t* kwargs)
    {
        long len, auto_index = 0; byte* p = mp_obj_str_get_data(data, args[0], &len), top = p + len, value; vstr_t v; vstr_init(data, &v, len + 16);
        for (; p < top; p++)
        {
            if (*p != '{' && *p != '}' || p + 1 < top && p[1] == *p) { p += *p is (byte)'{' or (byte)'}' ? 1 : 0; vstr_add_byte(data, &v, *p); continue; }
            byte* end = p, q = ++p;
            for (; end < top && *end != '}'; end++) { }
            if (p[-1] == '}' || end == top) raise_bad_format(data);
            for (; q < end && *q != '!' && *q != ':'; q++) { }
            if (q == p || *p >= '0' && *p <= '9')
            {
                bool automatic = q == p;
                if (automatic ? auto_index < 0 : auto_index > 0) raise_bad_format(data);
                long i = automatic ? auto_index++ : parse_digits(&p, q); auto_index = automatic ? auto_index : -1;
                if (i + 1 >= n_args) mp_raise_msg_varg(data, &data->objexcept.mp_type_IndexError, MP_ERROR_TEXT(data, "%q index out of range"u8), MP_QSTR_tuple);
                value = args[i + 1];
            }
            else
            {
                byte* key = MP_OBJ_NEW_QSTR(qstr_from_strn(data, p, q - p)); mp_map_elem_t* elem = kwargs == null ? null : mp_map_lookup(data, kwargs, key, MP_MAP_LOOKUP);
                if (elem == null) nlr_jump(data, mp_obj_new_exception_arg1(data, &data->objexcept.mp_type_KeyError, key));
                value = elem->value;
            }
            if (q + 1 < end && *q == '!' && q[1] is (byte)'r' or (byte)'s') { value = object_to_str(data, value, q[1] == 'r' ? PRINT_REPR : PRINT_STR); q += 2; }
            byte fill = (byte)' ', comma = 0; int align = 0, sign = 0, type = 0; bool alt = false; long width = 0;
            if (q < end && *q == ':')
            {
                if (end - ++q >= 2 && "<>=^"u8.IndexOf(q[1]) >= 0) fill = *q++;
                if (q < end && "<>=^"u8.IndexOf(*q) >= 0) align = *q++;
                if (q < end && "+- "u8.IndexOf(*q) >= 0) sign = *q++;
                if (alt = q < end && *q == '#') q++;
                if (q < end && *q == '0' && align == 0) { fill = (byte)'0'; align = '='; }
                width = parse_digits(&q, end);
                if (q < end && *q is (byte)',' or (byte)'_') comma = *q++;
                if (q < end) type = *q++;
            }
            if (q != end) raise_bad_format(data);
            format_field(data, &v, value, type, fill, align, sign, alt, comma, width);
            p = end;
        }
        return mp_obj_new_str_from_vstr(data, str_type(data, args[0]), &v);
    }
}
