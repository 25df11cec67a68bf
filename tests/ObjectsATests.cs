using System;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;
public unsafe class ObjectsATests
{
    static void Add(GlobalData* _, byte* s, byte* t, long n) { Buffer.MemoryCopy(t, s + 8 + *(long*)s, n, n); *(long*)s += n; }
    static string Show(GlobalData* d, byte* o, int k = 2)
    {
        var b = stackalloc byte[400]; *(long*)b = 0; var p = new mp_print_t { data = b, print_strn = &Add };
        if (k < 0) mp_obj_print_exception(d, &p, o); else mp_obj_print_helper(d, &p, o, k); return TestInstance.Text(b + 8, *(long*)b);
    }
    static string Err(GlobalData* d, Action a) { nlr_buf_t n = default; try { nlr_push_tail(d, &n); a(); nlr_pop(d); return null; } catch (LongjmpException) { return Show(d, n.ret_val); } }
    static byte* I(long v) => MP_OBJ_NEW_SMALL_INT(v);
    static GlobalData* New() { var i = TestInstance.Create(false); i.qstr_init(); return i.Data; }
    [Fact]
    public void Dicts()
    {
        var d = New(); mp_map_t m; mp_map_init(d, &m, 0);
        for (int i = 0; i < 50; i++) mp_map_lookup(d, &m, I(i * 7), 1)->value = I(i);
        var t = mp_obj_new_dict(d, 0); mp_obj_dict_store(d, t, mp_obj_new_str(d, cstr("end"u8), 3), I(2));
        Assert.True(mp_map_lookup(d, &m, I(70), 2)->value == I(10) && mp_map_lookup(d, &m, I(70), 0) == null && m.table[10].key == I(77) && mp_obj_dict_get(d, t, MP_OBJ_NEW_QSTR(MP_QSTR_end)) == I(2) && mp_errno_to_str(d, I(2)) == MP_OBJ_NEW_QSTR(MP_QSTR_ENOENT));
        Assert.Equal("{'end': 2}", Show(d, t, PRINT_REPR));
    }
    [Fact]
    public void Exceptions()
    {
        var d = New(); var e = &d->objexcept; var x = mp_obj_new_exception_arg1(d, &e->mp_type_KeyError, MP_OBJ_NEW_QSTR(MP_QSTR_key));
        Assert.True(mp_obj_exception_match(d, x, (byte*)&e->mp_type_LookupError) == 1 && mp_obj_exception_match(d, x, (byte*)&e->mp_type_IndexError) == 0);
        mp_obj_exception_add_traceback(d, x, MP_QSTR_file, 3, MP_QSTR_name);
        Assert.Equal("OSError: 2Traceback (most recent call last):\n  File \"file\", line 3, in name\nKeyError: 'key'\n", Err(d, () => mp_raise_OSError(d, 2)) + Show(d, x, -1));
    }
    [Fact]
    public void Sequences()
    {
        var d = New(); var l = mp_obj_new_list(d, 0, null);
        foreach (var v in new[] { 5, -2, 9, 5 }) mp_obj_list_append(d, l, I(v));
        mp_obj_list_sort(d, 1, &l, null);
        Assert.Equal("[-2, 5, 5, 9](-2, 5)", Show(d, l, PRINT_REPR) + Show(d, mp_obj_new_tuple(d, 2, ((mp_obj_list_t*)l)->items), PRINT_REPR));
        Assert.True(mp_obj_is_true(d, l) == 1 && mp_get_index(d, &d->objlist.mp_type_list, 5, I(-1), 0) == 4 && mp_obj_tuple_binary_op(d, MP_BINARY_OP_ADD, l, I(1)) == null);
    }
    [Fact]
    public void Errors()
    {
        var d = New();
        Assert.Equal("IndexError: list index out of range KeyError: 3", Err(d, () => mp_obj_subscr(d, mp_obj_new_list(d, 1, null), I(3), MP_OBJ_SENTINEL)) + " " + Err(d, () => mp_obj_dict_get(d, mp_obj_new_dict(d, 0), I(3))));
    }
}
