/// <summary>
/// Exercises the lexer, the parser and integer parsing. The test checks token sequences from a
/// string and from a file, the rule kinds of trees in each input mode, and freeing a tree. It also
/// checks signed and prefixed integer literals, and which malformed or unsupported sources raise
/// IndentationError or SyntaxError.
/// </summary>
public unsafe class FrontTests
{
    static long Parse(Instance i, string s, int k = MP_PARSE_FILE_INPUT) => i.mp_parse(Lex(i, s), k).Integer0;
    /// <summary>
    /// Returns the parse rule of child c of struct node p.
    /// </summary>
    static int Kind(long p, int c = 0) => MP_PARSE_NODE_STRUCT_KIND(MP_PARSE_NODE_STRUCT((&MP_PARSE_NODE_STRUCT(p)->nodes)[c]));
    [Fact]
    public void LexesAndParses()
    {
        using var i = Create();
        var lex = Lex(i, "if x:\n  y **= 'a\\n'\n");
        foreach (var k in new[] { MP_TOKEN_KW_IF, MP_TOKEN_NAME, MP_TOKEN_DEL_COLON, MP_TOKEN_NEWLINE, MP_TOKEN_INDENT, MP_TOKEN_NAME, 78, MP_TOKEN_STRING, MP_TOKEN_NEWLINE, MP_TOKEN_DEDENT })
        { Equal(k, lex->tok_kind); i.mp_lexer_to_next(lex); }
        // The file lexer decodes the hex escape, so the bytes token's buffer starts with 65.
        var f = System.IO.Path.GetTempFileName(); System.IO.File.WriteAllText(f, "b'\\x41'\r"); lex = i.mp_lexer_new_from_file(Str(f));
        Equal((MP_TOKEN_BYTES, 65), (lex->tok_kind, (int)*lex->tok_buf));
        var r = i.mp_parse(Lex(i, "def f(a, *b, c=1): return a\nx = y = [i for i in z]"), 1);
        Equal((RULE_funcdef, RULE_assign), (Kind(r.Integer0), Kind(r.Integer0, 1)));
        var t = new mp_parse_tree_t { chunk = r.StructPointer1 }; i.mp_parse_tree_clear(&t);
        // Base 0 lets the prefix choose the base. Surrounding spaces are skipped and an underscore
        // after 0x is allowed, so 0x1F = 31 with the sign gives -31.
        Equal(-31, MP_OBJ_SMALL_INT_VALUE(i.mp_parse_num_integer(Str(" -0x_1F "), 8, 0, null)));
        // With base 16 given, G is not a hex digit, so this raises ValueError.
        Equal("ValueError", Raises(i, () => i.mp_parse_num_integer(Str("0x1G"), 4, 16, null)));
        // In eval mode the root wraps the expression, whose first node is an identifier leaf. In
        // single mode the root child is the while statement.
        Equal((RULE_while_stmt, MP_PARSE_NODE_LEAF_KIND(MP_PARSE_NODE_STRUCT(Parse(i, "x", MP_PARSE_EVAL_INPUT))->nodes)), (Kind(Parse(i, "while x:\n  pass\n", MP_PARSE_SINGLE_INPUT)), MP_PARSE_NODE_ID));
        var e = Catch(i, () => Parse(i, "if x:\n    y\n  z\n")); long n; long* b; i.mp_obj_exception_get_traceback(e, &n, &b);
        Equal(("IndentationError", 3L), (Name(i, e), b[1]));
        // An unterminated string, a decorator and annotations on a parameter or return are all
        // rejected by this parser.
        foreach (var s in new[] { "y = 'abc\n", "@d\ndef f(): pass\n", "def f(a: int): pass\n", "def f() -> int: pass\n" }) Equal("SyntaxError", Raises(i, () => Parse(i, s)));
    }
}
