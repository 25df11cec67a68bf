using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void init_builtins(GlobalData* data)
    {
        var b = &data->modbuiltins;
        var t = &b->mp_module_builtins_globals_table;
        *t++ = entry(MP_QSTR___name__, MP_OBJ_NEW_QSTR(MP_QSTR_builtins));
        var names = stackalloc long[] { MP_QSTR___build_class__, MP_QSTR___import__, MP_QSTR_dir, MP_QSTR_eval, MP_QSTR_exec, MP_QSTR_getattr, MP_QSTR_next, MP_QSTR_pow,
            MP_QSTR_sum, MP_QSTR_abs, MP_QSTR_all, MP_QSTR_any, MP_QSTR_bin, MP_QSTR_callable, MP_QSTR_chr, MP_QSTR_hash, MP_QSTR_hex, MP_QSTR_id, MP_QSTR_iter,
            MP_QSTR_len, MP_QSTR_oct, MP_QSTR_ord, MP_QSTR_repr, MP_QSTR___repl_print__, MP_QSTR_divmod, MP_QSTR_hasattr, MP_QSTR_isinstance, MP_QSTR_issubclass,
            MP_QSTR_globals, MP_QSTR_locals, MP_QSTR_setattr, MP_QSTR_max, MP_QSTR_min, MP_QSTR_print, MP_QSTR_sorted };
        var funs = stackalloc delegate*<GlobalData*, long, byte**, byte*>[] { &builtin___build_class__, &mp_builtin___import__, &builtin_dir, &builtin_eval,
            &builtin_exec, &builtin_getattr, &builtin_next, &builtin_pow, &builtin_sum, &builtin_abs, &builtin_all, &builtin_any, &builtin_bin, &builtin_callable,
            &builtin_chr, &builtin_hash, &builtin_hex, &builtin_id, &builtin_iter, &builtin_len, &builtin_oct, &builtin_ord, &builtin_repr, &builtin___repl_print__,
            &builtin_divmod, &builtin_hasattr, &builtin_isinstance, &builtin_issubclass, &builtin_globals, &builtin_locals, &builtin_setattr };
        var kw_funs = stackalloc delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>[] { &builtin_max, &builtin_min, &builtin_print, &builtin_sorted };
        // min and max arguments; the last four take keywords
        var arity = stackalloc byte[] { 2, 255, 1, 5, 0, 1, 1, 3, 1, 3, 2, 3, 1, 2, 2, 3, 1, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1,
            1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 0, 0, 0, 0, 3, 3, 1, 255, 1, 255, 0, 255, 1, 1 };
        for (var i = 0; i < 35; i++)
            *t++ = entry(names[i], fun_var(data, (byte*)&b->mp_builtin___build_class___obj + 24 * i, arity[2 * i], arity[2 * i + 1], i > 30 ? kw_funs[i - 31] : funs[i], (byte)(i > 30 ? 1 : 0)));
        var values = stackalloc void*[] { &data->objint.mp_type_int, &data->objbool.mp_type_bool, &data->objstr.mp_type_str, &data->objstr.mp_type_bytes,
            &data->objtuple.mp_type_tuple, &data->objlist.mp_type_list, &data->objdict.mp_type_dict, &data->objrange.mp_type_range, &data->objslice.mp_type_slice,
            &data->objtype.mp_type_type, &data->objtype.mp_type_object, &data->objproperty.mp_type_property, &data->objtype.mp_type_staticmethod,
            &data->objtype.mp_type_classmethod, &data->objtype.mp_type_super };
        // the types by their names, then the exception types of objexcept before ReloadException
        for (var i = 0; i < 40; i++)
        {
            var type = i < 15 ? (_mp_obj_type_t*)values[i] : &data->objexcept.mp_type_BaseException + i - 15;
            *t++ = entry(type->name, type);
        }
        *t++ = entry(MP_QSTR_open, &data->vfs_posix_file.mp_builtin_open_obj);
        *t++ = entry(MP_QSTR_Ellipsis, &data->objsingleton.mp_const_ellipsis_obj);
        b->mp_module_builtins.type = &data->objmodule.mp_type_module;
        b->mp_module_builtins.globals = mp_init_fixed_dict(data, &b->mp_module_builtins_globals, &b->mp_module_builtins_globals_table, 78);
    }
    static byte* builtin_abs(GlobalData* data, long n, byte** a) => mp_unary_op(data, MP_UNARY_OP_ABS, a[0]);
    static byte* builtin_hash(GlobalData* data, long n, byte** a) => mp_unary_op(data, MP_UNARY_OP_HASH, a[0]);
    static byte* builtin_id(GlobalData* data, long n, byte** a) => mp_obj_id(data, a[0]);
    static byte* builtin_len(GlobalData* data, long n, byte** a) => mp_obj_len(data, a[0]);
    static byte* builtin_iter(GlobalData* data, long n, byte** a) => mp_getiter(data, a[0], null);
    static byte* builtin_callable(GlobalData* data, long n, byte** a) => mp_obj_new_bool(data, mp_obj_is_callable(data, a[0]) != 0);
    static byte* builtin_globals(GlobalData* data, long n, byte** a) => (byte*)data->mp_state_ctx.dict_globals;
    static byte* builtin_locals(GlobalData* data, long n, byte** a) => (byte*)data->mp_state_ctx.dict_locals;
    static byte* builtin_all(GlobalData* data, long n, byte** a) => all_any(data, a[0], true);
    static byte* builtin_any(GlobalData* data, long n, byte** a) => all_any(data, a[0], false);
    static byte* all_any(GlobalData* data, byte* iterable, bool all)
    {
        var iter = mp_getiter(data, iterable, null);
        for (byte* item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;) if ((mp_obj_is_true(data, item) != 0) != all) return mp_obj_new_bool(data, !all);
        return mp_obj_new_bool(data, all);
    }
    /// kind -1: the character of that code.
    static byte* print_to_str(GlobalData* data, byte* o, int kind, int @base)
    {
        vstr_t vstr;
        mp_print_t print;
        vstr_init_print(data, &vstr, 16, &print);
        if (@base != 0) mp_print_mp_int(data, &print, o, @base, 'a', PF_FLAG_SHOW_PREFIX, (byte)' ', 0, 0);
        else if (kind < 0) vstr_add_char(data, &vstr, (int)mp_obj_get_int(data, o));
        else mp_obj_print_helper(data, &print, o, kind);
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &vstr);
    }
    static byte* builtin_bin(GlobalData* data, long n, byte** a) => print_to_str(data, a[0], 0, 2);
    static byte* builtin_oct(GlobalData* data, long n, byte** a) => print_to_str(data, a[0], 0, 8);
    static byte* builtin_hex(GlobalData* data, long n, byte** a) => print_to_str(data, a[0], 0, 16);
    static byte* builtin_repr(GlobalData* data, long n, byte** a) => print_to_str(data, a[0], PRINT_REPR, 0);
    static byte* builtin_chr(GlobalData* data, long n, byte** a) => (ulong)mp_obj_get_int(data, a[0]) < 0x110000 ? print_to_str(data, a[0], -1, 0)
        : raise_msg(data, &data->objexcept.mp_type_ValueError, "chr() arg not in range(0x110000)"u8);
    static byte* builtin_ord(GlobalData* data, long n, byte** a)
    {
        long len, c;
        var s = mp_obj_str_get_data(data, a[0], &len);
        if (len != 1 && (mp_obj_is_type(a[0], &data->objstr.mp_type_bytes) || len != (s[0] >= 0xf0 ? 4 : s[0] >= 0xe0 ? 3 : 2)))
            type_error(data, "ord() expected a character, but string of length %d found"u8, len);
        c = len == 1 ? s[0] : s[0] & (0x7f >> (int)len);
        for (long i = 1; i < len; i++) c = c << 6 | (long)(s[i] & 0x3f);
        return MP_OBJ_NEW_SMALL_INT(c);
    }
    static byte* builtin___repl_print__(GlobalData* data, long n, byte** a)
    {
        if (a[0] != mp_const_none(data)) { mp_obj_print_helper(data, mp_plat_print(data), a[0], PRINT_REPR); mp_print_str(data, mp_plat_print(data), cstr("\n"u8)); }
        return mp_const_none(data);
    }
    static byte* builtin_divmod(GlobalData* data, long n, byte** a)
    {
        var items = stackalloc byte*[] { mp_binary_op(data, MP_BINARY_OP_FLOOR_DIVIDE, a[0], a[1]), mp_binary_op(data, MP_BINARY_OP_MODULO, a[0], a[1]) };
        return mp_obj_new_tuple(data, 2, items);
    }
    /// n == 0: hasattr.
    static byte* builtin_getattr(GlobalData* data, long n, byte** a)
    {
        var dest = stackalloc byte*[2];
        mp_load_method_protected(data, a[0], mp_obj_str_get_qstr(data, a[1]), dest, 0);
        if (n == 0) return mp_obj_new_bool(data, dest[0] != null);
        if (dest[0] == null && n == 2) attribute_error(data, a[0], mp_obj_str_get_qstr(data, a[1]));
        return dest[0] == null ? a[2] : dest[1] == null ? dest[0] : mp_obj_new_bound_meth(data, dest[0], dest[1]);
    }
    static byte* builtin_hasattr(GlobalData* data, long n, byte** a) => builtin_getattr(data, 0, a);
    static bool is_subclass(GlobalData* data, byte* type, byte* classinfo)
    {
        if (!is_tuple(data, classinfo)) return mp_obj_is_subclass_fast(data, type, classinfo) != 0;
        for (long i = 0; i < ((mp_obj_tuple_t*)classinfo)->len; i++) if (is_subclass(data, type, (&((mp_obj_tuple_t*)classinfo)->items)[i])) return true;
        return false;
    }
    static byte* builtin_isinstance(GlobalData* data, long n, byte** a) => mp_obj_new_bool(data, is_subclass(data, (byte*)mp_obj_get_type(data, a[0]), a[1]));
    static byte* builtin_issubclass(GlobalData* data, long n, byte** a) => mp_obj_is_type(a[0], &data->objtype.mp_type_type)
        ? mp_obj_new_bool(data, is_subclass(data, a[0], a[1])) : type_error(data, "issubclass() arg 1 must be a class"u8);
    static byte* builtin_setattr(GlobalData* data, long n, byte** a)
    {
        mp_store_attr(data, a[0], mp_obj_str_get_qstr(data, a[1]), a[2]);
        return mp_const_none(data);
    }
    /// The class body a[0] returns its __class__ cell (or None).
    static byte* builtin___build_class__(GlobalData* data, long n, byte** a)
    {
        var locals = (mp_obj_dict_t*)mp_obj_new_dict(data, 0);
        var old_locals = mp_locals_get(data);
        mp_locals_set(data, locals);
        byte* cell;
        try { cell = mp_call_function_0(data, a[0]); }
        finally { mp_locals_set(data, old_locals); }
        var cls = mp_obj_new_type(data, mp_obj_str_get_qstr(data, a[1]), mp_obj_new_tuple(data, n - 2, a + 2), (byte*)locals);
        if (mp_obj_is_type(cell, &data->objcell.mp_type_cell)) mp_obj_cell_set(data, cell, cls);
        return cls;
    }
    static void dir_add(GlobalData* data, byte* list, mp_map_t* map)
    {
        for (var i = 0; map != null && i < map->used; i++) if (!mp_contains(data, list, map->table[i].key)) mp_obj_list_append(data, list, map->table[i].key);
    }
    static void dir_add_type(GlobalData* data, byte* list, _mp_obj_type_t* type)
    {
        dir_add(data, list, type->locals_dict == null ? null : &type->locals_dict->map);
        for (long i = 0; i < n_bases(data, type); i++) dir_add_type(data, list, base_at(data, type, i));
    }
    static byte* builtin_dir(GlobalData* data, long n, byte** a)
    {
        var list = mp_obj_new_list(data, 0, null);
        var type = n == 0 ? null : mp_obj_get_type(data, a[0]);
        if (n == 0) dir_add(data, list, &data->mp_state_ctx.dict_locals->map);
        else if (is_class(type)) dir_add(data, list, &((mp_obj_instance_t*)a[0])->members);
        else if (type == &data->objmodule.mp_type_module) dir_add(data, list, &((_mp_obj_module_t*)a[0])->globals->map);
        if (n != 0) dir_add_type(data, list, type == &data->objtype.mp_type_type ? (_mp_obj_type_t*)a[0] : type);
        mp_map_t kw_args;
        mp_map_init_fixed_table(data, &kw_args, 0, null);
        mp_obj_list_sort(data, 1, &list, &kw_args);
        return list;
    }
    /// n &lt; 0: eval.
    static byte* builtin_exec(GlobalData* data, long n, byte** a)
    {
        long len, n_args = Math.Abs(n);
        var globals = n_args > 1 && a[1] != mp_const_none(data) ? (mp_obj_dict_t*)a[1] : mp_globals_get(data);
        var locals = n_args > 2 && a[2] != mp_const_none(data) ? (mp_obj_dict_t*)a[2] : n_args > 1 ? globals : mp_locals_get(data);
        var source = mp_obj_str_get_data(data, a[0], &len);
        return mp_parse_compile_execute(data, mp_lexer_new_from_str_len(data, MP_QSTR__lt_string_gt_, source, len, 0), n < 0 ? MP_PARSE_EVAL_INPUT : MP_PARSE_FILE_INPUT, globals, locals);
    }
    static byte* builtin_eval(GlobalData* data, long n, byte** a) => builtin_exec(data, -n, a);
    static byte* max_min(GlobalData* data, long n, byte** a, mp_map_t* kw_args, int op)
    {
        byte* key = map_value(data, kw_args, MP_QSTR_key), best = null, best_key = null;
        var iter = mp_getiter(data, n == 1 ? a[0] : mp_obj_new_tuple(data, n, a), null);
        for (byte* item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;)
        {
            var item_key = key == null || key == mp_const_none(data) ? item : mp_call_function_1(data, key, item);
            if (best == null || mp_obj_is_true(data, mp_binary_op(data, op, item_key, best_key)) != 0) { best = item; best_key = item_key; }
        }
        if (best == null) best = map_value(data, kw_args, MP_QSTR_default);
        return best != null ? best : raise_msg(data, &data->objexcept.mp_type_ValueError, "arg is an empty sequence"u8);
    }
    static byte* builtin_max(GlobalData* data, long n, byte** a, mp_map_t* kw_args) => max_min(data, n, a, kw_args, MP_BINARY_OP_MORE);
    static byte* builtin_min(GlobalData* data, long n, byte** a, mp_map_t* kw_args) => max_min(data, n, a, kw_args, MP_BINARY_OP_LESS);
    static byte* builtin_next(GlobalData* data, long n, byte** a)
    {
        var item = mp_iternext(data, a[0]);
        if (item == MP_OBJ_STOP_ITERATION && n == 1) nlr_jump(data, mp_obj_new_exception(data, &data->objexcept.mp_type_StopIteration));
        return item == MP_OBJ_STOP_ITERATION ? a[1] : item;
    }
    static byte* builtin_pow(GlobalData* data, long n, byte** a)
    {
        if (n == 2) return mp_binary_op(data, MP_BINARY_OP_POWER, a[0], a[1]);
        long y = mp_obj_get_int(data, a[1]), z = mp_obj_get_int(data, a[2]);
        if (z == 0) raise_msg(data, &data->objexcept.mp_type_ValueError, "pow() 3rd argument cannot be 0"u8);
        Int128 result = 1, square = mp_small_int_modulo(data, mp_obj_get_int(data, a[0]), z);
        for (; y > 0; y >>= 1, square = square * square % z) if ((y & 1) != 0) result = result * square % z;
        return MP_OBJ_NEW_SMALL_INT(mp_small_int_modulo(data, (long)result, z));
    }
    static byte* builtin_print(GlobalData* data, long n, byte** a, mp_map_t* kw_args)
    {
        byte* sep = map_value(data, kw_args, MP_QSTR_sep), end = map_value(data, kw_args, MP_QSTR_end), file = map_value(data, kw_args, MP_QSTR_file);
        var print = file == null || file == mp_const_none(data) ? *mp_plat_print(data) : new mp_print_t { data = file, print_strn = &mp_stream_write_adaptor };
        for (long i = 0; i <= n; i++)
        {
            var o = i == n ? end : i > 0 ? sep : null;
            if (o == null || o == mp_const_none(data)) mp_print_str(data, &print, cstr(i == n ? "\n"u8 : i > 0 ? " "u8 : ""u8));
            else mp_obj_print_helper(data, &print, o, PRINT_STR);
            if (i < n) mp_obj_print_helper(data, &print, a[i], PRINT_STR);
        }
        return mp_const_none(data);
    }
    static byte* builtin_sorted(GlobalData* data, long n, byte** a, mp_map_t* kw_args)
    {
        var list = mp_call_function_1(data, (byte*)&data->objlist.mp_type_list, a[0]);
        mp_obj_list_sort(data, 1, &list, kw_args);
        return list;
    }
    static byte* builtin_sum(GlobalData* data, long n, byte** a)
    {
        var total = n == 2 ? a[1] : MP_OBJ_NEW_SMALL_INT(0);
        var iter = mp_getiter(data, a[0], null);
        for (byte* item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;) total = mp_binary_op(data, MP_BINARY_OP_ADD, total, item);
        return total;
    }
}
