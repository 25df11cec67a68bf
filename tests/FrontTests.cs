using CircuitPythonNative;
using Xunit;
using static Xunit.Assert;
using static CircuitPythonNative.Globals;
public unsafe class FrontTests
{
    static Instance I() => TestInstance.Create();
    static byte* S(string s) => TestInstance.Str(s);
    static string T(mp_lexer_t* l) => TestInstance.Text(l->tok_buf, l->tok_len);
    static mp_lexer_t* Lex(Instance i, string s) => i.mp_lexer_new_from_str_len(MP_QSTR__lt_stdin_gt_, S(s), s.Length, 0);
    static long Parse(Instance i, string s, int kind = MP_PARSE_FILE_INPUT) => i.mp_parse(Lex(i, s), kind).Integer0;
    static int Kind(long pn, int c = 0) => MP_PARSE_NODE_STRUCT_KIND(MP_PARSE_NODE_STRUCT((&MP_PARSE_NODE_STRUCT(pn)->nodes)[c]));
    static bool Raises(Instance i, System.Action a, _mp_obj_type_t* type, long line = 0)
    {
        nlr_buf_t nlr = default;
        try { i.nlr_push_tail(&nlr); a(); i.nlr_pop(); return false; }
        catch (LongjmpException)
        {
            long n; long* b;
            i.mp_obj_exception_get_traceback(nlr.ret_val, &n, &b);
            return ((mp_obj_base_t*)nlr.ret_val)->type == type && (line == 0 || b[0] == MP_QSTR__lt_stdin_gt_ && b[1] == line);
        }
    }
    [Fact]
    public void Lexer()
    {
        using var i = I();
        var lex = Lex(i, "if x:\n  y **= 'a\\n' \"b\"\n");
        foreach (var k in new[] { MP_TOKEN_KW_IF, MP_TOKEN_NAME, MP_TOKEN_DEL_COLON, MP_TOKEN_NEWLINE, MP_TOKEN_INDENT, MP_TOKEN_NAME,
            MP_TOKEN_DEL_DBL_STAR_EQUAL, MP_TOKEN_STRING, MP_TOKEN_NEWLINE, MP_TOKEN_DEDENT, MP_TOKEN_END })
        {
            Equal(k, lex->tok_kind);
            if (k == MP_TOKEN_STRING) Equal(("a\nb", 2L), (T(lex), lex->tok_line));
            i.mp_lexer_to_next(lex);
        }
        var f = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(f, "b'\\x41'\r\n");
        lex = i.mp_lexer_new_from_file(S(f));
        Equal((MP_TOKEN_BYTES, "A"), (lex->tok_kind, T(lex)));
    }
    [Fact]
    public void Parser()
    {
        using var i = I();
        var r = i.mp_parse(Lex(i, "@d\ndef f(a, *b, c=1): return a\nx = y = [i for i in z]\n"), MP_PARSE_FILE_INPUT);
        Equal((RULE_decorated, RULE_assign), (Kind(r.Integer0), Kind(r.Integer0, 1)));
        byte* v;
        Equal(1, i.mp_parse_node_get_int_maybe(MP_PARSE_NODE_STRUCT(Parse(i, "-5", MP_PARSE_EVAL_INPUT))->nodes, &v));
        Equal(-5, MP_OBJ_SMALL_INT_VALUE(v));
        var t = new mp_parse_tree_t { chunk = r.StructPointer1 };
        i.mp_parse_tree_clear(&t);
        True(t.chunk == null);
    }
    [Fact]
    public void Numbers()
    {
        using var i = I();
        Equal(-31, MP_OBJ_SMALL_INT_VALUE(i.mp_parse_num_integer(S(" -0x_1F "), 8, 0, null)));
    }
    [Fact]
    public void Errors()
    {
        using var i = I();
        var e = &i.Data->objexcept;
        True(Raises(i, () => Parse(i, "if x:\n    y\n  z\n"), &e->mp_type_IndentationError, 3));
        True(Raises(i, () => Parse(i, "x = 1\ny = 'abc\n"), &e->mp_type_SyntaxError, 2));
        True(Raises(i, () => Parse(i, "x = 1.5"), &e->mp_type_SyntaxError, 1));
        True(Raises(i, () => i.mp_parse_num_integer(S("1g"), 2, 16, null), &e->mp_type_ValueError));
        True(Raises(i, () => i.mp_parse_num_integer(S("99999999999999999999"), 20, 10, null), &e->mp_type_OverflowError));
        Equal(RULE_while_stmt, Kind(Parse(i, "while x:\n  pass\n\n", MP_PARSE_SINGLE_INPUT)));
        Equal(RULE_tuple, Kind(Parse(i, "1, a[1:]", MP_PARSE_EVAL_INPUT)));
    }
}
