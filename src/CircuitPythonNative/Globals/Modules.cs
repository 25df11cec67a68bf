using System;
using CircuitPythonNative.AnonymousTypes;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static byte* fun0(GlobalData* data, _mp_obj_fun_builtin_fixed_t* f, delegate*<GlobalData*, byte*> fun) => fun_fixed(data, f, 0, fun);
    static byte* fun1(GlobalData* data, _mp_obj_fun_builtin_fixed_t* f, delegate*<GlobalData*, byte*, byte*> fun) => fun_fixed(data, f, 1, fun);
    static byte* fun2(GlobalData* data, _mp_obj_fun_builtin_fixed_t* f, delegate*<GlobalData*, byte*, byte*, byte*> fun) => fun_fixed(data, f, 2, fun);
    static byte* funv(GlobalData* data, void* f, int min, int max, delegate*<GlobalData*, long, byte**, byte*> fun) => fun_var(data, f, min, max, fun);
    static byte* fun_fixed(GlobalData* data, _mp_obj_fun_builtin_fixed_t* f, int n, void* fun)
    {
        f->type = &data->objfun.mp_type_fun_builtin_0 + n; f->fun = fun; return (byte*)f;
    }
    static byte* fun_var(GlobalData* data, void* f, int min, int max, void* fun, byte takes_kw = 0)
    {
        var o = (Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp*)f;
        o->Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_var; o->Byte1 = takes_kw; o->Byte2 = (byte)min; o->Byte3 = (byte)max;
        *(void**)&o->Struct5 = fun; return (byte*)f;
    }
    static _mp_rom_map_elem_t entry(long q, void* value) => new _mp_rom_map_elem_t { key = MP_OBJ_NEW_QSTR(q), value = (byte*)value };
    static mp_obj_dict_t* fill_table(GlobalData* data, void* dict, _mp_rom_map_elem_t* table, params _mp_rom_map_elem_t[] entries)
    {
        entries.CopyTo(new Span<_mp_rom_map_elem_t>(table, entries.Length));
        return mp_init_fixed_dict(data, dict, table, entries.Length);
    }
    static void init_module(GlobalData* data, _mp_obj_module_t* module, long name, params _mp_rom_map_elem_t[] entries)
    {
        var table = (_mp_rom_map_elem_t*)(module + 1);
        module->type = &data->objmodule.mp_type_module;
        module->globals = fill_table(data, table + entries.Length + 1, table, [entry(MP_QSTR___name__, MP_OBJ_NEW_QSTR(name)), .. entries]);
    }
    static void init_tuple(GlobalData* data, void* tuple, params byte*[] items)
    {
        var t = (mp_obj_tuple_t*)tuple;
        t->type = &data->objtuple.mp_type_tuple; t->len = items.Length;
        for (var i = 0; i < items.Length; i++) (&t->items)[i] = items[i];
    }
    static byte* small_int(long value) => MP_OBJ_NEW_SMALL_INT(value);
    public static void init_modules(GlobalData* data)
    {
        var sys = &data->modsys;
        var state = &data->mp_state_ctx;
        state->mp_sys_path_obj.type = state->mp_sys_argv_obj.type = &data->objlist.mp_type_list;
        "3.4.0"u8.CopyTo(new Span<byte>(&sys->_str, 8));
        sys->version_obj.type = &data->objstr.mp_type_str; sys->version_obj.data = &sys->_str; sys->version_obj.len = 5;
        sys->version_obj.hash = qstr_compute_hash(data, &sys->_str, 5);
        init_tuple(data, &sys->mp_sys_version_info_obj, small_int(3), small_int(4), small_int(0));
        init_tuple(data, &sys->mp_sys_implementation_version_info_obj, small_int(0), small_int(1), small_int(0));
        init_tuple(data, &sys->mp_sys_implementation_obj, MP_OBJ_NEW_QSTR(MP_QSTR_dotnet), (byte*)&sys->mp_sys_implementation_version_info_obj);
        init_module(data, &sys->mp_module_sys, MP_QSTR_sys,
            entry(MP_QSTR_path, &state->mp_sys_path_obj), entry(MP_QSTR_argv, &state->mp_sys_argv_obj), entry(MP_QSTR_version, &sys->version_obj),
            entry(MP_QSTR_version_info, &sys->mp_sys_version_info_obj), entry(MP_QSTR_implementation, &sys->mp_sys_implementation_obj),
            entry(MP_QSTR_byteorder, MP_OBJ_NEW_QSTR(MP_QSTR_little)), entry(MP_QSTR_maxsize, small_int(MP_SMALL_INT_MAX)),
            entry(MP_QSTR_exit, funv(data, &sys->mp_sys_exit_obj, 0, 1, &sys_exit)),
            entry(MP_QSTR_print_exception, funv(data, &sys->mp_sys_print_exception_obj, 1, 2, &sys_print_exception)));
        var mp = &data->modmicropython;
        init_module(data, &mp->mp_module_micropython, MP_QSTR_micropython,
            entry(MP_QSTR_const, fun1(data, &mp->mp_micropython_const_obj, &mp_identity)), entry(MP_QSTR_opt_level, funv(data, &mp->mp_micropython_opt_level_obj, 0, 1, &micropython_opt_level)),
            entry(MP_QSTR_heap_lock, fun0(data, &mp->mp_micropython_heap_lock_obj, &micropython_heap_lock)),
            entry(MP_QSTR_heap_unlock, fun0(data, &mp->mp_micropython_heap_unlock_obj, &micropython_heap_unlock)));
        init_stream_types(data);
        var io = &data->modio;
        init_module(data, &io->mp_module_io, MP_QSTR_io, entry(MP_QSTR_open, &data->vfs_posix_file.mp_builtin_open_obj),
            entry(MP_QSTR_FileIO, &data->vfs_posix_file.mp_type_vfs_posix_fileio), entry(MP_QSTR_TextIOWrapper, &data->vfs_posix_file.mp_type_vfs_posix_textio));
        var co = &data->modcollections;
        init_module(data, &co->mp_module_collections, MP_QSTR_collections,
            entry(MP_QSTR_namedtuple, fun2(data, &co->mp_collections_namedtuple_obj, &collections_namedtuple)));
        var ba = &data->modbinascii;
        init_module(data, &ba->mp_module_binascii, MP_QSTR_binascii,
            entry(MP_QSTR_hexlify, funv(data, &ba->binascii_hexlify_obj, 1, 2, &mod_binascii_hexlify)), entry(MP_QSTR_unhexlify, fun1(data, &ba->binascii_unhexlify_obj, &mod_binascii_unhexlify)),
            entry(MP_QSTR_a2b_base64, fun1(data, &ba->binascii_a2b_base64_obj, &mod_binascii_a2b_base64)), entry(MP_QSTR_b2a_base64, fun1(data, &ba->binascii_b2a_base64_obj, &mod_binascii_b2a_base64)));
        init_re(data);
        var js = &data->modjson;
        init_module(data, &js->mp_module_json, MP_QSTR_json,
            entry(MP_QSTR_dumps, fun1(data, &js->mod_json_dumps_obj, &json_dumps)), entry(MP_QSTR_loads, fun1(data, &js->mod_json_loads_obj, &json_loads)));
        var er = &data->moderrno;
        var codes = new _mp_rom_map_elem_t[12];
        var constants = new _mp_rom_map_elem_t[13];
        constants[0] = entry(MP_QSTR_errorcode, &er->mp_errno_dict);
        for (var i = 0; i < 12; i++)
        {
            var number = small_int(errno_table[2 * i]);
            codes[i] = new() { key = number, value = mp_errno_to_str(data, number) };
            constants[i + 1] = entry(errno_table[2 * i + 1], number);
        }
        fill_table(data, &er->mp_errno_dict, &er->errorcode_table, codes)->map.all_keys_are_qstrs = 0;
        init_module(data, &er->mp_module_errno, MP_QSTR_errno, constants);
        var gc = &data->modgc;
        init_module(data, &gc->mp_module_gc, MP_QSTR_gc, entry(MP_QSTR_collect, fun0(data, &gc->gc_collect_obj, &gc_collect_fun)),
            entry(MP_QSTR_mem_free, fun0(data, &gc->gc_mem_free_obj, &gc_mem_free)), entry(MP_QSTR_mem_alloc, fun0(data, &gc->gc_mem_alloc_obj, &gc_mem_alloc)));
        init_frozen(data);
    }
    static byte* sys_exit(GlobalData* data, long n_args, byte** args) { nlr_jump(data, mp_obj_new_exception_args(data, &data->objexcept.mp_type_SystemExit, n_args, args)); return null; }
    static byte* sys_print_exception(GlobalData* data, long n_args, byte** args)
    {
        var print = n_args > 1 ? new mp_print_t { data = args[1], print_strn = &mp_stream_write_adaptor } : *mp_plat_print(data);
        mp_obj_print_exception(data, &print, args[0]);
        return mp_const_none(data);
    }
    static byte* micropython_opt_level(GlobalData* data, long n_args, byte** args)
    {
        if (n_args == 0) return small_int(data->mp_state_ctx.mp_opt_level);
        data->mp_state_ctx.mp_opt_level = mp_obj_get_int(data, args[0]);
        return mp_const_none(data);
    }
    static byte* micropython_heap_lock(GlobalData* data) { gc_lock(data); return mp_const_none(data); }
    static byte* micropython_heap_unlock(GlobalData* data) { gc_unlock(data); return mp_const_none(data); }
    static byte* gc_collect_fun(GlobalData* data) { gc_collect(data); return mp_const_none(data); }
    static byte* gc_mem_free(GlobalData* data) { gc_info_t i; gc_info(data, &i); return small_int(i.free); }
    static byte* gc_mem_alloc(GlobalData* data) { gc_info_t i; gc_info(data, &i); return small_int(i.used); }
    /// fields: a sequence of names or a string of names split by spaces.
    static byte* collections_namedtuple(GlobalData* data, byte* name, byte* fields)
    {
        long n;
        byte** items;
        mp_obj_get_array(data, dotnet_obj_is_str(data, fields) != 0 ? mp_obj_str_split(data, 1, &fields) : fields, &n, &items);
        var type = mp_obj_new_namedtuple_base(data, n, items);
        type->@base.name = (ushort)mp_obj_str_get_qstr(data, name);
        return (byte*)type;
    }
    static byte* json_dumps(GlobalData* data, byte* obj)
    {
        vstr_t v;
        mp_print_t print;
        vstr_init_print(data, &v, 8, &print);
        mp_obj_print_helper(data, &print, obj, PRINT_JSON);
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &v);
    }
    static byte* json_loads(GlobalData* data, byte* text)
    {
        long len;
        var p = mp_obj_str_get_data(data, text, &len);
        var end = p + len;
        var value = json_value(data, &p, end);
        if (json_skip(data, &p, end) != 0) json_error(data);
        return value;
    }
    /// Skips white space; returns the next byte, or 0 at the end.
    static byte json_skip(GlobalData* data, byte** p, byte* end)
    {
        while (*p < end && unichar_isspace(data, **p) != 0) (*p)++;
        return *p < end ? **p : (byte)0;
    }
    static void json_error(GlobalData* data) => mp_raise_ValueError(data, MP_ERROR_TEXT(data, "syntax error in JSON"u8));
    static byte* json_value(GlobalData* data, byte** p, byte* end)
    {
        var c = json_skip(data, p, end);
        var s = *p;
        if (c == '{' || c == '[')
        {
            var result = c == '{' ? mp_obj_new_dict(data, 0) : mp_obj_new_list(data, 0, null);
            for (++*p; json_skip(data, p, end) != c + 2; ++*p)
            {
                var item = json_value(data, p, end);
                if (c == '[') mp_obj_list_append(data, result, item);
                else if (dotnet_obj_is_str(data, item) == 0 || json_skip(data, p, end) != ':') json_error(data);
                else { ++*p; mp_obj_dict_store(data, result, item, json_value(data, p, end)); }
                if (json_skip(data, p, end) != ',') break;
            }
            if (json_skip(data, p, end) != c + 2) json_error(data);
            ++*p;
            return result;
        }
        if (c == '"')
        {
            vstr_t v;
            vstr_init(data, &v, 8);
            for (s++; s < end && *s != '"'; s++)
            {
                if (*s != '\\') { vstr_add_byte(data, &v, *s); continue; }
                if (++s == end) break;
                int k = "b\bf\fn\nr\rt\t\"\"\\\\//"u8.IndexOf(*s), code = 0;
                if (*s == 'u' && end - s > 4) for (var i = 0; i < 4; i++) code = code * 16 + hex_digit_value(data, *++s);
                else if (k < 0 || k % 2 != 0) json_error(data);
                else code = "b\bf\fn\nr\rt\t\"\"\\\\//"u8[k + 1];
                vstr_add_char(data, &v, code);
            }
            if (s == end) json_error(data);
            *p = s + 1;
            return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &v);
        }
        var digits = s + (c == '-' ? 1 : 0);
        while (digits < end && *digits >= '0' && *digits <= '9') digits++;
        var rest = new ReadOnlySpan<byte>(s, (int)(end - s));
        var n = digits > s && (digits == end || (*digits != '.' && (*digits | 32) != 'e')) ? digits - s : rest.StartsWith("true"u8) || rest.StartsWith("null"u8) ? 4 : rest.StartsWith("false"u8) ? 5 : 0;
        if (n == 0) json_error(data);
        *p = s + n;
        return c == 't' ? mp_const_true(data) : c == 'f' ? mp_const_false(data) : c == 'n' ? mp_const_none(data) : mp_parse_num_integer(data, s, n, 10, null);
    }
    static int hex_digit_value(GlobalData* data, byte c)
    {
        if (unichar_isxdigit(data, c) == 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "non-hex digit found"u8));
        return (int)unichar_xdigit_value(data, c);
    }
}
