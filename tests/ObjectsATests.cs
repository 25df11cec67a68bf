using System;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;
public unsafe class ObjectsATests
{
    static string Show(GlobalData* d, byte* o, int k = 2)
    {
        vstr_t v; mp_print_t p; vstr_init_print(d, &v, 16, &p);
        if (k < 0) mp_obj_print_exception(d, &p, o); else mp_obj_print_helper(d, &p, o, k); return TestInstance.Text(v.buf, v.len);
    }
    static string Err(GlobalData* d, Action a) { nlr_buf_t n = default; try { nlr_push_tail(d, &n); a(); return null; } catch (LongjmpException) { return Show(d, n.ret_val); } }
    static byte* I(long v) => MP_OBJ_NEW_SMALL_INT(v);
    static GlobalData* New() { var i = TestInstance.Create(false); i.qstr_init(); return i.Data; }
    [Fact]
    public void Dicts()
    {
        var d = New(); var t = mp_obj_new_dict(d, 0);
        for (int i = 0; i < 50; i++) mp_obj_dict_store(d, t, I(i * 7), I(i));
        Assert.True(mp_obj_dict_get(d, t, I(70)) == I(10));
        Assert.Equal("KeyError: 3", Err(d, () => mp_obj_dict_get(d, t, I(3))));
    }
    [Fact]
    public void Exceptions()
    {
        var d = New(); var e = &d->objexcept; var x = mp_obj_new_exception_arg1(d, &e->mp_type_KeyError, I(1));
        mp_obj_exception_add_traceback(d, x, MP_QSTR_file, 3, MP_QSTR_name);
        Assert.Equal("1Traceback (most recent call last):\n  File \"file\", line 3, in name\nKeyError: 1\n", mp_obj_exception_match(d, x, (byte*)&e->mp_type_LookupError) + Show(d, x, -1));
    }
    [Fact]
    public void Sequences()
    {
        var d = New(); var l = mp_obj_new_list(d, 0, null);
        foreach (var v in new[] { 5, -2 }) mp_obj_list_append(d, l, I(v));
        mp_obj_list_sort(d, 1, &l, null);
        Assert.Equal("[-2, 5]", Show(d, l, 1));
    }
}
