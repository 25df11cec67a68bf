/*
 * Implements Python's % formatting and str.format for str and bytes patterns. Both walk the
 * pattern byte by byte and copy literal text into a growing vstr through an mp_print_t. Each
 * replacement field's spec goes to format_field, which parses fill, alignment, flags, width, comma
 * and type, then prints one value either as an integer or as padded text. The % path passes align
 * 1, so no fill or alignment is parsed and a type letter is required; str.format passes 0. The
 * result is created with the pattern's own type.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void raise_bad_format(GlobalData* data) => value_error(data, "bad format string"u8);
    /// <summary>
    /// Reads decimal digits from *p up to top and leaves *p on the first non-digit, returning 0
    /// when there are none; e.g. "12:" gives 12 with *p on the colon. The unsigned cast makes any
    /// byte below '0' wrap to a large value and fail the &lt; 10 test.
    /// </summary>
    static long parse_digits(byte** p, byte* top) { long n = 0; for (; *p < top && (uint)(**p - '0') < 10; (*p)++) n = n * 10 + **p - '0'; return n; }
    /// Spec [[fill]align][- + space # 0][width][,][type] at *q; align 1: % form.
    static void format_field(GlobalData* data, mp_print_t* print, byte* value, byte** q, byte* end, int align)
    {
        // s is a 4-byte buffer for the UTF-8 form of one character under 'c'; later it is
        // repointed at the text to print.
        byte* p = *q, s = stackalloc byte[4]; byte fill = (byte)' '; int flags = 0, type = 0; long f, len;
        // A fill byte is taken only when the byte after it is an alignment sign, so "*>5" sets
        // fill '*', while ">5" keeps the space fill and the next line takes '>' as the alignment.
        if (align == 0 && end - p >= 2 && "<>=^"u8.IndexOf(p[1]) >= 0) fill = *p++;
        if (align == 0 && p < end && "<>=^"u8.IndexOf(*p) >= 0) align = *p++;
        // Each flag byte sets the bit at its index in this table, e.g. '-' sets bit 0 and '0' sets
        // bit 6; the checks below read the same bits through the PF_FLAG_* constants.
        for (; p < end && (f = "-+ \u0001#\u00010"u8.IndexOf(*p)) >= 0; p++) flags |= 1 << (int)f;
        long width = parse_digits(&p, end);
        if (p < end && *p == ',') { flags |= PF_FLAG_SHOW_COMMA; p++; }
        // 'i' is an alias for 'd'. In the % form, the byte after the type is ordinary pattern text
        // again.
        if (p < end) type = *p++ == 'i' ? 'd' : p[-1];
        // A % field must end in a type letter, so a pattern ending in "%5" is rejected.
        if (type == 0 && align == 1) raise_bad_format(data);
        // With no type, a small int takes the numeric path and every other value the text path;
        // e.g. "{:5}" applied to "ab" gets the text default of left alignment.
        bool num = "dnxXob"u8.IndexOf((byte)type) >= 0 || type == 0 && mp_obj_is_small_int(value);
        // A '0' flag without '-' on a number means zero padding after the sign, e.g. "%05d" of -42
        // prints -0042.
        if (num && (flags & (PF_FLAG_LEFT_ADJUST | PF_FLAG_PAD_AFTER_SIGN)) == PF_FLAG_PAD_AFTER_SIGN) { fill = (byte)'0'; align = '='; }
        // Text defaults to left alignment only in str.format (align 0). In the % form, align stays
        // 1, matches no case and sets no adjust flag unless '-' was given. *q is written here so
        // the caller resumes right after the spec even when the number path returns early.
        flags |= align == '<' || align == 0 && !num ? PF_FLAG_LEFT_ADJUST : align == '^' ? PF_FLAG_CENTER_ADJUST : align == '=' ? PF_FLAG_PAD_AFTER_SIGN : 0; *q = p;
        if (num) { mp_print_mp_int(data, print, value, type switch { 'x' or 'X' => 16, 'o' => 8, 'b' => 2, _ => 10 }, type == 'X' ? 'A' : 'a', flags, fill, (int)width, 0); return; }
        // 'c' on a non-string value converts the integer to one UTF-8 character in the 4-byte
        // buffer; a str or bytes value falls through and is printed as text.
        if (type == 'c' && !mp_obj_is_str_or_bytes(data, value)) len = unichar_to_utf8(data, (int)mp_obj_get_int(data, value), s);
        else
        {
            if (type is not (0 or 's' or 'r' or 'c')) raise_bad_format(data);
            // 'r' uses repr; non-string values and bytes go through str(), while a str value is
            // printed from its own data without conversion.
            s = mp_obj_str_get_data(data, type == 'r' || !mp_obj_is_str_or_bytes(data, value) || is_bytes(data, value) ? object_to_str(data, value, type == 'r' ? PRINT_REPR : PRINT_STR) : value, &len);
        }
        mp_print_strn(data, print, s, len, flags, fill, (int)width);
    }
    static byte* str_modulo_format(GlobalData* data, byte* pattern, byte* args)
    {
        // A non-tuple argument is treated as a one-item list pointing at args itself, while a
        // tuple supplies its own length and items; so "%d" % (1,) and "%d" % 1 both format 1.
        long len, n = 1, next = 0; byte* p = mp_obj_str_get_data(data, pattern, &len), top = p + len; byte** items = &args;
        if (is_tuple(data, args)) mp_obj_tuple_get(data, args, &n, &items);
        vstr_t v; mp_print_t print; vstr_init_print(data, &v, len + 16, &print);
        for (; p < top; p++)
        {
            // Literal bytes are copied. For "%%", p first moves past the first '%' and the second
            // one is copied. A '%' as the last byte leaves p at top and reaches the argument check
            // and format_field with nothing to parse.
            if (*p != '%' || ++p < top && *p == '%') { vstr_add_byte(data, &v, *p); continue; }
            if (next >= n) type_error(data, "not enough arguments for format string"u8);
            // format_field leaves p just after the spec, and the p-- undoes the loop's p++ so the
            // byte after the spec is not skipped.
            format_field(data, &print, items[next++], &p, top, 1); p--;
        }
        if (next < n) type_error(data, "not all arguments converted during string formatting"u8);
        return mp_obj_new_str_from_vstr(data, mp_obj_get_type(data, pattern), &v);
    }
    public static byte* mp_obj_str_format(GlobalData* data, long n_args, byte** args, mp_map_t* kwargs)
    {
        // args[0] is the pattern and args[1..n_args-1] are the positional values; auto_index
        // counts the empty "{}" fields seen so far.
        long len, auto_index = 0; byte* p = mp_obj_str_get_data(data, args[0], &len), top = p + len, value; vstr_t v; mp_print_t print; vstr_init_print(data, &v, len + 16, &print);
        for (; p < top; p++)
        {
            // Plain bytes and doubled braces are copied. For "{{" or "}}", p first steps onto the
            // second brace, so one brace is emitted and the loop's p++ moves past both.
            if (*p != '{' && *p != '}' || p + 1 < top && p[1] == *p) { p += *p is (byte)'{' or (byte)'}' ? 1 : 0; vstr_add_byte(data, &v, *p); continue; }
            byte* end = p, q = ++p;
            for (; end < top && *end != '}'; end++) { }
            // A single '}' outside a field, or a '{' with no closing '}', is rejected. The field
            // always ends at the first '}' after the '{'.
            if (p[-1] == '}' || end == top) raise_bad_format(data);
            for (; q < end && *q != '!' && *q != ':'; q++) { }
            // An empty name takes the next automatic index and a leading digit selects an explicit
            // one. Either index is checked by mp_get_index against the n_args - 1 positional
            // values, then shifted by one to skip the pattern in args.
            if (q == p || (uint)(*p - '0') < 10) value = args[1 + mp_get_index(data, &data->objtuple.mp_type_tuple, n_args - 1, MP_OBJ_NEW_SMALL_INT(q == p ? auto_index++ : parse_digits(&p, q)), 0)];
            else
            {
                // Any other name is interned and looked up in kwargs. A missing key, or a call
                // with no keywords at all, raises KeyError with that name.
                long key = qstr_from_strn(data, p, q - p); value = kwargs == null ? null : map_value(data, kwargs, key);
                if (value == null) nlr_jump(data, mp_obj_new_exception_arg1(data, &data->objexcept.mp_type_KeyError, MP_OBJ_NEW_QSTR(key)));
            }
            // "!r" applies repr and any other conversion letter applies str, before the format
            // spec sees the value.
            if (q + 1 < end && *q == '!') { value = object_to_str(data, value, q[1] == 'r' ? PRINT_REPR : PRINT_STR); q += 2; }
            // After the name and conversion, only a ':' spec may follow. format_field must then
            // consume exactly up to the '}', or the spec is invalid.
            if (q < end && *q++ != ':') raise_bad_format(data);
            format_field(data, &print, value, &q, end, 0);
            if (q != end) raise_bad_format(data);
            // p lands on the closing '}', which the loop's p++ steps over.
            p = end;
        }
        return mp_obj_new_str_from_vstr(data, mp_obj_get_type(data, args[0]), &v);
    }
}
