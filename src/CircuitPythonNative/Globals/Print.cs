using System;
using System.Runtime.InteropServices;

namespace CircuitPythonNative;

/// Formats: %d %i %u %x %X %p (0x...) %s %q %c %%, flags - + space # , 0, width and precision (digits or *); l and z skipped.
public static unsafe partial class Globals
{
    public const int PF_FLAG_LEFT_ADJUST = 1, PF_FLAG_SHOW_SIGN = 2, PF_FLAG_SPACE_SIGN = 4, PF_FLAG_NO_TRAILZ = 8,
        PF_FLAG_SHOW_PREFIX = 16, PF_FLAG_SHOW_COMMA = 32, PF_FLAG_PAD_AFTER_SIGN = 64, PF_FLAG_CENTER_ADJUST = 128;
    public delegate int va_body(__va_list_tag* ap);
    public static mp_print_t* mp_plat_print(GlobalData* data) { data->mp_state_ctx.plat_print.print_strn = &plat_print_strn; return &data->mp_state_ctx.plat_print; }
    static void plat_print_strn(GlobalData* data, byte* self, byte* str, long len) => mp_hal_stdout_tx_strn(data, str, len);
    public static int va_call(GlobalData* data, object[] arguments, va_body body)
    {
        var ap = new __va_list_tag { handle = GCHandle.ToIntPtr(GCHandle.Alloc(arguments)) };
        try { return body(&ap); } finally { GCHandle.FromIntPtr(ap.handle).Free(); }
    }
    /// Arguments: integers (int, long, char, bool, ...) or IntPtr (pointers, objects).
    public static long va_arg(GlobalData* data, __va_list_tag* ap) =>
        ((object[])GCHandle.FromIntPtr(ap->handle).Target)[ap->index++] switch { IntPtr p => (long)p, ulong u => (long)u, var a => Convert.ToInt64(a) };
    public static void vstr_printf(GlobalData* data, vstr_t* vstr, byte* fmt, params object[] arguments) => va_call(data, arguments, ap => { vstr_vprintf(data, vstr, fmt, ap); return 0; });
    public static void vstr_vprintf(GlobalData* data, vstr_t* vstr, byte* fmt, __va_list_tag* ap) { var print = vstr_printer(vstr); mp_vprintf(data, &print, fmt, ap); }
    public static int mp_print_str(GlobalData* data, mp_print_t* print, byte* str) => mp_print_strn(data, print, str, e.strlen(str), 0, 0, 0);
    /// Width counts UTF-8 characters; returns the bytes written.
    public static int mp_print_strn(GlobalData* data, mp_print_t* print, byte* str, long len, int flags, byte fill, int width)
    {
        long pad = width;
        for (long i = 0; i < len; i++) pad -= (str[i] & 0xc0) != 0x80 ? 1 : 0;
        pad = Math.Max(pad, 0);
        long left = (flags & PF_FLAG_LEFT_ADJUST) != 0 ? 0 : (flags & PF_FLAG_CENTER_ADJUST) != 0 ? pad / 2 : pad;
        for (long n = 0; n <= pad; n++)
        {
            if (n == left) print->print_strn(data, print->data, str, len);
            if (n < pad) print->print_strn(data, print->data, &fill, 1);
        }
        return (int)(len + pad);
    }
    public static int mp_print_mp_int(GlobalData* data, mp_print_t* print, byte* x, int @base, int base_char, int flags, byte fill, int width, int prec) =>
        mp_print_int(data, print, mp_obj_is_small_int(x) ? MP_OBJ_SMALL_INT_VALUE(x) : mp_obj_get_int(data, x), true, @base, base_char, flags, fill, width, prec);
    static int mp_print_int(GlobalData* data, mp_print_t* print, long value, bool signed, int @base, int base_char, int flags, byte fill, int width, int prec)
    {
        bool negative = signed && value < 0;
        ulong magnitude = negative ? 0 - (ulong)value : (ulong)value;
        byte* end = stackalloc byte[200], p = end += 200;
        for (int digits = 0; magnitude != 0 || digits < Math.Clamp(prec, 1, 100); digits++, magnitude /= (ulong)@base)
        {
            if ((flags & PF_FLAG_SHOW_COMMA) != 0 && digits > 0 && digits % 3 == 0) *--p = (byte)',';
            int digit = (int)(magnitude % (ulong)@base);
            *--p = (byte)(digit < 10 ? '0' + digit : base_char + digit - 10);
        }
        byte* digits_start = p;
        if ((flags & PF_FLAG_SHOW_PREFIX) != 0 && @base != 10) { *--p = (byte)(base_char - 'a' + (@base == 16 ? 'x' : @base == 8 ? 'o' : 'b')); *--p = (byte)'0'; }
        if (negative || (flags & (PF_FLAG_SHOW_SIGN | PF_FLAG_SPACE_SIGN)) != 0) *--p = (byte)(negative ? '-' : (flags & PF_FLAG_SHOW_SIGN) != 0 ? '+' : ' ');
        int n = (flags & PF_FLAG_PAD_AFTER_SIGN) != 0 ? (int)(digits_start - p) : 0;
        print->print_strn(data, print->data, p, n);
        return n + mp_print_strn(data, print, p + n, end - p - n, flags, fill, width - n);
    }
    public static int mp_printf(GlobalData* data, mp_print_t* print, byte* fmt, params object[] arguments) => va_call(data, arguments, ap => mp_vprintf(data, print, fmt, ap));
    static int mp_printf_number(GlobalData* data, byte** fmt, __va_list_tag* args)
    {
        if (**fmt == '*') { (*fmt)++; return (int)va_arg(data, args); }
        int n = 0;
        for (; **fmt >= '0' && **fmt <= '9'; (*fmt)++) n = n * 10 + **fmt - '0';
        return n;
    }
    public static int mp_vprintf(GlobalData* data, mp_print_t* print, byte* fmt, __va_list_tag* args)
    {
        int chars = 0, flags, flag, width, prec;
        byte* buffer = stackalloc byte[4];
        while (*fmt != 0)
        {
            byte* start = fmt;
            while (*fmt != 0 && *fmt != '%') fmt++;
            if (fmt > start) { chars += mp_print_strn(data, print, start, fmt - start, 0, 0, 0); continue; }
            // a flag character's index is its PF_FLAG bit
            for (flags = 0; (flag = "-+ \uffff#,0".IndexOf((char)*++fmt)) >= 0;) flags |= 1 << flag;
            byte fill = (flags & PF_FLAG_PAD_AFTER_SIGN) != 0 ? (byte)'0' : (byte)' ';
            width = mp_printf_number(data, &fmt, args);
            if (*fmt == '.') { fmt++; prec = mp_printf_number(data, &fmt, args); } else prec = -1;
            while (*fmt == 'l' || *fmt == 'z') fmt++;
            if (*fmt == 0) break;
            byte kind = *fmt++;
            long len = 0, value = kind == '%' ? 0 : va_arg(data, args);
            byte* str = kind == 's' ? (byte*)value : kind == 'q' ? qstr_data(data, value, &len) : buffer;
            if (kind == 's') while (str[len] != 0 && (prec < 0 || len < prec)) len++;
            else if (kind == 'c') len = unichar_to_utf8(data, (int)value, buffer);
            else if (kind == '%') { *buffer = kind; len = 1; }
            chars += kind == 's' || kind == 'q' || len > 0 ? mp_print_strn(data, print, str, len, flags, fill, width) : mp_print_int(data, print, value, kind == 'd' || kind == 'i',
                kind == 'd' || kind == 'i' || kind == 'u' ? 10 : 16, kind == 'X' ? 'A' : 'a', kind == 'p' ? flags | PF_FLAG_SHOW_PREFIX : flags, fill, width, prec);
        }
        return chars;
    }
    public static int printf(GlobalData* data, byte* fmt, params object[] arguments) => va_call(data, arguments, ap => vprintf(data, fmt, ap));
    public static int vprintf(GlobalData* data, byte* fmt, __va_list_tag* ap) => mp_vprintf(data, mp_plat_print(data), fmt, ap);
    public static int putchar(GlobalData* data, int c) { mp_hal_stdout_tx_strn(data, (byte*)&c, 1); return c; }
    public static int puts(GlobalData* data, byte* s) { mp_hal_stdout_tx_str(data, s); mp_hal_stdout_tx_str(data, cstr("\n"u8)); return 1; }
    public static int vsnprintf(GlobalData* data, byte* str, long size, byte* fmt, __va_list_tag* ap)
    {
        var vstr = new vstr_t { alloc = Math.Max(size - 1, 0), buf = str, fixed_buf = 1 };
        var print = vstr_printer(&vstr);
        int len = mp_vprintf(data, &print, fmt, ap);
        if (size > 0) str[vstr.len] = 0;
        return len;
    }
    public static int snprintf(GlobalData* data, byte* str, long size, byte* fmt, params object[] arguments) => va_call(data, arguments, ap => vsnprintf(data, str, size, fmt, ap));
    /// 4 (Ctrl-D) at the end of input.
    public static int mp_hal_stdin_rx_chr(GlobalData* data) { byte b; return e.read(0, &b, 1) == 0 ? 4 : b; }
    public static void mp_hal_stdout_tx_strn(GlobalData* data, byte* str, long len) => e.write(1, str, len);
    public static void mp_hal_stdout_tx_strn_cooked(GlobalData* data, byte* str, long len)
    {
        long start = 0;
        for (long i = 0; i < len; i++) if (str[i] == '\n') { mp_hal_stdout_tx_strn(data, str + start, i - start); mp_hal_stdout_tx_strn(data, &data->stdout_helpers._str, 1); start = i; }
        mp_hal_stdout_tx_strn(data, str + start, len - start);
    }
    public static void mp_hal_stdout_tx_str(GlobalData* data, byte* str) => mp_hal_stdout_tx_strn(data, str, e.strlen(str));
}
