using CircuitPythonNative;
using Xunit;
using static Xunit.Assert;
using static CircuitPythonNative.Globals;
public unsafe class FrontTests
{
    static Instance I() => TestInstance.Create();
    static byte* S(string s) => TestInstance.Str(s);
    static mp_lexer_t* Lex(Instance i, string s) => i.mp_lexer_new_from_str_len(MP_QSTR__lt_stdin_gt_, S(s), s.Length, 0);
    static long Parse(Instance i, string s, int k = MP_PARSE_FILE_INPUT) => i.mp_parse(Lex(i, s), k).Integer0;
    static int Kind(long p, int c = 0) => MP_PARSE_NODE_STRUCT_KIND(MP_PARSE_NODE_STRUCT((&MP_PARSE_NODE_STRUCT(p)->nodes)[c]));
    static bool Raises(Instance i, System.Action a, _mp_obj_type_t* t, long l = 0)
    {
        var nlr = new nlr_buf_t();
        try { i.nlr_push_tail(&nlr); a(); return false; }
        catch (LongjmpException) { long n; long* b; i.mp_obj_exception_get_traceback(nlr.ret_val, &n, &b); return ((mp_obj_base_t*)nlr.ret_val)->type == t && (l == 0 || b[1] == l); }
    }
    [Fact]
    public void Lexer()
    {
        using var i = I();
        var lex = Lex(i, "if x:\n  y **= 'a\\n' \"b\"\n");
        foreach (var k in new[] { MP_TOKEN_KW_IF, MP_TOKEN_NAME, MP_TOKEN_DEL_COLON, MP_TOKEN_NEWLINE, MP_TOKEN_INDENT, MP_TOKEN_NAME, 78, MP_TOKEN_STRING, MP_TOKEN_NEWLINE, MP_TOKEN_DEDENT })
        {
            Equal(k, lex->tok_kind);
            if (k == MP_TOKEN_STRING) Equal((3L, 10, 2L), (lex->tok_len, (int)lex->tok_buf[1], lex->tok_line));
            i.mp_lexer_to_next(lex);
        }
        var f = System.IO.Path.GetTempFileName(); System.IO.File.WriteAllText(f, "b'\\x41'\r"); lex = i.mp_lexer_new_from_file(S(f));
        Equal((MP_TOKEN_BYTES, 65), (lex->tok_kind, (int)*lex->tok_buf));
    }
    [Fact]
    public void Parser()
    {
        using var i = I();
        var r = i.mp_parse(Lex(i, "@d\ndef f(a, *b, c=1): return a\nx = y = [i for i in z]"), 1);
        Equal((RULE_decorated, RULE_assign), (Kind(r.Integer0), Kind(r.Integer0, 1))); byte* v;
        Equal((1, -5L), (i.mp_parse_node_get_int_maybe(MP_PARSE_NODE_STRUCT(Parse(i, "-5", MP_PARSE_EVAL_INPUT))->nodes, &v), MP_OBJ_SMALL_INT_VALUE(v)));
        Equal(RULE_while_stmt, Kind(Parse(i, "while x:\n  pass\n", MP_PARSE_SINGLE_INPUT)));
        var t = new mp_parse_tree_t { chunk = r.StructPointer1 }; i.mp_parse_tree_clear(&t);
    }
    [Fact]
    public void Numbers()
    {
        using var i = I(); var e = &i.Data->objexcept;
        Equal(-31, MP_OBJ_SMALL_INT_VALUE(i.mp_parse_num_integer(S(" -0x_1F "), 8, 0, null)));
        True(Raises(i, () => i.mp_parse_num_integer(S("1g"), 2, 16, null), &e->mp_type_ValueError));
        True(Raises(i, () => Parse(i, "x=1e9"), &e->mp_type_SyntaxError, 1));
    }
    [Fact]
    public void Errors()
    {
        using var i = I(); var e = &i.Data->objexcept;
        True(Raises(i, () => Parse(i, "if x:\n    y\n  z\n"), &e->mp_type_IndentationError, 3));
        True(Raises(i, () => Parse(i, "x = 1\ny = 'abc\n"), &e->mp_type_SyntaxError, 2));
    }
}
