public unsafe partial class ObjectsTests
{
    /// <summary>
    /// The length passed is in UTF-8 bytes rather than characters, so "héllo" passes 6.
    /// </summary>
    static byte* S(Instance i, string s) => i.mp_obj_new_str(Str(s), System.Text.Encoding.UTF8.GetByteCount(s));
    [Fact]
    public void Ints()
    {
        using var i = Create(false); byte* buf = stackalloc byte[8]; long size = 8, len; var s = Str("7fz");
        // 2**10 is 1024, and digits 7f in base 16 with the negative flag give -127. Treating -1 as
        // unsigned, times 2 overflows 64 bits: the low word is -2 and the overflow flag is 1.
        True(i.mp_obj_int_binary_op(MP_BINARY_OP_POWER, Int(2), Int(10)) == Int(1024) && i.mp_obj_new_int_from_str_len(&s, 3, 1, 16) == Int(-127) && libc.llvm_umul_with_overflow_i64(-1, 2) is { Integer0: -2, Integer1: 1 });
        // -1234567 grouped with ',' is 10 characters, more than the 8-byte buf. The text is read
        // through the returned pointer and len.
        Equal("-1,234,567", Text(i.mp_obj_int_formatted(&buf, &size, &len, Int(-1234567), 10, null, (byte)'a', (byte)','), len));
        // 2^40 × 2^40 = 2^80, which here raises OverflowError instead of producing a larger int.
        Equal("OverflowError", Raises(i, () => i.mp_obj_int_binary_op(MP_BINARY_OP_MULTIPLY, Int(1L << 40), Int(1L << 40))));
    }
    [Fact]
    public void Strings()
    {
        using var i = Create(false); long n; var p = i.mp_obj_str_get_data(S(i, "héllo"), &n);
        // A fresh str equals the interned qstr with the same text. Character index 2 of "héllo" is
        // 3 bytes from the start because é takes 2 bytes.
        True(i.mp_obj_str_equal(S(i, "print"), MP_OBJ_NEW_QSTR(MP_QSTR_print)) == 1 && i.str_index_to_ptr(&i.Data->objstr.mp_type_str, p, n, Int(2), 0) - p == 3);
        // %05d pads 42 to 00042, and %% emits one literal percent sign.
        Equal("00042%", Show(i, i.mp_obj_str_binary_op(MP_BINARY_OP_MODULO, S(i, "%05d%%"), Int(42)), PRINT_STR));
        // The format has two placeholders but receives only one argument, so this raises
        // TypeError.
        Equal("TypeError", Raises(i, () => i.mp_obj_str_binary_op(MP_BINARY_OP_MODULO, S(i, "%d %d"), Int(1))));
    }
    [Fact]
    public void Methods()
    {
        using var i = Create(); var f = stackalloc byte*[] { S(i, "{0:q}"), Int(1) };
        // Traced: 255 as 04x gives 00ff, and x='y' right-aligned in width 3 gives two spaces then
        // y. [3, 1] becomes [2, 3, 1] after insert, [2, 3] after remove and [3, 2] after reverse.
        // 258 is 0x0102, whose little-endian bytes are 02 01. b'\x01\x02' read big-endian is 258.
        Equal("dict_keys(['a'])  y|00ff[('a', 1)]a,b[3, 2]b'\\x02\\x01'258True", Run(i, "d = {'a': 1}\nl = [3, 1]\nl.insert(0, 2); l.remove(1); l.reverse()\n" +
            "r = '{0}{x:>3}|{1:04x}'.format(d.keys(), 255, x='y') + str(list(d.items())) + 'a,b,c'.rsplit(',', 1)[0] + str(l.copy()) + " +
            "str((258).to_bytes(2, 'little')) + str(int.from_bytes(b'\\x01\\x02', 'big')) + str('AB'.isupper())\n"));
        // q is not a format type for an int, so this raises ValueError.
        Equal("ValueError", Raises(i, () => i.mp_obj_str_format(2, f, null)));
    }
    [Fact]
    public void BinaryAndErrno()
    {
        using var i = Create(false); byte* b = stackalloc byte[8], p = b; long* a = stackalloc long[1];
        // Big-endian signed 16-bit -2 is stored as ff fe. Storing advances p, so p is reset before
        // reading.
        i.mp_binary_set_val((byte)'>', (byte)'h', Int(-2), &p); p = b;
        // The same bytes read little-endian unsigned give 0xfeff, and p advances by 2. Native q is
        // 8 bytes.
        True(b[0] == 0xff && b[1] == 0xfe && i.mp_binary_get_val((byte)'<', (byte)'H', &p) == Int(0xfeff) && p == b + 2 && i.mp_binary_get_size((byte)'@', (byte)'q', a) == 8);
        // z is not a known type code, so this raises ValueError.
        Equal("ValueError", Raises(i, () => i.mp_binary_get_size((byte)'@', (byte)'z', a)));
        // Errno 2 maps to the name ENOENT, read as its 6 bytes.
        Equal("ENOENT", Text(i.mp_common_errno_to_str(Int(2), null, 0), 6));
    }
}
