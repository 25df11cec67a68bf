using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void init_builtins(GlobalData* data)
    {
        var b = &data->modbuiltins;
        var t = &b->mp_module_builtins_globals_table;
        *t++ = entry(MP_QSTR___name__, MP_OBJ_NEW_QSTR(MP_QSTR_builtins));
        var q = stackalloc long[] { MP_QSTR___build_class__, MP_QSTR_eval, MP_QSTR_exec, MP_QSTR_getattr, MP_QSTR_next, MP_QSTR_pow, MP_QSTR_sum, MP_QSTR_abs,
            MP_QSTR_all, MP_QSTR_any, MP_QSTR_chr, MP_QSTR_iter, MP_QSTR_len, MP_QSTR_ord, MP_QSTR_repr, MP_QSTR___repl_print__, MP_QSTR_hasattr,
            MP_QSTR_isinstance, MP_QSTR_globals, MP_QSTR_max, MP_QSTR_min, MP_QSTR_print, MP_QSTR_sorted };
        var f = stackalloc delegate*<GlobalData*, long, byte**, byte*>[] { &builtin___build_class__, &builtin_eval, &builtin_exec, &builtin_getattr, &builtin_next,
            &builtin_pow, &builtin_sum, &builtin_abs, &builtin_all, &builtin_any, &builtin_chr, &builtin_iter, &builtin_len, &builtin_ord, &builtin_repr,
            &builtin___repl_print__, &builtin_hasattr, &builtin_isinstance, &builtin_globals, &builtin_max, &builtin_min };
        var fk = stackalloc delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>[] { &builtin_print, &builtin_sorted };
        var n = "2x1313231222121111111111111111112222001x1x0x11";
        for (var i = 0; i < 23; i++) *t++ = entry(q[i], fun_var(data, (byte*)&b->mp_builtin___build_class___obj + 24 * i, n[2 * i] - '0', n[2 * i + 1] == 'x' ? 255 : n[2 * i + 1] - '0',
            i > 20 ? fk[i - 21] : f[i], (byte)(i > 20 ? 1 : 0)));
        var v = stackalloc void*[] { &data->objint.mp_type_int, &data->objbool.mp_type_bool, &data->objstr.mp_type_str, &data->objstr.mp_type_bytes,
            &data->objtuple.mp_type_tuple, &data->objlist.mp_type_list, &data->objdict.mp_type_dict, &data->objrange.mp_type_range, &data->objslice.mp_type_slice,
            &data->objtype.mp_type_type, &data->objtype.mp_type_object, &data->objproperty.mp_type_property, &data->objtype.mp_type_staticmethod,
            &data->objtype.mp_type_classmethod, &data->objtype.mp_type_super };
        for (var i = 0; i < 40; i++) { var y = i < 15 ? (_mp_obj_type_t*)v[i] : &data->objexcept.mp_type_BaseException + i - 15; *t++ = entry(y->name, y); }
        *t = entry(MP_QSTR_Ellipsis, &data->objsingleton.mp_const_ellipsis_obj);
        b->mp_module_builtins.type = &data->objmodule.mp_type_module;
        b->mp_module_builtins.globals = mp_init_fixed_dict(data, &b->mp_module_builtins_globals, &b->mp_module_builtins_globals_table, 65);
    }
    static byte* builtin_abs(GlobalData* data, long n, byte** a) => mp_unary_op(data, MP_UNARY_OP_ABS, a[0]);
    static byte* builtin_len(GlobalData* data, long n, byte** a) => mp_obj_len(data, a[0]);
    static byte* builtin_iter(GlobalData* data, long n, byte** a) => mp_getiter(data, a[0], null);
    static byte* builtin_globals(GlobalData* data, long n, byte** a) => (byte*)data->mp_state_ctx.dict_globals;
    static byte* builtin_all(GlobalData* data, long n, byte** a) => all_any(data, a[0], true);
    static byte* builtin_any(GlobalData* data, long n, byte** a) => all_any(data, a[0], false);
    static byte* all_any(GlobalData* data, byte* o, bool all)
    {
        var it = mp_getiter(data, o, null);
        for (byte* x; (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;) if ((mp_obj_is_true(data, x) != 0) != all) return mp_obj_new_bool(data, !all);
        return mp_obj_new_bool(data, all);
    }
    static byte* print_to_str(GlobalData* data, byte* o, int kind, int @base = 0)
    {
        vstr_t s;
        mp_print_t p;
        vstr_init_print(data, &s, 16, &p);
        if (@base != 0) mp_print_mp_int(data, &p, o, @base, 'a', PF_FLAG_SHOW_PREFIX, (byte)' ', 0, 0);
        else if (kind < 0) vstr_add_char(data, &s, (int)mp_obj_get_int(data, o));
        else mp_obj_print_helper(data, &p, o, kind);
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &s);
    }
    static byte* builtin_repr(GlobalData* data, long n, byte** a) => print_to_str(data, a[0], PRINT_REPR);
    static byte* builtin_chr(GlobalData* data, long n, byte** a) => (ulong)mp_obj_get_int(data, a[0]) < 0x110000 ? print_to_str(data, a[0], -1) : value_error(data, "chr() arg not in range(0x110000)"u8);
    static byte* builtin_ord(GlobalData* data, long n, byte** a)
    {
        long len;
        var s = mp_obj_str_get_data(data, a[0], &len);
        System.Text.Rune.DecodeFromUtf8(new ReadOnlySpan<byte>(s, (int)len), out var r, out var k);
        return len > 0 && k == len && (len == 1 || !mp_obj_is_type(a[0], &data->objstr.mp_type_bytes)) ? MP_OBJ_NEW_SMALL_INT(len == 1 ? s[0] : r.Value)
            : type_error(data, "ord() expected a character, but string of length %d found"u8, len);
    }
    static byte* builtin___repl_print__(GlobalData* data, long n, byte** a)
    {
        if (a[0] != mp_const_none(data)) { mp_obj_print_helper(data, mp_plat_print(data), a[0], PRINT_REPR); mp_print_str(data, mp_plat_print(data), cstr("\n"u8)); }
        return mp_const_none(data);
    }
    static byte* builtin_getattr(GlobalData* data, long n, byte** a)
    {
        var d = stackalloc byte*[2];
        var q = mp_obj_str_get_qstr(data, a[1]);
        mp_load_method_protected(data, a[0], q, d, 0);
        if (n == 0) return mp_obj_new_bool(data, d[0] != null);
        if (d[0] == null && n == 2) attribute_error(data, a[0], q);
        return d[0] == null ? a[2] : bind(data, d);
    }
    static byte* builtin_hasattr(GlobalData* data, long n, byte** a) => builtin_getattr(data, 0, a);
    static bool is_subclass(GlobalData* data, byte* t, byte* c)
    {
        if (!is_tuple(data, c)) return mp_obj_is_subclass_fast(data, t, c) != 0;
        for (long i = 0; i < ((mp_obj_tuple_t*)c)->len; i++) if (is_subclass(data, t, (&((mp_obj_tuple_t*)c)->items)[i])) return true;
        return false;
    }
    static byte* builtin_isinstance(GlobalData* data, long n, byte** a) => mp_obj_new_bool(data, is_subclass(data, (byte*)mp_obj_get_type(data, a[0]), a[1]));
    static byte* builtin___build_class__(GlobalData* data, long n, byte** a)
    {
        var l = (mp_obj_dict_t*)mp_obj_new_dict(data, 0);
        var old = mp_locals_get(data);
        mp_locals_set(data, l);
        byte* cell;
        try { cell = mp_call_function_0(data, a[0]); }
        finally { mp_locals_set(data, old); }
        var c = mp_obj_new_type(data, mp_obj_str_get_qstr(data, a[1]), mp_obj_new_tuple(data, n - 2, a + 2), (byte*)l);
        if (mp_obj_is_type(cell, &data->objcell.mp_type_cell)) mp_obj_cell_set(data, cell, c);
        return c;
    }
    static byte* builtin_exec(GlobalData* data, long n, byte** a)
    {
        long len, k = Math.Abs(n);
        var g = k > 1 && !is_none(data, a[1]) ? (mp_obj_dict_t*)a[1] : mp_globals_get(data);
        var l = k > 2 && !is_none(data, a[2]) ? (mp_obj_dict_t*)a[2] : k > 1 ? g : mp_locals_get(data);
        var s = mp_obj_str_get_data(data, a[0], &len);
        return mp_parse_compile_execute(data, mp_lexer_new_from_str_len(data, MP_QSTR__lt_string_gt_, s, len, 0), n < 0 ? MP_PARSE_EVAL_INPUT : MP_PARSE_FILE_INPUT, g, l);
    }
    static byte* builtin_eval(GlobalData* data, long n, byte** a) => builtin_exec(data, -n, a);
    static byte* max_min(GlobalData* data, long n, byte** a, int op)
    {
        byte* best = null;
        var it = mp_getiter(data, n == 1 ? a[0] : mp_obj_new_tuple(data, n, a), null);
        for (byte* x; (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;)
            if (best == null || mp_obj_is_true(data, mp_binary_op(data, op, x, best)) != 0) best = x;
        return best != null ? best : value_error(data, "arg is an empty sequence"u8);
    }
    static byte* builtin_max(GlobalData* data, long n, byte** a) => max_min(data, n, a, MP_BINARY_OP_MORE);
    static byte* builtin_min(GlobalData* data, long n, byte** a) => max_min(data, n, a, MP_BINARY_OP_LESS);
    static byte* builtin_next(GlobalData* data, long n, byte** a)
    {
        var x = mp_iternext(data, a[0]);
        if (x == MP_OBJ_STOP_ITERATION && n == 1) nlr_jump(data, mp_obj_new_exception(data, &data->objexcept.mp_type_StopIteration));
        return x == MP_OBJ_STOP_ITERATION ? a[1] : x;
    }
    static byte* builtin_pow(GlobalData* data, long n, byte** a) => mp_binary_op(data, MP_BINARY_OP_POWER, a[0], a[1]);
    static byte* builtin_print(GlobalData* data, long n, byte** a, mp_map_t* kw)
    {
        byte* sep = map_value(data, kw, MP_QSTR_sep), end = map_value(data, kw, MP_QSTR_end);
        var p = *mp_plat_print(data);
        for (long i = 0; i <= n; i++)
        {
            var o = i == n ? end : i > 0 ? sep : null;
            if (is_none(data, o)) mp_print_str(data, &p, cstr(i == n ? "\n"u8 : i > 0 ? " "u8 : ""u8));
            else mp_obj_print_helper(data, &p, o, PRINT_STR);
            if (i < n) mp_obj_print_helper(data, &p, a[i], PRINT_STR);
        }
        return mp_const_none(data);
    }
    static byte* builtin_sorted(GlobalData* data, long n, byte** a, mp_map_t* kw) { var l = mp_call_function_1(data, (byte*)&data->objlist.mp_type_list, a[0]); mp_obj_list_sort(data, 1, &l, kw); return l; }
    static byte* builtin_sum(GlobalData* data, long n, byte** a)
    {
        var r = n == 2 ? a[1] : MP_OBJ_NEW_SMALL_INT(0);
        var it = mp_getiter(data, a[0], null);
        for (byte* x; (x = mp_iternext(data, it)) != MP_OBJ_STOP_ITERATION;) r = mp_binary_op(data, MP_BINARY_OP_ADD, r, x);
        return r;
    }
}
