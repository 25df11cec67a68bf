using System;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;

public unsafe class ObjectsBTests
{
    static Instance Create() { var i = TestInstance.Create(runtime: false); i.qstr_init(); return i; }
    static byte* Str(Instance i, string s) => i.mp_obj_new_str(TestInstance.Str(s), System.Text.Encoding.UTF8.GetByteCount(s));
    static string Text(Instance i, byte* o) { long n; var p = i.mp_obj_str_get_data(o, &n); return TestInstance.Text(p, n); }
    static byte* Int(long v) => MP_OBJ_NEW_SMALL_INT(v);
    static _mp_obj_type_t* Raised(Instance i, Action a)
    {
        nlr_buf_t nlr = default;
        try { i.nlr_push_tail(&nlr); a(); i.nlr_pop(); return null; }
        catch (LongjmpException) { return ((mp_obj_base_t*)nlr.ret_val)->type; }
    }

    [Fact]
    public void Ints()
    {
        using var i = Create();
        Assert.True(i.mp_obj_int_binary_op(MP_BINARY_OP_POWER, Int(2), Int(10)) == Int(1024));
        byte* buf = stackalloc byte[8];
        long size = 8, len;
        Assert.Equal("-1,234,567", TestInstance.Text(i.mp_obj_int_formatted(&buf, &size, &len, Int(-1234567), 10, null, (byte)'a', (byte)','), len));
        var digits = TestInstance.Str("7fz");
        Assert.True(i.mp_obj_new_int_from_str_len(&digits, 3, 1, 16) == Int(-127));
    }

    [Fact]
    public void Strings()
    {
        using var i = Create();
        var s = Str(i, "héllo");
        Assert.Equal(1, i.mp_obj_str_equal(Str(i, "print"), MP_OBJ_NEW_QSTR(MP_QSTR_print)));
        long n;
        var p = i.mp_obj_str_get_data(s, &n);
        Assert.Equal(3, i.str_index_to_ptr(&i.Data->objstr.mp_type_str, p, n, Int(2), 0) - p);
        byte** a = stackalloc byte*[] { Str(i, "{:>5}|{:x}|{}"), Int(42), Int(255), s };
        Assert.Equal("   42|ff|héllo", Text(i, i.mp_obj_str_format(4, a, null)));
        Assert.Equal("00042%", Text(i, i.mp_obj_str_binary_op(MP_BINARY_OP_MODULO, Str(i, "%05d%%"), Int(42))));
    }

    [Fact]
    public void BinaryValues()
    {
        using var i = Create();
        byte* buf = stackalloc byte[8];
        var p = buf;
        i.mp_binary_set_val((byte)'>', (byte)'h', Int(-2), &p);
        p = buf;
        Assert.True(i.mp_binary_get_val((byte)'>', (byte)'H', &p) == Int(65534));
    }

    [Fact]
    public void Errors()
    {
        using var i = Create();
        var e = &i.Data->objexcept;
        Assert.True(Raised(i, () => i.mp_obj_int_binary_op(MP_BINARY_OP_MULTIPLY, Int(1L << 40), Int(1L << 40))) == &e->mp_type_OverflowError);
        Assert.True(Raised(i, () => i.mp_obj_str_binary_op(MP_BINARY_OP_MODULO, Str(i, "%d %d"), Int(1))) == &e->mp_type_TypeError);
    }
}
