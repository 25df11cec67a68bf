public unsafe partial class ObjectsTests
{
    [Fact]
    public void Dicts()
    {
        using var i = Create(false); var t = i.mp_obj_new_dict(0);
        // Keys 0, 7, …, 343 map to 0–49, so the dict must grow well past its starting size of 0.
        for (int k = 0; k < 50; k++) i.mp_obj_dict_store(t, Int(k * 7), Int(k));
        // Key 70 was stored when k was 10.
        True(i.mp_obj_dict_get(t, Int(70)) == Int(10));
        // 3 is not a multiple of 7, so the lookup raises KeyError, which prints with its key.
        Equal("KeyError: 3", Show(i, Catch(i, () => i.mp_obj_dict_get(t, Int(3)))));
    }
    [Fact]
    public void Exceptions()
    {
        using var i = Create(false); var e = &i.Data->objexcept; var x = i.mp_obj_new_exception_arg1(&e->mp_type_KeyError, Int(1));
        i.mp_obj_exception_add_traceback(x, MP_QSTR_file, 3, MP_QSTR_name);
        // KeyError matches LookupError, so 1 is prefixed. Kind -1 prints the exception as
        // uncaught, with the added traceback line.
        Equal("1Traceback (most recent call last):\n  File \"file\", line 3, in name\nKeyError: 1\n", i.mp_obj_exception_match(x, (byte*)&e->mp_type_LookupError) + Show(i, x, -1));
    }
    [Fact]
    public void Sequences()
    {
        using var i = Create(false); var l = i.mp_obj_new_list(0, null);
        foreach (var v in new[] { 5, -2 }) i.mp_obj_list_append(l, Int(v));
        // The list is the single positional argument, and no key or reverse keywords are passed.
        i.mp_obj_list_sort(1, &l, null);
        Equal("[-2, 5]", Show(i, l, 1));
        // Makes a namedtuple type with one field named key, then renames the type to args so its
        // repr reads args(...).
        var f = stackalloc byte*[] { MP_OBJ_NEW_QSTR(MP_QSTR_key), Int(7) }; var t = i.mp_obj_new_namedtuple_base(1, f); t->@base.name = (ushort)MP_QSTR_args;
        // Builds the tuple from the single value 7. f[0] is cleared first so that reading the
        // attribute demonstrably writes the field value into it.
        var o = i.namedtuple_make_new(&t->@base, 1, f + 1, null); f[0] = null; i.namedtuple_attr(o, MP_QSTR_key, f);
        // Index 5 is outside a 1-element tuple, and adding a namedtuple to an int is unsupported.
        Equal(("args(key=7)7", "IndexError", "TypeError"), (Show(i, o) + Show(i, f[0]), Raises(i, () => i.mp_obj_subscr(o, Int(5), MP_OBJ_SENTINEL)), Raises(i, () => i.mp_binary_op(MP_BINARY_OP_ADD, Int(1), o))));
    }
}
