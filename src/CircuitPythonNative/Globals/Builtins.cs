using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void add_builtin(ref _mp_rom_map_elem_t* t, long name, void* value) => *t++ = new _mp_rom_map_elem_t { key = MP_OBJ_NEW_QSTR(name), value = (byte*)value };
    static void init_builtins(GlobalData* data)
    {
        var b = &data->modbuiltins;
        var t = &b->mp_module_builtins_globals_table;
        var f = &b->mp_builtin_fixed_objs;
        var v = (byte*)&b->mp_builtin___build_class___obj;
        add_builtin(ref t, MP_QSTR___name__, MP_OBJ_NEW_QSTR(MP_QSTR_builtins));
        var names = stackalloc long[] { MP_QSTR_abs, MP_QSTR_all, MP_QSTR_any, MP_QSTR_bin, MP_QSTR_callable, MP_QSTR_chr, MP_QSTR_hash, MP_QSTR_hex, MP_QSTR_id,
            MP_QSTR_iter, MP_QSTR_len, MP_QSTR_oct, MP_QSTR_ord, MP_QSTR_repr, MP_QSTR___repl_print__, MP_QSTR_divmod, MP_QSTR_hasattr, MP_QSTR_isinstance,
            MP_QSTR_issubclass, MP_QSTR___build_class__, MP_QSTR___import__, MP_QSTR_dir, MP_QSTR_eval, MP_QSTR_exec, MP_QSTR_getattr, MP_QSTR_next, MP_QSTR_pow,
            MP_QSTR_sum, MP_QSTR_max, MP_QSTR_min, MP_QSTR_print, MP_QSTR_sorted, MP_QSTR_globals, MP_QSTR_locals, MP_QSTR_setattr };
        var f1 = stackalloc delegate*<GlobalData*, byte*, byte*>[] { &builtin_abs, &builtin_all, &builtin_any, &builtin_bin, &builtin_callable, &builtin_chr,
            &builtin_hash, &builtin_hex, &mp_obj_id, &builtin_iter, &mp_obj_len, &builtin_oct, &builtin_ord, &builtin_repr, &builtin___repl_print__ };
        var f2 = stackalloc delegate*<GlobalData*, byte*, byte*, byte*>[] { &builtin_divmod, &builtin_hasattr, &builtin_isinstance, &builtin_issubclass };
        var fv = stackalloc delegate*<GlobalData*, long, byte**, byte*>[] { &builtin___build_class__, &mp_builtin___import__, &builtin_dir, &builtin_eval,
            &builtin_exec, &builtin_getattr, &builtin_next, &builtin_pow, &builtin_sum };
        var fk = stackalloc delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>[] { &builtin_max, &builtin_min, &builtin_print, &builtin_sorted };
        var funs = stackalloc void*[] { f1[0], f1[1], f1[2], f1[3], f1[4], f1[5], f1[6], f1[7], f1[8], f1[9], f1[10], f1[11], f1[12], f1[13], f1[14], f2[0], f2[1], f2[2], f2[3],
            fv[0], fv[1], fv[2], fv[3], fv[4], fv[5], fv[6], fv[7], fv[8], fk[0], fk[1], fk[2], fk[3], (delegate*<GlobalData*, byte*>)&builtin_globals,
            (delegate*<GlobalData*, byte*>)&builtin_locals, (delegate*<GlobalData*, byte*, byte*, byte*, byte*>)&builtin_setattr };
        // min and max arguments of the variable ones (the last four take keywords), then the arity of the fixed ones
        var arity = stackalloc byte[] { 2, 255, 1, 5, 0, 1, 1, 3, 1, 3, 2, 3, 1, 2, 2, 3, 1, 2, 1, 255, 1, 255, 0, 255, 1, 1, 0, 0, 3 };
        for (var i = 0; i < 35; i++)
            if (i < 19 || i > 31) { *f = new _mp_obj_fun_builtin_fixed_t { type = &data->objfun.mp_type_fun_builtin_0 + (i < 15 ? 1 : i < 19 ? 2 : arity[i - 6]), fun = funs[i] }; add_builtin(ref t, names[i], f++); }
            else { add_builtin(ref t, names[i], fun_var_obj(data, v, arity[2 * i - 38], arity[2 * i - 37], (byte)(i > 27 ? 1 : 0), funs[i])); v += 24; }
        var values = stackalloc void*[] { &data->objint.mp_type_int, &data->objbool.mp_type_bool, &data->objstr.mp_type_str, &data->objstr.mp_type_bytes,
            &data->objtuple.mp_type_tuple, &data->objlist.mp_type_list, &data->objdict.mp_type_dict, &data->objrange.mp_type_range, &data->objslice.mp_type_slice,
            &data->objtype.mp_type_type, &data->objtype.mp_type_object, &data->objproperty.mp_type_property, &data->objtype.mp_type_staticmethod,
            &data->objtype.mp_type_classmethod, &data->objtype.mp_type_super };
        // the types by their names, then the exception types of objexcept up to (not with) ReloadException
        for (var i = 0; i < 40; i++) add_builtin(ref t, (i < 15 ? (_mp_obj_type_t*)values[i] : &data->objexcept.mp_type_BaseException + i - 15)->name, i < 15 ? values[i] : &data->objexcept.mp_type_BaseException + i - 15);
        add_builtin(ref t, MP_QSTR_open, &data->vfs_posix_file.mp_builtin_open_obj);
        add_builtin(ref t, MP_QSTR_Ellipsis, &data->objsingleton.mp_const_ellipsis_obj);
        b->mp_module_builtins.type = &data->objmodule.mp_type_module;
        b->mp_module_builtins.globals = mp_init_fixed_dict(data, &b->mp_module_builtins_globals, &b->mp_module_builtins_globals_table, 78);
    }
    static byte* builtin_abs(GlobalData* data, byte* x) => mp_unary_op(data, MP_UNARY_OP_ABS, x);
    static byte* all_any(GlobalData* data, byte* iterable, bool all)
    {
        var iter = mp_getiter(data, iterable, null);
        for (byte* item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;) if ((mp_obj_is_true(data, item) != 0) != all) return mp_obj_new_bool(data, !all);
        return mp_obj_new_bool(data, all);
    }
    static byte* builtin_all(GlobalData* data, byte* iterable) => all_any(data, iterable, true);
    static byte* builtin_any(GlobalData* data, byte* iterable) => all_any(data, iterable, false);
    static byte* print_to_str(GlobalData* data, byte* o, int kind, int @base)
    {
        vstr_t vstr;
        mp_print_t print;
        vstr_init_print(data, &vstr, 16, &print);
        if (@base != 0) mp_print_mp_int(data, &print, o, @base, 'a', PF_FLAG_SHOW_PREFIX, (byte)' ', 0, 0);
        else mp_obj_print_helper(data, &print, o, kind);
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &vstr);
    }
    static byte* builtin_bin(GlobalData* data, byte* x) => print_to_str(data, x, 0, 2);
    static byte* builtin_oct(GlobalData* data, byte* x) => print_to_str(data, x, 0, 8);
    static byte* builtin_hex(GlobalData* data, byte* x) => print_to_str(data, x, 0, 16);
    static byte* builtin_repr(GlobalData* data, byte* o) => print_to_str(data, o, PRINT_REPR, 0);
    static byte* builtin_callable(GlobalData* data, byte* o) => mp_obj_new_bool(data, mp_obj_is_callable(data, o) != 0);
    static byte* builtin_chr(GlobalData* data, byte* o)
    {
        var c = mp_obj_get_int(data, o);
        if (c < 0 || c >= 0x110000) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "chr() arg not in range(0x110000)"u8));
        vstr_t vstr;
        vstr_init(data, &vstr, 4);
        vstr_add_char(data, &vstr, (int)c);
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &vstr);
    }
    static byte* builtin_ord(GlobalData* data, byte* o)
    {
        long len;
        var s = mp_obj_str_get_data(data, o, &len);
        if (len == 1) return MP_OBJ_NEW_SMALL_INT(s[0]);
        if (mp_obj_is_type(o, &data->objstr.mp_type_bytes) || len == 0 || len != (s[0] >= 0xf0 ? 4 : s[0] >= 0xe0 ? 3 : 2))
            mp_raise_TypeError_varg(data, MP_ERROR_TEXT(data, "ord() expected a character, but string of length %d found"u8), len);
        long c = s[0] & (0x7f >> (int)len);
        for (long i = 1; i < len; i++) c = c << 6 | (long)(s[i] & 0x3f);
        return MP_OBJ_NEW_SMALL_INT(c);
    }
    static byte* builtin_hash(GlobalData* data, byte* o) => mp_unary_op(data, MP_UNARY_OP_HASH, o);
    static byte* builtin_iter(GlobalData* data, byte* o) => mp_getiter(data, o, null);
    static byte* builtin___repl_print__(GlobalData* data, byte* o)
    {
        if (o != mp_const_none(data)) { mp_obj_print_helper(data, mp_plat_print(data), o, PRINT_REPR); mp_print_str(data, mp_plat_print(data), cstr("\n"u8)); }
        return mp_const_none(data);
    }
    static byte* builtin_globals(GlobalData* data) => (byte*)data->mp_state_ctx.dict_globals;
    static byte* builtin_locals(GlobalData* data) => (byte*)data->mp_state_ctx.dict_locals;
    static byte* builtin_divmod(GlobalData* data, byte* a, byte* b)
    {
        var items = stackalloc byte*[] { mp_binary_op(data, MP_BINARY_OP_FLOOR_DIVIDE, a, b), mp_binary_op(data, MP_BINARY_OP_MODULO, a, b) };
        return mp_obj_new_tuple(data, 2, items);
    }
    static byte* builtin_hasattr(GlobalData* data, byte* o, byte* name)
    {
        var dest = stackalloc byte*[2];
        mp_load_method_protected(data, o, mp_obj_str_get_qstr(data, name), dest, 0);
        return mp_obj_new_bool(data, dest[0] != null);
    }
    static bool is_subclass(GlobalData* data, byte* type, byte* classinfo)
    {
        if (!is_tuple(data, classinfo)) return mp_obj_is_subclass_fast(data, type, classinfo) != 0;
        for (long i = 0; i < ((mp_obj_tuple_t*)classinfo)->len; i++) if (is_subclass(data, type, (&((mp_obj_tuple_t*)classinfo)->items)[i])) return true;
        return false;
    }
    static byte* builtin_isinstance(GlobalData* data, byte* o, byte* classinfo) => mp_obj_new_bool(data, is_subclass(data, (byte*)mp_obj_get_type(data, o), classinfo));
    static byte* builtin_issubclass(GlobalData* data, byte* cls, byte* classinfo)
    {
        if (!mp_obj_is_type(cls, &data->objtype.mp_type_type)) mp_raise_TypeError(data, MP_ERROR_TEXT(data, "issubclass() arg 1 must be a class"u8));
        return mp_obj_new_bool(data, is_subclass(data, cls, classinfo));
    }
    static byte* builtin_setattr(GlobalData* data, byte* o, byte* name, byte* value)
    {
        mp_store_attr(data, o, mp_obj_str_get_qstr(data, name), value);
        return mp_const_none(data);
    }
    /// Runs the class body args[0] with a fresh locals dict, makes the class named args[1] with the bases args[2..]
    /// and puts it in the __class__ cell that the body returns.
    static byte* builtin___build_class__(GlobalData* data, long n_args, byte** args)
    {
        var locals = (mp_obj_dict_t*)mp_obj_new_dict(data, 0);
        var old_locals = mp_locals_get(data);
        mp_locals_set(data, locals);
        nlr_buf_t nlr = default;
        byte* cell = null;
        try { nlr_push_tail(data, &nlr); cell = mp_call_function_0(data, args[0]); nlr_pop(data); }
        catch (LongjmpException) { mp_locals_set(data, old_locals); nlr_jump(data, nlr.ret_val); }
        mp_locals_set(data, old_locals);
        var cls = mp_obj_new_type(data, mp_obj_str_get_qstr(data, args[1]), mp_obj_new_tuple(data, n_args - 2, args + 2), (byte*)locals);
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
    static byte* builtin_dir(GlobalData* data, long n_args, byte** args)
    {
        var list = mp_obj_new_list(data, 0, null);
        var type = n_args == 0 ? null : mp_obj_get_type(data, args[0]);
        if (n_args == 0) dir_add(data, list, &data->mp_state_ctx.dict_locals->map);
        else if (is_class(type)) dir_add(data, list, &((mp_obj_instance_t*)args[0])->members);
        else if (type == &data->objmodule.mp_type_module) dir_add(data, list, &((_mp_obj_module_t*)args[0])->globals->map);
        if (n_args != 0) dir_add_type(data, list, type == &data->objtype.mp_type_type ? (_mp_obj_type_t*)args[0] : type);
        mp_map_t kw_args;
        mp_map_init_fixed_table(data, &kw_args, 0, null);
        mp_obj_list_sort(data, 1, &list, &kw_args);
        return list;
    }
    static byte* eval_exec(GlobalData* data, long n_args, byte** args, int parse_input_kind)
    {
        var globals = n_args > 1 && args[1] != mp_const_none(data) ? (mp_obj_dict_t*)args[1] : mp_globals_get(data);
        var locals = n_args > 2 && args[2] != mp_const_none(data) ? (mp_obj_dict_t*)args[2] : n_args > 1 ? globals : mp_locals_get(data);
        long len;
        var source = mp_obj_str_get_data(data, args[0], &len);
        return mp_parse_compile_execute(data, mp_lexer_new_from_str_len(data, MP_QSTR__lt_string_gt_, source, len, 0), parse_input_kind, globals, locals);
    }
    static byte* builtin_eval(GlobalData* data, long n_args, byte** args) => eval_exec(data, n_args, args, MP_PARSE_EVAL_INPUT);
    static byte* builtin_exec(GlobalData* data, long n_args, byte** args) => eval_exec(data, n_args, args, MP_PARSE_FILE_INPUT);
    static byte* builtin_getattr(GlobalData* data, long n_args, byte** args)
    {
        var dest = stackalloc byte*[2];
        mp_load_method_protected(data, args[0], mp_obj_str_get_qstr(data, args[1]), dest, 0);
        if (dest[0] == null && n_args == 2) attribute_error(data, args[0], mp_obj_str_get_qstr(data, args[1]));
        return dest[0] == null ? args[2] : dest[1] == null ? dest[0] : mp_obj_new_bound_meth(data, dest[0], dest[1]);
    }
    static byte* max_min(GlobalData* data, long n_args, byte** args, mp_map_t* kw_args, int op)
    {
        byte* key = map_value(data, kw_args, MP_QSTR_key), best = null, best_key = null;
        var iter = mp_getiter(data, n_args == 1 ? args[0] : mp_obj_new_tuple(data, n_args, args), null);
        for (byte* item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;)
        {
            var item_key = key == null || key == mp_const_none(data) ? item : mp_call_function_1(data, key, item);
            if (best == null || mp_obj_is_true(data, mp_binary_op(data, op, item_key, best_key)) != 0) { best = item; best_key = item_key; }
        }
        if (best == null) best = map_value(data, kw_args, MP_QSTR_default);
        if (best == null) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "arg is an empty sequence"u8));
        return best;
    }
    static byte* builtin_max(GlobalData* data, long n_args, byte** args, mp_map_t* kw_args) => max_min(data, n_args, args, kw_args, MP_BINARY_OP_MORE);
    static byte* builtin_min(GlobalData* data, long n_args, byte** args, mp_map_t* kw_args) => max_min(data, n_args, args, kw_args, MP_BINARY_OP_LESS);
    static byte* builtin_next(GlobalData* data, long n_args, byte** args)
    {
        var item = mp_iternext(data, args[0]);
        if (item == MP_OBJ_STOP_ITERATION && n_args == 1) nlr_jump(data, mp_obj_new_exception(data, &data->objexcept.mp_type_StopIteration));
        return item == MP_OBJ_STOP_ITERATION ? args[1] : item;
    }
    static byte* builtin_pow(GlobalData* data, long n_args, byte** args)
    {
        if (n_args == 2) return mp_binary_op(data, MP_BINARY_OP_POWER, args[0], args[1]);
        long y = mp_obj_get_int(data, args[1]), z = mp_obj_get_int(data, args[2]);
        if (z == 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "pow() 3rd argument cannot be 0"u8));
        Int128 result = 1, square = mp_small_int_modulo(data, mp_obj_get_int(data, args[0]), z);
        for (; y > 0; y >>= 1, square = square * square % z) if ((y & 1) != 0) result = result * square % z;
        return MP_OBJ_NEW_SMALL_INT(mp_small_int_modulo(data, (long)result, z));
    }
    static byte* builtin_print(GlobalData* data, long n_args, byte** args, mp_map_t* kw_args)
    {
        byte* sep = map_value(data, kw_args, MP_QSTR_sep), end = map_value(data, kw_args, MP_QSTR_end), file = map_value(data, kw_args, MP_QSTR_file);
        var print = file == null || file == mp_const_none(data) ? *mp_plat_print(data) : new mp_print_t { data = file, print_strn = &mp_stream_write_adaptor };
        for (long i = 0; i < n_args; i++)
        {
            if (i > 0) print_or(data, &print, sep, " "u8);
            mp_obj_print_helper(data, &print, args[i], PRINT_STR);
        }
        print_or(data, &print, end, "\n"u8);
        return mp_const_none(data);
    }
    static void print_or(GlobalData* data, mp_print_t* print, byte* o, ReadOnlySpan<byte> otherwise)
    {
        if (o == null || o == mp_const_none(data)) mp_print_str(data, print, cstr(otherwise));
        else mp_obj_print_helper(data, print, o, PRINT_STR);
    }
    static byte* builtin_sorted(GlobalData* data, long n_args, byte** args, mp_map_t* kw_args)
    {
        var list = mp_call_function_1(data, (byte*)&data->objlist.mp_type_list, args[0]);
        mp_obj_list_sort(data, 1, &list, kw_args);
        return list;
    }
    static byte* builtin_sum(GlobalData* data, long n_args, byte** args)
    {
        var total = n_args == 2 ? args[1] : MP_OBJ_NEW_SMALL_INT(0);
        var iter = mp_getiter(data, args[0], null);
        for (byte* item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;) total = mp_binary_op(data, MP_BINARY_OP_ADD, total, item);
        return total;
    }
}
