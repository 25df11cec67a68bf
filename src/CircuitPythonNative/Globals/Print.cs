using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void vstr_printf(GlobalData* data, vstr_t* vstr, byte* fmt, params object[] arguments) => throw new NotImplementedException();

        public static void vstr_vprintf(GlobalData* data, vstr_t* vstr, byte* fmt, __va_list_tag* ap) => throw new NotImplementedException();

        public static int mp_print_str(GlobalData* data, mp_print_t* print, byte* str) => throw new NotImplementedException();

        public static int mp_print_strn(GlobalData* data, mp_print_t* print, byte* str, long len, int flags, byte fill, int width) => throw new NotImplementedException();

        public static int mp_print_mp_int(GlobalData* data, mp_print_t* print, byte* x, int @base, int base_char, int flags, byte fill, int width, int prec) => throw new NotImplementedException();

        public static int mp_printf(GlobalData* data, mp_print_t* print, byte* fmt, params object[] arguments) => throw new NotImplementedException();

        public static int mp_vprintf(GlobalData* data, mp_print_t* print, byte* fmt, __va_list_tag* args) => throw new NotImplementedException();

        public static int printf(GlobalData* data, byte* fmt, params object[] arguments) => throw new NotImplementedException();

        public static int vprintf(GlobalData* data, byte* fmt, __va_list_tag* ap) => throw new NotImplementedException();

        public static int putchar(GlobalData* data, int c) => throw new NotImplementedException();

        public static int puts(GlobalData* data, byte* s) => throw new NotImplementedException();

        public static int vsnprintf(GlobalData* data, byte* str, long size, byte* fmt, __va_list_tag* ap) => throw new NotImplementedException();

        public static int snprintf(GlobalData* data, byte* str, long size, byte* fmt, params object[] arguments) => throw new NotImplementedException();

        public static int mp_hal_stdin_rx_chr(GlobalData* data) => throw new NotImplementedException();

        public static void mp_hal_stdout_tx_strn(GlobalData* data, byte* str, long len) => throw new NotImplementedException();

        public static void mp_hal_stdout_tx_strn_cooked(GlobalData* data, byte* str, long len) => throw new NotImplementedException();

        public static void mp_hal_stdout_tx_str(GlobalData* data, byte* str) => throw new NotImplementedException();
    }
}
