using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_reader_new_mem(GlobalData* data, mp_reader_t* reader, byte* buf, long len, long free_len) => throw new NotImplementedException();

        public static void mp_lexer_to_next(GlobalData* data, mp_lexer_t* lex) => throw new NotImplementedException();

        public static mp_lexer_t* mp_lexer_new(GlobalData* data, long src_name, mp_reader_t* reader) => throw new NotImplementedException();

        public static mp_lexer_t* mp_lexer_new_from_str_len(GlobalData* data, long src_name, byte* str, long len, long free_len) => throw new NotImplementedException();

        public static void mp_lexer_free(GlobalData* data, mp_lexer_t* lex) => throw new NotImplementedException();

        public static mp_lexer_t* mp_lexer_new_from_file(GlobalData* data, byte* filename) => throw new NotImplementedException();
    }
}
