using CircuitPythonNative;
using Xunit;
using static TestInstance;

public unsafe class TextTests
{
    [Fact]
    public void J4_Qstrs()
    {
        using var i = Create(false); i.qstr_init();
        for (int k = 2; k < 275 + Globals.qstr_extra_names.Length; k++)
        {
            var name = k < 275 ? Globals.qstr_static_names[k] : Globals.qstr_extra_names[k - 275];
            if (name != null) Assert.Equal((k, name), (i.qstr_find_strn(Str(name), name.Length), Text(i.qstr_str(k), i.qstr_len(k))));
        }
        long q = i.qstr_from_str(Str("spam")), len, pools, count, bytes, all;
        Assert.Equal((q, "spam", i.qstr_compute_hash(Str("spam"), 4)), (i.qstr_from_strn(Str("spam!"), 4), Text(i.qstr_data(q, &len), len), i.qstr_hash(q)));
        Assert.Equal(0, i.qstr_find_strn(Str("no_name"), 7));
        i.qstr_pool_info(&pools, &count, &bytes, &all); Assert.Equal((1L, Globals.qstr_extra_names.Length + 1L), (pools, count));
    }
    [Fact]
    public void J5_Vstr()
    {
        using var i = Create(false);
        vstr_t v;
        i.vstr_init(&v, 2);
        i.vstr_add_str(&v, Str("abc")); i.vstr_add_char(&v, 0xe9); i.vstr_add_char(&v, 0x20ac);
        i.vstr_ins_char(&v, 4, 'x'); i.vstr_ins_byte(&v, 0, (byte)'<');
        Assert.Equal("<abcéx€", Text(v.buf, v.len));
        i.vstr_cut_head_bytes(&v, 1); i.vstr_cut_out_bytes(&v, 1, 1); i.vstr_cut_tail_bytes(&v, 3);
        Assert.Equal("acéx\0", Text(i.vstr_null_terminated_str(&v), 6));
        i.vstr_init_fixed_buf(&v, 4, Str("...")); i.vstr_add_str(&v, Str("hello"));
        Assert.Equal(("hell", 4L), (Text(v.buf, v.len), v.alloc));
    }
    [Fact]
    public void J6_Printf()
    {
        using var i = Create(false);
        vstr_t v; mp_print_t p;
        i.vstr_init_print(&v, 8, &p);
        i.mp_printf(&p, Str("[%-6s|%5d|%05d|%x|%#X|%q|%c|%%|%.*s|%u|%p]"), new object[]
            { (nint)Str("ab"), -42, -42, 255, 255L, Globals.MP_QSTR_print, 0xe9, 2, (nint)Str("xyz"), 7u, (nint)0xab });
        i.mp_print_mp_int(&p, Globals.MP_OBJ_NEW_SMALL_INT(-1234567), 10, 'a', Globals.PF_FLAG_SHOW_COMMA, (byte)'*', 12, 0);
        Assert.Equal("[ab    |  -42|-0042|ff|0XFF|print|é|%|xy|7|0xab]**-1,234,567", Text(v.buf, v.len));
        var b = Str(".....");
        Assert.Equal((11, "hello\0"), (i.snprintf(b, 6, Str("%s %d"), new object[] { (nint)Str("hello"), 12345 }), Text(b, 6)));
    }
    [Fact]
    public void J7_Chars()
    {
        using var i = new Instance();
        for (int c = 0; c < 256; c++)
        {
            var h = (char)c;
            bool a = c < 128, up = a && char.IsUpper(h), low = a && char.IsLower(h), dig = a && char.IsDigit(h);
            Assert.Equal((" \t\n\v\f\r".Contains(h), dig, up || low, up || low || dig || c == '_', System.Uri.IsHexDigit(h), up, low, up ? c + 32 : c, low ? c - 32 : c),
                (i.unichar_isspace(c) == 1, i.unichar_isdigit(c) == 1, i.unichar_isalpha(c) == 1, i.unichar_isident(c) == 1, i.unichar_isxdigit(c) == 1,
                 i.unichar_isupper(c) == 1, i.unichar_islower(c) == 1, i.unichar_tolower(c), i.unichar_toupper(c)));
        }
        Assert.Equal(11, i.unichar_xdigit_value('B'));
    }
    [Fact]
    public void J8_Messages()
    {
        using var i = new Instance();
        foreach (var m in Globals.translate_messages) { var c = i.translate(Str(m)); Assert.Equal(m + "\0", Text(i.decompress(c, Str(m + "!")), c->length + 1)); }
        Assert.True(i.translate(Str("not a message")) == null);
    }
}
