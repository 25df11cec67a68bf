/// <summary>
/// Checks string services. It covers qstr interning against the static and extra name tables, and
/// vstr growth, insertion, cutting and fixed buffers. It also covers printf-style formatting,
/// character classification compared with .NET ASCII predicates, and round-tripping every
/// translated message through compression.
/// </summary>
public unsafe class TextTests
{
    [Fact] public void Qstr()
    {
        using var i = Create(false); string[] x = [.. Globals.qstr_static_names, .. Globals.qstr_extra_names];
        // Ids 0 and 1 are skipped, as are null entries. Each remaining name must be found at its
        // own index and read back unchanged.
        for (int k = 2; k < x.Length; k++) if (x[k] is string n) Equal((k, n), (i.qstr_find_strn(Str(n), n.Length), Text(i.qstr_str(k), i.qstr_len(k))));
        long q = i.qstr_from_str(Str("spam")), L, P, N, B, A;
        // The first 4 bytes of "spam!" intern to the same id as "spam", and a never-interned
        // string finds 0.
        Equal((q, "spam", 202L, 0L), (i.qstr_from_strn(Str("spam!"), 4), Text(i.qstr_data(q, &L), L), i.qstr_hash(q), i.qstr_find_strn(Str("nope"), 4)));
        i.qstr_pool_info(&P, &N, &B, &A); Equal((1L, x.Length - 274L), (P, N));
    }
    [Fact] public void Vstr()
    {
        using var i = Create(false); vstr_t v; i.vstr_init(&v, 2);
        i.vstr_add_str(&v, Str("abc")); i.vstr_add_char(&v, 0xe9); i.vstr_add_char(&v, 0x20ac); i.vstr_ins_char(&v, 4, 'x'); i.vstr_ins_byte(&v, 0, 60);
        // "<abcéx€" loses its first byte to become "abcéx€". Cutting one byte at 1 gives "acéx€",
        // and dropping the 3-byte € gives "acéx" plus a terminator.
        var t = Text(v.buf, v.len); i.vstr_cut_head_bytes(&v, 1); i.vstr_cut_out_bytes(&v, 1, 1); i.vstr_cut_tail_bytes(&v, 3);
        Equal(("<abcéx€", "acéx\0"), (t, Text(i.vstr_null_terminated_str(&v), 6)));
        // A fixed 4-byte buffer never grows, so "hello" is truncated to "hell" and alloc stays 4.
        i.vstr_init_fixed_buf(&v, 4, Str("...")); i.vstr_add_str(&v, Str("hello")); Equal(("hell", 4L), (Text(v.buf, v.len), v.alloc));
    }
    [Fact] public void Printf()
    {
        using var i = Create(false); vstr_t v; mp_print_t p; i.vstr_init_print(&v, 1, &p);
        // This one call covers left-justify, width, zero padding after the sign (-0042), lowercase
        // and alternate uppercase hex, a qstr, a Unicode char, and precision cutting xyz to xy. It
        // also covers unsigned and pointer output.
        i.mp_printf(&p, Str("[%-6s|%5d|%05d|%x|%#X|%q|%c|%%|%.2s|%u|%p]"), [(nint)Str("ab"), -42, -42, 255, 255L, Globals.MP_QSTR_print, 0xe9, (nint)Str("xyz"), 7u, (nint)0xab]);
        // Fill 42 is '*', and width 12 pads the 10-character "-1,234,567" with two stars on the
        // left.
        i.mp_print_mp_int(&p, Globals.MP_OBJ_NEW_SMALL_INT(-1234567), 10, 'a', Globals.PF_FLAG_SHOW_COMMA, 42, 12, 0);
        Equal("[ab    |  -42|-0042|ff|0XFF|print|é|%|xy|7|0xab]**-1,234,567", Text(v.buf, v.len));
        // snprintf returns the full length 9 of "hello 123" but writes only "hello" and a
        // terminator into the 6 bytes.
        var b = Str("xxxxx"); Equal((9, "hello\0"), (i.snprintf(b, 6, Str("%s %d"), [(nint)Str("hello"), 123]), Text(b, 6)));
    }
    [Fact] public void CharacterClasses()
    {
        // Every byte value is checked, so values above 127 such as é must classify as nothing.
        // Identifiers add underscore (95), and case mapping shifts ASCII letters by 32.
        using var i = new Instance(); for (int c = 0; c < 256; c++) { var h = (char)c; bool u = char.IsAsciiLetterUpper(h), l = char.IsAsciiLetterLower(h), d = char.IsAsciiDigit(h);
            Equal((" \t\n\v\f\r".Contains(h), d, u || l, u || l || d || c == 95, char.IsAsciiHexDigit(h), u, l, u ? c + 32 : c, l ? c - 32 : c, 11L), (i.unichar_isspace(c) > 0,
                i.unichar_isdigit(c) > 0, i.unichar_isalpha(c) > 0, i.unichar_isident(c) > 0, i.unichar_isxdigit(c) > 0, i.unichar_isupper(c) > 0, i.unichar_islower(c) > 0, i.unichar_tolower(c), i.unichar_toupper(c), i.unichar_xdigit_value('B'))); }
    }
    [Fact] public void Messages()
    {
        // Decompressing into a copy one byte longer than the message must give the message plus a
        // terminator, so length counts the message bytes only.
        using var i = new Instance(); foreach (var m in Globals.translate_messages) { var c = i.translate(Str(m)); Equal(m + "\0", Text(i.decompress(c, Str(m + "!")), c->length + 1)); }
        // Empty text has no translation, so the result is null.
        True(i.translate(Str("")) == null);
    }
}
