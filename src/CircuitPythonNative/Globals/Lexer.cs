using System;
using System.IO;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// Token kinds. Keywords and operators follow lexer_keywords and lexer_operators; comparisons, binary and augmented
    /// operators run in MP_BINARY_OP_* order (from MP_TOKEN_OP_LESS, MP_TOKEN_OP_PIPE, MP_TOKEN_DEL_PIPE_EQUAL).
    public const int MP_TOKEN_END = 0, MP_TOKEN_INVALID = 1, MP_TOKEN_DEDENT_MISMATCH = 2, MP_TOKEN_LONELY_STRING_OPEN = 3,
        MP_TOKEN_NEWLINE = 4, MP_TOKEN_INDENT = 5, MP_TOKEN_DEDENT = 6, MP_TOKEN_NAME = 7, MP_TOKEN_INTEGER = 8,
        MP_TOKEN_FLOAT_OR_IMAG = 9, MP_TOKEN_STRING = 10, MP_TOKEN_BYTES = 11, MP_TOKEN_ELLIPSIS = 12,
        MP_TOKEN_KW_FALSE = 13, MP_TOKEN_KW_NONE = 14, MP_TOKEN_KW_TRUE = 15, MP_TOKEN_KW_AND = 16, MP_TOKEN_KW_AS = 17,
        MP_TOKEN_KW_ASSERT = 18, MP_TOKEN_KW_BREAK = 19, MP_TOKEN_KW_CLASS = 20, MP_TOKEN_KW_CONTINUE = 21,
        MP_TOKEN_KW_DEF = 22, MP_TOKEN_KW_DEL = 23, MP_TOKEN_KW_ELIF = 24, MP_TOKEN_KW_ELSE = 25, MP_TOKEN_KW_EXCEPT = 26,
        MP_TOKEN_KW_FINALLY = 27, MP_TOKEN_KW_FOR = 28, MP_TOKEN_KW_FROM = 29, MP_TOKEN_KW_GLOBAL = 30, MP_TOKEN_KW_IF = 31,
        MP_TOKEN_KW_IMPORT = 32, MP_TOKEN_KW_IN = 33, MP_TOKEN_KW_IS = 34, MP_TOKEN_KW_LAMBDA = 35, MP_TOKEN_KW_NONLOCAL = 36,
        MP_TOKEN_KW_NOT = 37, MP_TOKEN_KW_OR = 38, MP_TOKEN_KW_PASS = 39, MP_TOKEN_KW_RAISE = 40, MP_TOKEN_KW_RETURN = 41,
        MP_TOKEN_KW_TRY = 42, MP_TOKEN_KW_WHILE = 43, MP_TOKEN_KW_WITH = 44, MP_TOKEN_KW_YIELD = 45, MP_TOKEN_OP_TILDE = 46,
        MP_TOKEN_OP_LESS = 47, MP_TOKEN_OP_MORE = 48, MP_TOKEN_OP_DBL_EQUAL = 49, MP_TOKEN_OP_LESS_EQUAL = 50,
        MP_TOKEN_OP_MORE_EQUAL = 51, MP_TOKEN_OP_NOT_EQUAL = 52, MP_TOKEN_OP_PIPE = 53, MP_TOKEN_OP_CARET = 54,
        MP_TOKEN_OP_AMPERSAND = 55, MP_TOKEN_OP_DBL_LESS = 56, MP_TOKEN_OP_DBL_MORE = 57, MP_TOKEN_OP_PLUS = 58,
        MP_TOKEN_OP_MINUS = 59, MP_TOKEN_OP_STAR = 60, MP_TOKEN_OP_AT = 61, MP_TOKEN_OP_DBL_SLASH = 62, MP_TOKEN_OP_SLASH = 63,
        MP_TOKEN_OP_PERCENT = 64, MP_TOKEN_OP_DBL_STAR = 65, MP_TOKEN_DEL_PIPE_EQUAL = 66, MP_TOKEN_DEL_CARET_EQUAL = 67,
        MP_TOKEN_DEL_AMPERSAND_EQUAL = 68, MP_TOKEN_DEL_DBL_LESS_EQUAL = 69, MP_TOKEN_DEL_DBL_MORE_EQUAL = 70,
        MP_TOKEN_DEL_PLUS_EQUAL = 71, MP_TOKEN_DEL_MINUS_EQUAL = 72, MP_TOKEN_DEL_STAR_EQUAL = 73, MP_TOKEN_DEL_AT_EQUAL = 74,
        MP_TOKEN_DEL_DBL_SLASH_EQUAL = 75, MP_TOKEN_DEL_SLASH_EQUAL = 76, MP_TOKEN_DEL_PERCENT_EQUAL = 77,
        MP_TOKEN_DEL_DBL_STAR_EQUAL = 78, MP_TOKEN_DEL_PAREN_OPEN = 79, MP_TOKEN_DEL_PAREN_CLOSE = 80,
        MP_TOKEN_DEL_BRACKET_OPEN = 81, MP_TOKEN_DEL_BRACKET_CLOSE = 82, MP_TOKEN_DEL_BRACE_OPEN = 83,
        MP_TOKEN_DEL_BRACE_CLOSE = 84, MP_TOKEN_DEL_COMMA = 85, MP_TOKEN_DEL_COLON = 86, MP_TOKEN_DEL_PERIOD = 87,
        MP_TOKEN_DEL_SEMICOLON = 88, MP_TOKEN_DEL_EQUAL = 89, MP_TOKEN_DEL_MINUS_MORE = 90;
    static ReadOnlySpan<byte> lexer_keywords => "False None True and as assert break class continue def del elif else except finally for from global if import in is lambda nonlocal not or pass raise return try while with yield"u8;
    static ReadOnlySpan<byte> lexer_operators => "~ < > == <= >= != | ^ & << >> + - * @ // / % ** |= ^= &= <<= >>= += -= *= @= //= /= %= **= ( ) [ ] { } , : . ; = ->"u8;
    static ReadOnlySpan<byte> lexer_escapes => "\n\\'\"abfnrtv"u8;
    static ReadOnlySpan<byte> lexer_escape_values => "\0\\'\"\a\b\f\n\r\t\v"u8;
    /// The index of text among the space-separated entries of table, or -1.
    static int lexer_table_find(ReadOnlySpan<byte> table, byte* text, long len)
    {
        for (int index = 0, end; table.Length > 0; index++, table = table.Slice(Math.Min(end + 1, table.Length)))
        {
            if ((end = table.IndexOf((byte)' ')) < 0) end = table.Length;
            if (table.Slice(0, end).SequenceEqual(new ReadOnlySpan<byte>(text, (int)len))) return index;
        }
        return -1;
    }
    static int reader_mem_readbyte(GlobalData* data, byte* reader) { var m = (mp_reader_mem_t*)reader; return m->cur < m->end ? *m->cur++ : -1; }
    static void reader_mem_close(GlobalData* data, byte* reader)
    {
        if (((mp_reader_mem_t*)reader)->free_len > 0) m_free(data, ((mp_reader_mem_t*)reader)->beg);
        m_free(data, reader);
    }
    public static void mp_reader_new_mem(GlobalData* data, mp_reader_t* reader, byte* buf, long len, long free_len)
    {
        var m = m_new_obj<mp_reader_mem_t>(data);
        *m = new mp_reader_mem_t { beg = buf, cur = buf, end = buf + len, free_len = free_len };
        *reader = new mp_reader_t { data = (byte*)m, readbyte = &reader_mem_readbyte, close = &reader_mem_close };
    }
    /// Shifts in the next source byte: \r\n and \r become \n, and a missing final \n is added.
    static void lexer_advance(GlobalData* data, mp_lexer_t* lex, int n = 1)
    {
        for (; n > 0; n--)
        {
            int c = lex->reader.readbyte(data, lex->reader.data), last = lex->last_read;
            if (c == '\n' && last == '\r') c = lex->reader.readbyte(data, lex->reader.data);
            if (c == -1 && last is not ('\n' or '\r' or -1)) c = '\n';
            lex->last_read = c;
            lex->column = lex->chr0 == '\n' ? 1 : lex->chr0 == '\t' ? ((lex->column + 7) & ~7L) + 1 : lex->column + 1;
            if (lex->chr0 == '\n') lex->line++;
            (lex->chr0, lex->chr1, lex->chr2) = (lex->chr1, lex->chr2, c == '\r' ? '\n' : c);
        }
    }
    /// The value of a digit in bases up to 36, or 36 for any other byte.
    static int digit_value(int c) => c is >= '0' and <= '9' ? c - '0' : (c | 0x20) is >= 'a' and <= 'z' ? (c | 0x20) - 'a' + 10 : 36;
    static bool is_name_char(int c) => c == '_' || c >= 0x80 || digit_value(c) < 36;
    /// The length of the prefix (r, b, u, rb, br) before a quote here, or -1 when no string starts here.
    static int lexer_string_start(mp_lexer_t* lex)
    {
        int c0 = lex->chr0 | 0x20, c1 = lex->chr1 | 0x20;
        return lex->chr0 is '\'' or '"' ? 0 : c0 is 'r' or 'b' or 'u' && lex->chr1 is '\'' or '"' ? 1
            : (c0 == 'r' && c1 == 'b' || c0 == 'b' && c1 == 'r') && lex->chr2 is '\'' or '"' ? 2 : -1;
    }
    public static void mp_lexer_to_next(GlobalData* data, mp_lexer_t* lex)
    {
        void advance(int n = 1) => lexer_advance(data, lex, n);
        void add(long c)
        {
            if (lex->tok_len == lex->tok_alloc) lex->tok_buf = m_realloc(data, lex->tok_buf, lex->tok_alloc *= 2);
            lex->tok_buf[lex->tok_len++] = (byte)c;
        }
        void skip_space(bool newlines)
        {
            for (int c; ;)
                if ((c = lex->chr0) == '#') while (lex->chr0 is not ('\n' or -1)) advance();
                else if (c == '\\' && lex->chr1 == '\n') advance(2);
                else if (c is ' ' or '\t' or '\f' || newlines && c == '\n') advance();
                else return;
        }
        // Adjacent string literals as one STRING or BYTES token, escapes decoded.
        long strings()
        {
            long kind = -1;
            for (int prefix; (prefix = lexer_string_start(lex)) >= 0; skip_space(lex->nested_bracket_level > 0))
            {
                bool raw = false, bytes = false;
                for (; prefix > 0; prefix--, advance()) { raw |= (lex->chr0 | 0x20) == 'r'; bytes |= (lex->chr0 | 0x20) == 'b'; }
                if (kind == (bytes ? MP_TOKEN_STRING : MP_TOKEN_BYTES)) return MP_TOKEN_INVALID;
                kind = bytes ? MP_TOKEN_BYTES : MP_TOKEN_STRING;
                int q = lex->chr0, n = lex->chr1 == q && lex->chr2 == q ? 3 : 1;
                for (advance(n); lex->chr0 != q || n == 3 && (lex->chr1 != q || lex->chr2 != q);)
                {
                    int c = lex->chr0;
                    if (c == -1 || c == '\n' && n == 1) return MP_TOKEN_LONELY_STRING_OPEN;
                    advance();
                    if (c != '\\') { add(c); continue; }
                    c = lex->chr0;
                    advance();
                    int escape = raw || c < 0 ? -1 : lexer_escapes.IndexOf((byte)c), digits = c == 'x' ? 2 : bytes ? 0 : c == 'u' ? 4 : c == 'U' ? 8 : 0, @base = 16;
                    long value = 0;
                    if (escape >= 0) { if (escape > 0) add(lexer_escape_values[escape]); continue; }
                    if (!raw && c is >= '0' and <= '7') { value = c - '0'; digits = 2; @base = 8; }
                    if (raw || digits == 0) { add('\\'); if (c != -1) add(c); continue; }
                    for (; digits > 0 && digit_value(lex->chr0) < @base; digits--, advance()) value = value * @base + digit_value(lex->chr0);
                    if (digits > 0 && @base == 16) return MP_TOKEN_INVALID;
                    int extra = bytes || value < 0x80 ? 0 : value < 0x800 ? 1 : value < 0x10000 ? 2 : 3;
                    add(extra == 0 ? value : (0xff00 >> (extra + 1)) | (value >> (6 * extra)));
                    while (extra-- > 0) add(0x80 | ((value >> (6 * extra)) & 0x3f));
                }
                advance(n);
            }
            return kind;
        }
        long previous = lex->tok_kind, kind;
        lex->tok_len = 0;
        if (lex->emit_dent < 0) { lex->tok_kind = MP_TOKEN_DEDENT; lex->emit_dent++; return; }
        bool line_start = previous is MP_TOKEN_NEWLINE or MP_TOKEN_INDENT or MP_TOKEN_DEDENT, at_indent = line_start && lex->nested_bracket_level == 0;
        skip_space(line_start || lex->nested_bracket_level > 0);
        lex->tok_line = lex->line;
        lex->tok_column = lex->column;
        int c = lex->chr0;
        long indent = c == -1 ? 0 : lex->column - 1, top = lex->indent_level[lex->num_indent_level - 1];
        if (at_indent && indent > top)
        {
            if (lex->num_indent_level == lex->alloc_indent_level) lex->indent_level = (long*)m_realloc(data, (byte*)lex->indent_level, 8 * (lex->alloc_indent_level *= 2));
            lex->indent_level[lex->num_indent_level++] = indent;
            kind = MP_TOKEN_INDENT;
        }
        else if (at_indent && indent < top)
        {
            for (; lex->num_indent_level > 1 && lex->indent_level[lex->num_indent_level - 1] > indent; lex->emit_dent--) lex->num_indent_level--;
            lex->emit_dent++;
            kind = lex->indent_level[lex->num_indent_level - 1] == indent ? MP_TOKEN_DEDENT : MP_TOKEN_DEDENT_MISMATCH;
        }
        else if (c == -1) kind = MP_TOKEN_END;
        else if (c == '\n') { kind = MP_TOKEN_NEWLINE; advance(); }
        else if (lexer_string_start(lex) >= 0) kind = strings();
        else if (is_name_char(c) && digit_value(c) >= 10)
        {
            for (; is_name_char(lex->chr0); advance()) add(lex->chr0);
            int keyword = lexer_table_find(lexer_keywords, lex->tok_buf, lex->tok_len);
            kind = keyword < 0 ? MP_TOKEN_NAME : MP_TOKEN_KW_FALSE + keyword;
        }
        else if (digit_value(c) < 10 || c == '.' && digit_value(lex->chr1) < 10)
        {
            bool prefixed = c == '0' && (lex->chr1 | 0x20) is 'x' or 'o' or 'b';
            for (kind = MP_TOKEN_INTEGER; is_name_char(lex->chr0) || lex->chr0 == '.'; advance())
            {
                int d = lex->chr0 | 0x20;
                if (!prefixed && d is '.' or 'e' or 'j') kind = MP_TOKEN_FLOAT_OR_IMAG;
                if (!prefixed && d == 'e' && lex->chr1 is '+' or '-') { add('e'); advance(); }
                add(lex->chr0);
            }
        }
        else if (c == '.' && lex->chr1 == '.' && lex->chr2 == '.') { kind = MP_TOKEN_ELLIPSIS; advance(3); }
        else
        {
            byte* text = stackalloc byte[] { (byte)c, (byte)lex->chr1, (byte)lex->chr2 };
            int length = 3, index = -1;
            while (length > 0 && (index = lexer_table_find(lexer_operators, text, length)) < 0) length--;
            kind = index < 0 ? MP_TOKEN_INVALID : MP_TOKEN_OP_TILDE + index;
            advance(Math.Max(length, 1));
            lex->nested_bracket_level += kind is MP_TOKEN_DEL_PAREN_OPEN or MP_TOKEN_DEL_BRACKET_OPEN or MP_TOKEN_DEL_BRACE_OPEN ? 1
                : kind is MP_TOKEN_DEL_PAREN_CLOSE or MP_TOKEN_DEL_BRACKET_CLOSE or MP_TOKEN_DEL_BRACE_CLOSE && lex->nested_bracket_level > 0 ? -1 : 0;
        }
        lex->tok_kind = kind;
    }
    public static mp_lexer_t* mp_lexer_new(GlobalData* data, long src_name, mp_reader_t* reader)
    {
        var lex = m_new_obj<mp_lexer_t>(data);
        *lex = new mp_lexer_t { source_name = src_name, reader = *reader, line = 1, column = 1, last_read = '\n', alloc_indent_level = 8,
            indent_level = (long*)m_malloc0(data, 64, 0), num_indent_level = 1, tok_alloc = 32, tok_buf = m_malloc(data, 32, 0), tok_kind = MP_TOKEN_NEWLINE };
        lexer_advance(data, lex, 3);
        lex->line = lex->column = 1;
        mp_lexer_to_next(data, lex);
        return lex;
    }
    public static mp_lexer_t* mp_lexer_new_from_str_len(GlobalData* data, long src_name, byte* str, long len, long free_len)
    {
        mp_reader_t reader;
        mp_reader_new_mem(data, &reader, str, len, free_len);
        return mp_lexer_new(data, src_name, &reader);
    }
    public static void mp_lexer_free(GlobalData* data, mp_lexer_t* lex)
    {
        lex->reader.close(data, lex->reader.data);
        m_free(data, (byte*)lex->indent_level);
        m_free(data, lex->tok_buf);
        m_free(data, (byte*)lex);
    }
    /// Reads a whole host file into a heap buffer that the lexer frees; a missing file raises OSError(ENOENT).
    public static mp_lexer_t* mp_lexer_new_from_file(GlobalData* data, byte* filename)
    {
        var path = new string((sbyte*)filename);
        if (!File.Exists(path)) mp_raise_OSError(data, 2);
        var bytes = File.ReadAllBytes(path);
        var buf = m_malloc(data, bytes.Length + 1, 0);
        bytes.CopyTo(new Span<byte>(buf, bytes.Length));
        return mp_lexer_new_from_str_len(data, qstr_from_str(data, filename), buf, bytes.Length, bytes.Length + 1);
    }
}
