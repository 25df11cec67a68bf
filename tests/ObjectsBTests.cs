using System;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;
public unsafe class ObjectsBTests
{
    static Instance Create() { var i = TestInstance.Create(runtime: false); i.qstr_init(); return i; }
    static byte* Str(Instance i, string s) => i.mp_obj_new_str(TestInstance.Str(s), System.Text.Encoding.UTF8.GetByteCount(s));
    static byte* Int(long v) => MP_OBJ_NEW_SMALL_INT(v);
    static bool Raises(Instance i, Action a) { nlr_buf_t n = default; try { i.nlr_push_tail(&n); a(); i.nlr_pop(); return false; } catch (LongjmpException) { return true; } }
    [Fact]
    public void Ints()
    {
        using var i = Create();
        byte* buf = stackalloc byte[8]; long size = 8, len; var s = TestInstance.Str("7fz");
        Assert.True(i.mp_obj_int_binary_op(MP_BINARY_OP_POWER, Int(2), Int(10)) == Int(1024) && i.mp_obj_new_int_from_str_len(&s, 3, 1, 16) == Int(-127));
        Assert.Equal("-1,234,567", TestInstance.Text(i.mp_obj_int_formatted(&buf, &size, &len, Int(-1234567), 10, null, (byte)'a', (byte)','), len));
        Assert.True(Raises(i, () => i.mp_obj_int_binary_op(MP_BINARY_OP_MULTIPLY, Int(1L << 40), Int(1L << 40))));
    }
    [Fact]
    public void Strings()
    {
        using var i = Create();
        long n; var p = i.mp_obj_str_get_data(Str(i, "héllo"), &n);
        Assert.True(i.mp_obj_str_equal(Str(i, "print"), MP_OBJ_NEW_QSTR(MP_QSTR_print)) == 1 && i.str_index_to_ptr(&i.Data->objstr.mp_type_str, p, n, Int(2), 0) - p == 3);
        p = i.mp_obj_str_get_data(i.mp_obj_str_binary_op(MP_BINARY_OP_MODULO, Str(i, "%05d%%"), Int(42)), &n);
        Assert.Equal("00042%", TestInstance.Text(p, n));
        Assert.True(Raises(i, () => i.mp_obj_str_binary_op(MP_BINARY_OP_MODULO, Str(i, "%d %d"), Int(1))));
    }
}
