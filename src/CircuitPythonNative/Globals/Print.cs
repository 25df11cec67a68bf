/*
 * A small printf engine and the console output it feeds. Formatted calls pack their arguments into
 * an object array that va_call exposes through a __va_list_tag, and va_arg pulls them out one at a
 * time as 64-bit values. mp_vprintf walks the format string, sending literal runs and strings to
 * mp_print_strn and numbers to mp_print_int, which pads through mp_print_strn. Output goes to the
 * mp_print_t it is given: either the platform printer, which writes to descriptor 1, or a vstr
 * printer.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// <summary>
    /// Bits 4 and 8 have no name here: mp_vprintf sets 4 for the space flag, and 8 belongs to a
    /// placeholder that no format byte matches. mp_print_int tests 2 and 4 together as flags &amp;
    /// 6.
    /// </summary>
    public const int PF_FLAG_LEFT_ADJUST = 1, PF_FLAG_SHOW_SIGN = 2, PF_FLAG_SHOW_PREFIX = 16, PF_FLAG_SHOW_COMMA = 32, PF_FLAG_PAD_AFTER_SIGN = 64, PF_FLAG_CENTER_ADJUST = 128;
    public delegate int va_body(__va_list_tag* ap);
    public static mp_print_t* mp_plat_print(GlobalData* data) => &data->mp_state_ctx.plat_print;
    static void plat_print_strn(GlobalData* data, byte* self, byte* str, long len) => mp_hal_stdout_tx_strn(data, str, len);
    /// <summary>
    /// The array is reachable only through a GCHandle stored in a stack-local tag, and the handle
    /// is freed once body returns, so the tag must not outlive body.
    /// </summary>
    public static int va_call(GlobalData* data, object[] arguments, va_body body)
    {
        var h = GCHandle.Alloc(arguments); var ap = new __va_list_tag { handle = GCHandle.ToIntPtr(h) }; try { return body(&ap); } finally { h.Free(); }
    }
    /// <summary>
    /// Each call consumes the next argument: nint passes through, ulong is reinterpreted and
    /// anything else goes through Convert.ToInt64. Reading past the end throws.
    /// </summary>
    public static long va_arg(GlobalData* data, __va_list_tag* ap) => ((object[])GCHandle.FromIntPtr(ap->handle).Target)[ap->index++] switch { nint p => p, ulong u => (long)u, var a => Convert.ToInt64(a) };
    public static void vstr_printf(GlobalData* data, vstr_t* vstr, byte* fmt, params object[] arguments) { var p = vstr_printer(vstr); mp_printf(data, &p, fmt, arguments); }
    public static void vstr_vprintf(GlobalData* data, vstr_t* vstr, byte* fmt, __va_list_tag* ap) { var p = vstr_printer(vstr); mp_vprintf(data, &p, fmt, ap); }
    public static int mp_print_str(GlobalData* data, mp_print_t* print, byte* str) => mp_print_strn(data, print, str, libc.strlen(str), 0, 0, 0);
    public static int mp_print_strn(GlobalData* data, mp_print_t* print, byte* str, long len, int flags, byte fill, int width)
    {
        // Pad is width minus the length str_offset_to_index reports for the whole string, and it
        // is never negative. For example, with width 7, a measured length of 3 and centring, pad
        // is 4 and at is 2.
        long pad = Math.Max(width - str_offset_to_index(data, &data->objstr.mp_type_str, str, len, len), 0), at = (flags & PF_FLAG_LEFT_ADJUST) != 0 ? 0 : (flags & PF_FLAG_CENTER_ADJUST) != 0 ? pad / 2 : pad;
        // Fill bytes go out one at a time and the string is dropped in at slot at, so the example
        // gives two fills, the text, then two fills; the return value counts bytes.
        for (long n = 0; n <= pad; n++) { if (n == at) print->print_strn(data, print->data, str, len); if (n < pad) print->print_strn(data, print->data, &fill, 1); }
        return (int)(len + pad);
    }
    public static int mp_print_mp_int(GlobalData* data, mp_print_t* print, byte* x, int @base, int base_char, int flags, byte fill, int width, int prec) =>
        mp_print_int(data, print, mp_obj_get_int(data, x), true, @base, base_char, flags, fill, width, prec);
    static int mp_print_int(GlobalData* data, mp_print_t* print, long v, bool signed, int b, int bc, int flags, byte fill, int width, int prec)
    {
        bool neg = signed && v < 0; ulong m = (ulong)(neg ? -v : v);
        // Digits are written backwards from end. 200 bytes covers the worst case of 100 digits, 33
        // commas, a two-byte prefix and a sign.
        byte* end = stackalloc byte[200], p = end += 200, d;
        // A negative prec clamps to 1, so zero still prints one digit; a larger prec zero-fills up
        // to 100 digits.
        for (int n = 0; m != 0 || n < Math.Clamp(prec, 1, 100); n++, m /= (ulong)b)
        {
            // A comma goes before every third digit counted from the right, so 1234567 becomes
            // 1,234,567.
            if ((flags & PF_FLAG_SHOW_COMMA) != 0 && n > 0 && n % 3 == 0) *--p = (byte)',';
            int c = (int)(m % (ulong)b); *--p = (byte)(c < 10 ? '0' + c : bc + c - 10);
        }
        // Offsetting the letter by bc - 'a' makes the prefix follow the digit case, so 255 with #
        // and X gives 0XFF.
        d = p; if ((flags & PF_FLAG_SHOW_PREFIX) != 0 && b != 10) { *--p = (byte)(bc - 'a' + (b == 16 ? 'x' : b == 8 ? 'o' : 'b')); *--p = (byte)'0'; }
        if (neg || (flags & 6) != 0) *--p = (byte)(neg ? '-' : (flags & PF_FLAG_SHOW_SIGN) != 0 ? '+' : ' ');
        // With the 0 flag, the sign and prefix are written unpadded first and the rest is padded
        // to width - k, so %05d of -42 prints -0042.
        int k = (flags & PF_FLAG_PAD_AFTER_SIGN) != 0 ? (int)(d - p) : 0; print->print_strn(data, print->data, p, k);
        return k + mp_print_strn(data, print, p + k, end - p - k, flags, fill, width - k);
    }
    public static int mp_printf(GlobalData* data, mp_print_t* print, byte* fmt, params object[] arguments) => va_call(data, arguments, ap => mp_vprintf(data, print, fmt, ap));
    static int mp_printf_number(GlobalData* data, ref byte* fmt, __va_list_tag* ap)
    {
        // A * takes the number from the next argument; otherwise decimal digits are parsed, giving
        // 0 when there are none.
        if (*fmt == '*') { fmt++; return (int)va_arg(data, ap); }
        int n = 0; for (; (uint)(*fmt - '0') < 10; fmt++) n = n * 10 + *fmt - '0'; return n;
    }
    public static int mp_vprintf(GlobalData* data, mp_print_t* print, byte* fmt, __va_list_tag* args)
    {
        int r = 0, flags, f, width, prec; byte* buf = stackalloc byte[4];
        while (*fmt != 0)
        {
            byte* s = fmt; long len = 0, v; while (*fmt != 0 && *fmt != '%') fmt++;
            if (fmt > s) { r += mp_print_strn(data, print, s, fmt - s, 0, 0, 0); continue; }
            // Each flag character's index in this string is its bit number. *++fmt steps past the
            // % before the first test, and the loop leaves fmt on the first byte that is not a
            // flag.
            for (flags = 0; (f = "-+ \uffff#,0".IndexOf((char)*++fmt)) >= 0;) flags |= 1 << f;
            width = mp_printf_number(data, ref fmt, args); prec = -1;
            if (*fmt == '.') { fmt++; prec = mp_printf_number(data, ref fmt, args); }
            while (*fmt == 'l') fmt++; if (*fmt == 0) break;
            char c = (char)*fmt++; byte fill = (byte)((flags & PF_FLAG_PAD_AFTER_SIGN) != 0 ? '0' : ' ');
            // %% consumes no argument. %s takes a pointer, %q takes a qstr id whose length
            // qstr_data fills in, and every other conversion works in buf.
            v = c == '%' ? c : va_arg(data, args); s = c == 's' ? (byte*)v : c == 'q' ? qstr_data(data, v, &len) : buf;
            // prec -1 never equals len, so %s without a precision runs to the terminating zero.
            if (c == 's') while (s[len] != 0 && len != prec) len++;
            else if (c is 'c' or '%') len = unichar_to_utf8(data, (int)v, buf);
            // Anything that produced bytes, plus %s and %q, goes out as text. Everything else
            // prints as an integer, signed only for d and i and hex for x, X and p, so unknown
            // letters print as unsigned decimal.
            r += len > 0 || c is 's' or 'q' ? mp_print_strn(data, print, s, len, flags, fill, width) : mp_print_int(data, print, v, c is 'd' or 'i',
                c is 'x' or 'X' or 'p' ? 16 : 10, c == 'X' ? 'A' : 'a', c == 'p' ? flags | PF_FLAG_SHOW_PREFIX : flags, fill, width, prec);
        }
        return r;
    }
    public static int printf(GlobalData* data, byte* fmt, params object[] arguments) => mp_printf(data, mp_plat_print(data), fmt, arguments);
    public static int vprintf(GlobalData* data, byte* fmt, __va_list_tag* ap) => mp_vprintf(data, mp_plat_print(data), fmt, ap);
    public static int putchar(GlobalData* data, int c) { mp_hal_stdout_tx_strn(data, (byte*)&c, 1); return c; }
    public static int puts(GlobalData* data, byte* s) { mp_hal_stdout_tx_str(data, s); putchar(data, 10); return 1; }
    public static int vsnprintf(GlobalData* data, byte* str, long size, byte* fmt, __va_list_tag* ap)
    {
        // One byte is held back for the terminator; the return value is whatever mp_vprintf
        // counted.
        vstr_t v; vstr_init_fixed_buf(data, &v, Math.Max(size - 1, 0), str); var p = vstr_printer(&v); int n = mp_vprintf(data, &p, fmt, ap);
        if (size > 0) str[v.len] = 0; return n;
    }
    public static int snprintf(GlobalData* data, byte* str, long size, byte* fmt, params object[] arguments) => va_call(data, arguments, ap => vsnprintf(data, str, size, fmt, ap));
    /// <summary>
    /// End of input, when read returns 0, is reported as character 4.
    /// </summary>
    public static int mp_hal_stdin_rx_chr(GlobalData* data) { byte b; return libc.read(0, &b, 1) == 0 ? 4 : b; }
    public static void mp_hal_stdout_tx_strn(GlobalData* data, byte* str, long len) => libc.write(1, str, len);
    public static void mp_hal_stdout_tx_strn_cooked(GlobalData* data, byte* str, long len)
    {
        // Before each newline, the byte that init_text stores in stdout_helpers._str (13) is
        // written.
        for (long i = 0; i < len; i++) { if (str[i] == '\n') mp_hal_stdout_tx_strn(data, &data->stdout_helpers._str, 1); mp_hal_stdout_tx_strn(data, str + i, 1); }
    }
    public static void mp_hal_stdout_tx_str(GlobalData* data, byte* str) => mp_hal_stdout_tx_strn(data, str, libc.strlen(str));
}
