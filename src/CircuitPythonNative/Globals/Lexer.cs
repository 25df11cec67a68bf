/*
 * Turns Python source bytes into tokens, one per call to mp_lexer_to_next, which leaves the kind
 * and text in the lexer. A reader supplies bytes one at a time, and lexer_advance normalizes line
 * endings into a three-byte lookahead window, chr0 to chr2, while tracking line and column. A
 * growable stack of indent columns yields INDENT and DEDENT tokens, and a bracket depth suppresses
 * them and lets newlines be skipped. Keywords and operators are found by position in
 * space-separated tables. Lexers come from memory buffers or whole files and are released with
 * mp_lexer_free.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// Token kinds (unnamed ones in between): keywords and operators in table order from MP_TOKEN_KW_FALSE and MP_TOKEN_OP_TILDE;
    /// comparison, binary and augmented operators in MP_BINARY_OP_* order.
    public const int MP_TOKEN_END = 0, MP_TOKEN_INVALID = 1, MP_TOKEN_DEDENT_MISMATCH = 2, MP_TOKEN_LONELY_STRING_OPEN = 3, MP_TOKEN_NEWLINE = 4,
        MP_TOKEN_INDENT = 5, MP_TOKEN_DEDENT = 6, MP_TOKEN_NAME = 7, MP_TOKEN_INTEGER = 8, MP_TOKEN_FLOAT_OR_IMAG = 9, MP_TOKEN_STRING = 10,
        MP_TOKEN_BYTES = 11, MP_TOKEN_ELLIPSIS = 12, MP_TOKEN_KW_FALSE = 13, MP_TOKEN_KW_NONE = 14, MP_TOKEN_KW_TRUE = 15, MP_TOKEN_KW_AND = 16,
        MP_TOKEN_KW_AS = 17, MP_TOKEN_KW_ASSERT = 18, MP_TOKEN_KW_ELIF = 24, MP_TOKEN_KW_ELSE = 25, MP_TOKEN_KW_EXCEPT = 26,
        MP_TOKEN_KW_FINALLY = 27, MP_TOKEN_KW_FOR = 28, MP_TOKEN_KW_FROM = 29, MP_TOKEN_KW_IF = 31, MP_TOKEN_KW_IMPORT = 32, MP_TOKEN_KW_IN = 33,
        MP_TOKEN_KW_IS = 34, MP_TOKEN_KW_LAMBDA = 35, MP_TOKEN_KW_NOT = 37, MP_TOKEN_KW_OR = 38, MP_TOKEN_KW_WITH = 44, MP_TOKEN_KW_YIELD = 45,
        MP_TOKEN_OP_TILDE = 46, MP_TOKEN_OP_LESS = 47, MP_TOKEN_OP_NOT_EQUAL = 52, MP_TOKEN_OP_PIPE = 53, MP_TOKEN_OP_PLUS = 58,
        MP_TOKEN_OP_MINUS = 59, MP_TOKEN_OP_STAR = 60, MP_TOKEN_OP_PERCENT = 64, MP_TOKEN_OP_DBL_STAR = 65,
        MP_TOKEN_DEL_PIPE_EQUAL = 66, MP_TOKEN_DEL_DBL_STAR_EQUAL = 78, MP_TOKEN_DEL_PAREN_OPEN = 79, MP_TOKEN_DEL_PAREN_CLOSE = 80,
        MP_TOKEN_DEL_BRACKET_OPEN = 81, MP_TOKEN_DEL_BRACKET_CLOSE = 82, MP_TOKEN_DEL_BRACE_OPEN = 83, MP_TOKEN_DEL_BRACE_CLOSE = 84,
        MP_TOKEN_DEL_COMMA = 85, MP_TOKEN_DEL_COLON = 86, MP_TOKEN_DEL_PERIOD = 87, MP_TOKEN_DEL_SEMICOLON = 88, MP_TOKEN_DEL_EQUAL = 89;
    /// <summary>
    /// Order matters: entry k becomes MP_TOKEN_KW_FALSE + k, so False is 13 and elif, the twelfth
    /// entry, is 24.
    /// </summary>
    static ReadOnlySpan<byte> lexer_keywords => "False None True and as assert break class continue def del elif else except finally for from global if import in is lambda nonlocal not or pass raise return try while with yield"u8;
    /// <summary>
    /// Entry i becomes MP_TOKEN_OP_TILDE + i across operators, augmented assignments and
    /// delimiters, so the ( at index 33 is 79.
    /// </summary>
    static ReadOnlySpan<byte> lexer_operators => "~ < > == <= >= != | ^ & << >> + - * @ // / % ** |= ^= &= <<= >>= += -= *= @= //= /= %= **= ( ) [ ] { } , : . ; = ->"u8;
    /// <summary>
    /// Each escape letter pairs with the value at the same index. Index 0, a backslash before a
    /// newline, is a line continuation and adds nothing.
    /// </summary>
    static ReadOnlySpan<byte> lexer_escapes => "\n\\'\"abfnrtv"u8;
    static ReadOnlySpan<byte> lexer_escape_values => "\0\\'\"\a\b\f\n\r\t\v"u8;
    /// The index of text among the space-separated entries of table, or -1.
    static int lexer_table_find(ReadOnlySpan<byte> table, byte* text, long len)
    {
        int i = 0;
        // Matching is exact on length, so < does not match <=.
        foreach (var r in table.Split((byte)' ')) if (table[r].SequenceEqual(new ReadOnlySpan<byte>(text, (int)len))) return i; else i++;
        return -1;
    }
    static int reader_mem_readbyte(GlobalData* data, byte* reader) { var m = (mp_reader_mem_t*)reader; return m->cur < m->end ? *m->cur++ : -1; }
    /// <summary>
    /// The source buffer is freed only when free_len is positive; the reader object itself is
    /// always freed.
    /// </summary>
    static void reader_mem_close(GlobalData* data, byte* reader) { var m = (mp_reader_mem_t*)reader; if (m->free_len > 0) m_free(data, m->beg); m_free(data, reader); }
    public static void mp_reader_new_mem(GlobalData* data, mp_reader_t* reader, byte* buf, long len, long free_len) =>
        *reader = new() { data = new_object(data, new mp_reader_mem_t { beg = buf, cur = buf, end = buf + len, free_len = free_len }), readbyte = &reader_mem_readbyte, close = &reader_mem_close };
    /// Shifts in the next byte: \r\n and \r become \n, and a missing final \n is added.
    static void lexer_advance(GlobalData* data, mp_lexer_t* lex, int n)
    {
        while (n-- > 0)
        {
            int c = lex->reader.readbyte(data, lex->reader.data), last = lex->last_read;
            // A \n right after \r is dropped so that \r\n counts once; a lone \r becomes \n when
            // shifted in below.
            if (c == '\n' && last == '\r') c = lex->reader.readbyte(data, lex->reader.data);
            // At end of input one \n is supplied unless the last byte was already a line end.
            // Since last_read starts as \n, empty input gets none.
            if (c == -1 && last is not ('\n' or '\r' or -1)) c = '\n';
            lex->last_read = c;
            // The column follows the byte leaving chr0. A newline resets it to 1 and counts a
            // line. A tab moves to the next multiple of 8 plus 1: columns 1 to 8 go to 9, and 9
            // goes to 17. Anything else adds 1.
            lex->column = lex->chr0 == '\n' ? 1 : lex->chr0 == '\t' ? ((lex->column + 7) & ~7L) + 1 : lex->column + 1;
            if (lex->chr0 == '\n') lex->line++;
            (lex->chr0, lex->chr1, lex->chr2) = (lex->chr1, lex->chr2, c == '\r' ? '\n' : c);
        }
    }
    /// <summary>
    /// Digits give 0 to 9 and letters of either case give 10 to 35. Anything else, -1 included,
    /// gives 36, so digit_value(c) &lt; base tests for a digit in any base up to 36.
    /// </summary>
    static int digit_value(int c) => c is >= '0' and <= '9' ? c - '0' : (c | 0x20) is >= 'a' and <= 'z' ? (c | 0x20) - 'a' + 10 : 36;
    /// <summary>
    /// Bytes from 0x80 up count as name characters, so UTF-8 encoded identifiers pass through
    /// whole.
    /// </summary>
    static bool is_name_char(int c) => c == '_' || c >= 0x80 || digit_value(c) < 36;
    /// Whether a string, maybe with a prefix r, b, u, rb or br, starts here.
    static bool lexer_string_start(mp_lexer_t* lex)
    {
        int a = lex->chr0 | 0x20;
        // For two-letter prefixes, a letter r or b whose partner XORs with it to r ^ b must be the
        // other letter, so rb, br and any mix of case are accepted.
        return lex->chr0 is '\'' or '"' || a is 'r' or 'b' or 'u' && lex->chr1 is '\'' or '"' || (a ^ (lex->chr1 | 0x20)) == ('r' ^ 'b') && a is 'r' or 'b' && lex->chr2 is '\'' or '"';
    }
    public static void mp_lexer_to_next(GlobalData* data, mp_lexer_t* lex)
    {
        void advance(int n = 1) => lexer_advance(data, lex, n);
        // The token buffer starts at 32 bytes and doubles when full. It is not null-terminated;
        // tok_len gives its length.
        void add(long c) { if (lex->tok_len == lex->tok_alloc) lex->tok_buf = m_realloc(data, lex->tok_buf, lex->tok_alloc *= 2); lex->tok_buf[lex->tok_len++] = (byte)c; }
        void skip_space(bool newlines)
        {
            // A comment stops before its newline so that newline can still become a NEWLINE token;
            // a backslash before a newline joins the lines.
            for (int c; ;)
                if ((c = lex->chr0) == '#') while (lex->chr0 is not ('\n' or -1)) advance();
                else if (c == '\\' && lex->chr1 == '\n') advance(2);
                else if (c is ' ' or '\t' or '\f' || newlines && c == '\n') advance();
                else return;
        }
        long strings()
        {
            long kind = -1; byte* u = stackalloc byte[4];
            // Adjacent literals merge into one token; newlines between them are skipped only
            // inside brackets.
            for (; lexer_string_start(lex); skip_space(lex->nested_bracket_level > 0))
            {
                bool raw = false, bytes = false;
                for (; lex->chr0 is not ('\'' or '"'); advance()) { raw |= (lex->chr0 | 0x20) == 'r'; bytes |= (lex->chr0 | 0x20) == 'b'; }
                // Mixing bytes and str literals gives INVALID.
                if (kind == (bytes ? MP_TOKEN_STRING : MP_TOKEN_BYTES)) return MP_TOKEN_INVALID;
                kind = bytes ? MP_TOKEN_BYTES : MP_TOKEN_STRING;
                // Three equal quotes open a string that may span lines and ends only at three
                // quotes.
                int q = lex->chr0, n = lex->chr1 == q && lex->chr2 == q ? 3 : 1;
                for (advance(n); lex->chr0 != q || n == 3 && (lex->chr1 != q || lex->chr2 != q);)
                {
                    int c = lex->chr0;
                    if (c == -1 || c == '\n' && n == 1) return MP_TOKEN_LONELY_STRING_OPEN;
                    advance();
                    if (c != '\\') { add(c); continue; }
                    c = lex->chr0; advance();
                    int e = raw ? -1 : lexer_escapes.IndexOf((byte)c), b = c is >= '0' and <= '7' ? 8 : 16, d = b == 8 || c == 'x' ? 2 : bytes ? 0 : c == 'u' ? 4 : c == 'U' ? 8 : 0, v = b == 8 ? c - '0' : 0;
                    if (e > 0) add(lexer_escape_values[e]);
                    if (e >= 0) continue;
                    // Raw strings and unknown escapes keep the backslash and the character, so \q
                    // stays two bytes.
                    if (raw || d == 0) { add('\\'); add(c); continue; }
                    // Octal stops at the first non-octal byte, so \101 gives 65. Hex needs every
                    // digit, so \x4 followed by a non-hex byte gives INVALID.
                    for (; d > 0 && digit_value(lex->chr0) < b; d--, advance()) v = v * b + digit_value(lex->chr0);
                    if (d > 0 && b == 16) return MP_TOKEN_INVALID;
                    for (int i = 0, m = bytes ? 1 : unichar_to_utf8(data, v, u); i < m; i++) add(bytes ? v : u[i]);
                }
                advance(n);
            }
            return kind;
        }
        long kind, nest = lex->nested_bracket_level;
        ref long depth = ref lex->num_indent_level;
        lex->tok_len = 0;
        // A line starts right after NEWLINE, INDENT or DEDENT, and indentation only counts outside
        // brackets.
        bool line_start = lex->tok_kind is >= MP_TOKEN_NEWLINE and <= MP_TOKEN_DEDENT, at_indent = line_start && nest == 0;
        skip_space(line_start || nest > 0);
        lex->tok_line = lex->line; lex->tok_column = lex->column;
        int c = lex->chr0;
        // At end of input the indent is taken as 0, so open blocks close with DEDENT tokens before
        // END.
        long indent = c == -1 ? 0 : lex->column - 1, top = lex->indent_level[depth - 1];
        // Each call emits at most one INDENT or DEDENT without consuming input, and DEDENT keeps
        // the next call at a line start. With levels 0, 4, 8 and indent 2, the first call pops 8
        // and gives DEDENT; the second pops 4 and, since 0 < 2, gives DEDENT_MISMATCH.
        if (at_indent && indent > top)
        {
            if (depth == lex->alloc_indent_level) lex->indent_level = (long*)m_realloc(data, (byte*)lex->indent_level, 8 * (lex->alloc_indent_level *= 2));
            lex->indent_level[depth++] = indent; kind = MP_TOKEN_INDENT;
        }
        else if (at_indent && indent < top) kind = lex->indent_level[--depth - 1] < indent ? MP_TOKEN_DEDENT_MISMATCH : MP_TOKEN_DEDENT;
        else if (c == -1) kind = MP_TOKEN_END;
        else if (c == '\n') { kind = MP_TOKEN_NEWLINE; advance(); }
        else if (lexer_string_start(lex)) kind = strings();
        else if (digit_value(c) < 10 || c == '.' && digit_value(lex->chr1) < 10)
        {
            // A number takes all following name characters and dots. With a 0x, 0o or 0b prefix it
            // stays INTEGER, so 0x1e is no float; otherwise a dot, e or j makes it FLOAT_OR_IMAG.
            bool plain = !(c == '0' && (lex->chr1 | 0x20) is 'x' or 'o' or 'b');
            for (kind = MP_TOKEN_INTEGER; is_name_char(lex->chr0) || lex->chr0 == '.'; advance()) { if (plain && (lex->chr0 | 0x20) is '.' or 'e' or 'j') kind = MP_TOKEN_FLOAT_OR_IMAG; add(lex->chr0); }
        }
        else if (is_name_char(c))
        {
            for (; is_name_char(lex->chr0); advance()) add(lex->chr0);
            int k = lexer_table_find(lexer_keywords, lex->tok_buf, lex->tok_len); kind = k < 0 ? MP_TOKEN_NAME : MP_TOKEN_KW_FALSE + k;
        }
        else if (c == '.' && lex->chr1 == '.' && lex->chr2 == '.') { kind = MP_TOKEN_ELLIPSIS; advance(3); }
        else
        {
            // Operators match longest first, trying three bytes, then two, then one, so <<= beats
            // << and <. A byte matching nothing gives INVALID and is skipped.
            byte* t = stackalloc byte[] { (byte)c, (byte)lex->chr1, (byte)lex->chr2 };
            int n = 3, i;
            while ((i = lexer_table_find(lexer_operators, t, n)) < 0 && n > 1) n--;
            kind = i < 0 ? MP_TOKEN_INVALID : MP_TOKEN_OP_TILDE + i;
            advance(n);
            // Opening delimiters have odd kinds (79, 81, 83) and raise the depth; closing ones
            // lower it only while it is above zero.
            if (kind is >= MP_TOKEN_DEL_PAREN_OPEN and <= MP_TOKEN_DEL_BRACE_CLOSE) lex->nested_bracket_level += (kind & 1) != 0 ? 1 : nest > 0 ? -1 : 0;
        }
        lex->tok_kind = kind;
    }
    public static mp_lexer_t* mp_lexer_new(GlobalData* data, long src_name, mp_reader_t* reader)
    {
        // The indent stack starts as eight zeroed levels with one in use, the outermost level 0.
        var lex = m_new_obj<mp_lexer_t>(data);
        *lex = new() { source_name = src_name, reader = *reader, last_read = '\n', alloc_indent_level = 8,
            indent_level = (long*)m_malloc0(data, 64, 0), num_indent_level = 1, tok_alloc = 32, tok_buf = m_malloc(data, 32, 0), tok_kind = MP_TOKEN_NEWLINE };
        // The three advances fill chr0 to chr2 but also move line and column, so both are reset to
        // 1. An initial tok_kind of NEWLINE makes the first token a line start, so leading blank
        // lines are skipped and indentation is checked.
        lexer_advance(data, lex, 3); lex->line = lex->column = 1; mp_lexer_to_next(data, lex); return lex;
    }
    public static mp_lexer_t* mp_lexer_new_from_str_len(GlobalData* data, long src_name, byte* str, long len, long free_len) { mp_reader_t r; mp_reader_new_mem(data, &r, str, len, free_len); return mp_lexer_new(data, src_name, &r); }
    /// <summary>
    /// The reader is closed through its own close function before the lexer's buffers and the lexer
    /// are freed.
    /// </summary>
    public static void mp_lexer_free(GlobalData* data, mp_lexer_t* lex) { lex->reader.close(data, lex->reader.data); m_free(data, (byte*)lex->indent_level); m_free(data, lex->tok_buf); m_free(data, (byte*)lex); }
    public static mp_lexer_t* mp_lexer_new_from_file(GlobalData* data, byte* filename)
    {
        var path = new string((sbyte*)filename);
        if (!File.Exists(path)) mp_raise_OSError(data, 2);
        // The whole file is read at once. Passing free_len lets the memory reader free the copy
        // when the lexer is freed, and the filename becomes the source name.
        var b = File.ReadAllBytes(path); var buf = m_malloc(data, b.Length + 1, 0); store_static_str(buf, b);
        return mp_lexer_new_from_str_len(data, qstr_from_str(data, filename), buf, b.Length, b.Length + 1);
    }
}
