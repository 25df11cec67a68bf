using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static long mp_parse_num_base(GlobalData* data, byte* str, long len, int* @base) => throw new NotImplementedException();

        public static byte* mp_parse_num_integer(GlobalData* data, byte* str_, long len, int @base, mp_lexer_t* lex) => throw new NotImplementedException();

        public static byte* mp_parse_num_decimal(GlobalData* data, byte* str, long len, byte allow_imag, byte force_complex, mp_lexer_t* lex) => throw new NotImplementedException();
    }
}
