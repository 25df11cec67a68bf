using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static byte unichar_isspace(GlobalData* data, int c) => throw new NotImplementedException();

        public static byte unichar_isalpha(GlobalData* data, int c) => throw new NotImplementedException();

        public static byte unichar_isdigit(GlobalData* data, int c) => throw new NotImplementedException();

        public static byte unichar_isxdigit(GlobalData* data, int c) => throw new NotImplementedException();

        public static byte unichar_isident(GlobalData* data, int c) => throw new NotImplementedException();

        public static byte unichar_isupper(GlobalData* data, int c) => throw new NotImplementedException();

        public static byte unichar_islower(GlobalData* data, int c) => throw new NotImplementedException();

        public static int unichar_tolower(GlobalData* data, int c) => throw new NotImplementedException();

        public static int unichar_toupper(GlobalData* data, int c) => throw new NotImplementedException();

        public static long unichar_xdigit_value(GlobalData* data, int c) => throw new NotImplementedException();
    }
}
