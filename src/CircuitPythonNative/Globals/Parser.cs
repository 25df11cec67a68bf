using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static byte mp_parse_node_is_const_false(GlobalData* data, long pn) => throw new NotImplementedException();

        public static byte mp_parse_node_is_const_true(GlobalData* data, long pn) => throw new NotImplementedException();

        public static byte mp_parse_node_get_int_maybe(GlobalData* data, long pn, byte** o) => throw new NotImplementedException();

        public static int mp_parse_node_extract_list(GlobalData* data, long* pn, long pn_kind, long** nodes) => throw new NotImplementedException();

        public static AnonymousTypes.Struct2_i64__mp_parse_chunk_tp mp_parse(GlobalData* data, mp_lexer_t* lex, int input_kind) => throw new NotImplementedException();

        public static void mp_parse_tree_clear(GlobalData* data, mp_parse_tree_t* tree) => throw new NotImplementedException();
    }
}
