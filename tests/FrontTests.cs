using System.IO;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;

public unsafe class FrontTests
{
    static mp_lexer_t* Lex(Instance i, string text) => i.mp_lexer_new_from_str_len(MP_QSTR__lt_stdin_gt_, TestInstance.Str(text), System.Text.Encoding.UTF8.GetByteCount(text), 0);

    static long Parse(Instance i, string text, int kind) => i.mp_parse(Lex(i, text), kind).Integer0;

    /// <summary>The type of the exception that running the action raises, after checking its traceback names the file and line.</summary>
    static _mp_obj_type_t* Raised(Instance i, System.Action action, long line = 0)
    {
        nlr_buf_t nlr = default;
        try { i.nlr_push_tail(&nlr); action(); i.nlr_pop(); return null; }
        catch (LongjmpException)
        {
            long n; long* tb;
            i.mp_obj_exception_get_traceback(nlr.ret_val, &n, &tb);
            Assert.True(line == 0 || (n >= 3 && tb[0] == MP_QSTR__lt_stdin_gt_ && tb[1] == line));
            return ((mp_obj_base_t*)nlr.ret_val)->type;
        }
    }

    [Fact]
    public void LexerGivesTokensLinesAndStrings()
    {
        using var i = TestInstance.Create();
        var lex = Lex(i, "if x:\n  y **= 0x1F, 'a\\n' \"b\"\n");
        int[] kinds = { MP_TOKEN_KW_IF, MP_TOKEN_NAME, MP_TOKEN_DEL_COLON, MP_TOKEN_NEWLINE, MP_TOKEN_INDENT, MP_TOKEN_NAME,
            MP_TOKEN_DEL_DBL_STAR_EQUAL, MP_TOKEN_INTEGER, MP_TOKEN_DEL_COMMA, MP_TOKEN_STRING, MP_TOKEN_NEWLINE, MP_TOKEN_DEDENT, MP_TOKEN_END };
        foreach (var kind in kinds)
        {
            Assert.Equal(kind, lex->tok_kind);
            if (kind == MP_TOKEN_DEL_DBL_STAR_EQUAL) Assert.Equal((2L, 5L), (lex->tok_line, lex->tok_column));
            if (kind == MP_TOKEN_STRING) Assert.Equal("a\nb", TestInstance.Text(lex->tok_buf, lex->tok_len));
            i.mp_lexer_to_next(lex);
        }
        i.mp_lexer_free(lex);
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "b'\\x41'\r\n");
        lex = i.mp_lexer_new_from_file(TestInstance.Str(path));
        Assert.Equal((MP_TOKEN_BYTES, "A"), (lex->tok_kind, TestInstance.Text(lex->tok_buf, lex->tok_len)));
        i.mp_lexer_free(lex);
        File.Delete(path);
    }

    [Fact]
    public void ParserBuildsTree()
    {
        using var i = TestInstance.Create();
        var tree = i.mp_parse(Lex(i, "@d\ndef f(a, *b, c=-1, **d):\n    return a if b else c\nx = y = [i for i in (1, 2) if i]\n"), MP_PARSE_FILE_INPUT);
        var root = MP_PARSE_NODE_STRUCT(tree.Integer0);
        Assert.Equal((RULE_file_input, 2), (MP_PARSE_NODE_STRUCT_KIND(root), MP_PARSE_NODE_STRUCT_NUM_NODES(root)));
        long* nodes;
        long pn = MP_PARSE_NODE_STRUCT_NODES(root)[0];
        Assert.Equal(2, i.mp_parse_node_extract_list(&pn, RULE_decorated, &nodes));
        var def = MP_PARSE_NODE_STRUCT(nodes[1]);
        Assert.Equal((RULE_funcdef, 2), (MP_PARSE_NODE_STRUCT_KIND(def), def->source_line));
        var c = MP_PARSE_NODE_STRUCT(MP_PARSE_NODE_STRUCT_NODES(MP_PARSE_NODE_STRUCT((&def->nodes)[1]))[2]);
        byte* value;
        Assert.Equal(1, i.mp_parse_node_get_int_maybe((&c->nodes)[2], &value));
        Assert.Equal(-1, MP_OBJ_SMALL_INT_VALUE(value));
        Assert.True(MP_PARSE_NODE_IS_STRUCT_KIND(MP_PARSE_NODE_STRUCT_NODES(root)[1], RULE_assign));
        Assert.Equal(1, i.mp_parse_node_is_const_true(mp_parse_node_new_leaf(MP_PARSE_NODE_TOKEN, MP_TOKEN_KW_TRUE)));
        var clear = new mp_parse_tree_t { root = tree.Integer0, chunk = tree.StructPointer1 };
        i.mp_parse_tree_clear(&clear);
        Assert.True(clear.chunk == null);
    }

    [Fact]
    public void NumberLiterals()
    {
        using var i = TestInstance.Create();
        Assert.Equal(-31, MP_OBJ_SMALL_INT_VALUE(i.mp_parse_num_integer(TestInstance.Str(" -0x_1F "), 8, 0, null)));
        Assert.Equal(1000, MP_OBJ_SMALL_INT_VALUE(i.mp_parse_num_integer(TestInstance.Str("1_000"), 5, 10, null)));
        Assert.Equal(5, MP_OBJ_SMALL_INT_VALUE(i.mp_parse_num_integer(TestInstance.Str("0b101"), 5, 0, null)));
        Assert.True(Raised(i, () => i.mp_parse_num_integer(TestInstance.Str("99999999999999999999"), 20, 10, null)) == &i.Data->objexcept.mp_type_OverflowError);
        Assert.True(Raised(i, () => Parse(i, "x = 1.5\n", MP_PARSE_FILE_INPUT), 1) == &i.Data->objexcept.mp_type_SyntaxError);
    }

    [Fact]
    public void ErrorsAndInputKinds()
    {
        using var i = TestInstance.Create();
        var e = &i.Data->objexcept;
        Assert.True(Raised(i, () => Parse(i, "if x:\n    y\n  z\n", MP_PARSE_FILE_INPUT), 3) == &e->mp_type_IndentationError);
        Assert.True(Raised(i, () => Parse(i, "x = 1\ny = 'abc\n", MP_PARSE_FILE_INPUT), 2) == &e->mp_type_SyntaxError);
        Assert.True(Raised(i, () => i.mp_parse_num_integer(TestInstance.Str("1g"), 2, 16, null)) == &e->mp_type_ValueError);
        Assert.True(MP_PARSE_NODE_IS_STRUCT_KIND(Parse(i, "while x:\n  pass\n\n", MP_PARSE_SINGLE_INPUT), RULE_single_input));
        var eval = MP_PARSE_NODE_STRUCT(Parse(i, "1 + 2, a[1:]", MP_PARSE_EVAL_INPUT));
        Assert.True(MP_PARSE_NODE_IS_STRUCT_KIND(eval->nodes, RULE_tuple));
        Assert.True(MP_PARSE_NODE_IS_STRUCT_KIND(MP_PARSE_NODE_STRUCT_NODES(MP_PARSE_NODE_STRUCT(eval->nodes))[1], RULE_subscript));
        Assert.True(MP_PARSE_NODE_IS_STRUCT_KIND(Parse(i, "import a.b as c\nfrom . import (d, e)\n", MP_PARSE_FILE_INPUT), RULE_file_input));
    }
}
