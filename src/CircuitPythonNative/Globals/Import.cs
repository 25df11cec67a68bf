using System;
using System.IO;
using System.Runtime.InteropServices;
namespace CircuitPythonNative;
/// Search: loaded, built-in, frozen (top level), then a package dir or .py file in the current dir or sys.path (submodules: __path__).
public static unsafe partial class Globals
{
    public const int MP_IMPORT_STAT_NO_EXIST = 0, MP_IMPORT_STAT_DIR = 1, MP_IMPORT_STAT_FILE = 2;
    static void init_module_table(GlobalData* data)
    {
        var m = &data->objmodule;
        var t = mp_init_type(data, &m->mp_type_module, MP_QSTR_module);
        t->print = &module_print; t->attr = &module_attr;
        "<module '%s' from '%s'>"u8.CopyTo(new Span<byte>(&m->_str_1, 24));
        "<module '%s'>"u8.CopyTo(new Span<byte>(&m->_str_2, 14));
        var main = &data->mp_state_ctx.module_main;
        main->type = t;
        main->globals = &data->mp_state_ctx.dict_main;
        var q = stackalloc long[] { MP_QSTR___main__, MP_QSTR_builtins, MP_QSTR_micropython, MP_QSTR_sys, MP_QSTR_io, MP_QSTR_collections, MP_QSTR_binascii, MP_QSTR_re, MP_QSTR_json, MP_QSTR_errno, MP_QSTR_gc };
        var v = stackalloc _mp_obj_module_t*[] { main, &data->modbuiltins.mp_module_builtins, &data->modmicropython.mp_module_micropython, &data->modsys.mp_module_sys,
            &data->modio.mp_module_io, &data->modcollections.mp_module_collections, &data->modbinascii.mp_module_binascii, &data->modre.mp_module_re,
            &data->modjson.mp_module_json, &data->moderrno.mp_module_errno, &data->modgc.mp_module_gc };
        for (var i = 0; i < 11; i++) (&m->mp_builtin_module_table)[i] = entry(q[i], v[i]);
        var d = stackalloc mp_obj_dict_t[1];
        *(mp_map_t*)&m->mp_builtin_module_map = mp_init_fixed_dict(data, d, &m->mp_builtin_module_table, 11)->map;
    }
    static void module_print(GlobalData* data, mp_print_t* print, byte* o, int kind)
    {
        var g = ((_mp_obj_module_t*)o)->globals;
        var f = dict_lookup(data, g, MP_QSTR___file__);
        mp_printf(data, print, f != null ? &data->objmodule._str_1 : &data->objmodule._str_2, (IntPtr)mp_obj_str_get_str(data, dict_lookup(data, g, MP_QSTR___name__)),
            (IntPtr)(f != null ? mp_obj_str_get_str(data, f) : null));
    }
    static void module_attr(GlobalData* data, byte* o, long attr, byte** d)
    {
        var map = &((_mp_obj_module_t*)o)->globals->map;
        if (d[0] == null) d[0] = map_value(data, map, attr);
        else if (map->is_fixed == 0) map_attr_store(data, map, attr, d);
    }
    static void map_attr_store(GlobalData* data, mp_map_t* map, long attr, byte** d)
    {
        var e = mp_map_lookup(data, map, MP_OBJ_NEW_QSTR(attr), d[1] == null ? MP_MAP_LOOKUP_REMOVE_IF_FOUND : MP_MAP_LOOKUP_ADD_IF_NOT_FOUND);
        if (e != null && d[1] != null) e->value = d[1];
        if (e != null) d[0] = null;
    }
    public static byte* mp_obj_new_module(GlobalData* data, long module_name)
    {
        var o = (_mp_obj_module_t*)dict_lookup(data, &data->mp_state_ctx.mp_loaded_modules_dict, module_name);
        if (o != null) return (byte*)o;
        o = m_new_obj<_mp_obj_module_t>(data);
        o->type = &data->objmodule.mp_type_module;
        o->globals = (mp_obj_dict_t*)mp_obj_new_dict(data, 1);
        module_store(data, (byte*)o, MP_QSTR___name__, MP_OBJ_NEW_QSTR(module_name));
        mp_module_register(data, module_name, (byte*)o);
        return (byte*)o;
    }
    static void module_store(GlobalData* data, byte* m, long q, byte* v) => mp_obj_dict_store(data, (byte*)((_mp_obj_module_t*)m)->globals, MP_OBJ_NEW_QSTR(q), v);
    public static mp_obj_dict_t* mp_obj_module_get_globals(GlobalData* data, byte* self_in) => ((_mp_obj_module_t*)self_in)->globals;
    public static void mp_obj_module_set_globals(GlobalData* data, byte* self_in, mp_obj_dict_t* globals) => ((_mp_obj_module_t*)self_in)->globals = globals;
    public static byte* mp_module_get(GlobalData* data, long module_name)
    {
        var m = dict_lookup(data, &data->mp_state_ctx.mp_loaded_modules_dict, module_name);
        return m != null ? m : map_value(data, (mp_map_t*)&data->objmodule.mp_builtin_module_map, module_name);
    }
    public static void mp_module_register(GlobalData* data, long qst, byte* module) => mp_obj_dict_store(data, (byte*)&data->mp_state_ctx.mp_loaded_modules_dict, MP_OBJ_NEW_QSTR(qst), module);
    static byte* module_path(GlobalData* data, byte* m) => dict_lookup(data, ((_mp_obj_module_t*)m)->globals, MP_QSTR___path__);
    public static byte mp_obj_is_package(GlobalData* data, byte* module) => (byte)(module_path(data, module) != null ? 1 : 0);
    /// level is not used (absolute imports only).
    public static byte* mp_import_name(GlobalData* data, long name, byte* fromlist, byte* level)
    {
        byte* top = null, m = null, s = qstr_str(data, name);
        for (long e = 0, b = 0, len = qstr_len(data, name); e <= len; e++)
        {
            if (e < len && s[e] != '.') continue;
            var p = m;
            var q = qstr_from_strn(data, s, e);
            m = mp_module_get(data, q);
            if (m == null) m = load_module(data, q, s + b, e - b, p);
            if (p != null) mp_store_attr(data, p, qstr_from_strn(data, s + b, e - b), m);
            if (top == null) top = m;
            b = e + 1;
        }
        return fromlist == null || mp_obj_is_true(data, fromlist) == 0 ? top : m;
    }
    /// Fills path with dir/name (dir/name.py for a file).
    static int stat_module(GlobalData* data, vstr_t* path, byte* dir, long dir_len, byte* c, long len)
    {
        path->len = 0;
        vstr_add_strn(data, path, dir, dir_len);
        if (dir_len > 0) vstr_add_byte(data, path, (byte)'/');
        vstr_add_strn(data, path, c, len);
        if (path_stat(data, path) == MP_IMPORT_STAT_DIR) return MP_IMPORT_STAT_DIR;
        vstr_add_str(data, path, cstr(".py"u8));
        return path_stat(data, path) == MP_IMPORT_STAT_FILE ? MP_IMPORT_STAT_FILE : 0;
    }
    static int path_stat(GlobalData* data, vstr_t* p) => mp_import_stat(data, vstr_null_terminated_str(data, p));
    static byte* load_module(GlobalData* data, long q, byte* c, long len, byte* parent)
    {
        byte* code;
        _mp_obj_module_t* m;
        if (parent == null && mp_find_frozen_module(data, c, len, &code) == MP_FROZEN_MPY)
        {
            m = (_mp_obj_module_t*)mp_obj_new_module(data, q);
            execute(data, null, MP_PARSE_FILE_INPUT, (mp_raw_code_t*)code, m->globals, m->globals);
            return (byte*)m;
        }
        vstr_t p;
        vstr_init(data, &p, 32);
        var sp = &data->mp_state_ctx.mp_sys_path_obj;
        var pp = parent == null ? null : module_path(data, parent);
        int st = 0;
        long dl = 0;
        for (long i = -1; st == 0 && i < (parent == null ? sp->len : pp != null ? 0 : -1); i++)
            st = stat_module(data, &p, parent != null ? mp_obj_str_get_data(data, pp, &dl) : i < 0 ? &data->objmodule._str : mp_obj_str_get_data(data, sp->items[i], &dl), dl, c, len);
        if (st == 0) raise_msg(data, &data->objexcept.mp_type_ImportError, "no module named '%q'"u8, q);
        m = (_mp_obj_module_t*)mp_obj_new_module(data, q);
        if (st == MP_IMPORT_STAT_DIR)
        {
            module_store(data, (byte*)m, MP_QSTR___path__, MP_OBJ_NEW_QSTR(qstr_from_strn(data, p.buf, p.len)));
            vstr_add_str(data, &p, cstr("/__init__.py"u8));
            if (path_stat(data, &p) != MP_IMPORT_STAT_FILE) return (byte*)m;
        }
        module_store(data, (byte*)m, MP_QSTR___file__, MP_OBJ_NEW_QSTR(qstr_from_strn(data, p.buf, p.len)));
        execute(data, mp_lexer_new_from_file(data, vstr_null_terminated_str(data, &p)), MP_PARSE_FILE_INPUT, null, m->globals, m->globals);
        return (byte*)m;
    }
    public static byte* mp_import_from(GlobalData* data, byte* module, long name)
    {
        var d = stackalloc byte*[2];
        mp_load_method_maybe(data, module, name, d);
        if (d[0] != null) return bind(data, d);
        if (!mp_obj_is_type(module, &data->objmodule.mp_type_module) || mp_obj_is_package(data, module) == 0) raise_msg(data, &data->objexcept.mp_type_ImportError, "cannot import name %q"u8, name);
        vstr_t s;
        mp_print_t p;
        vstr_init_print(data, &s, 32, &p);
        mp_printf(data, &p, cstr("%q.%q"u8), mp_obj_str_get_qstr(data, dict_lookup(data, ((_mp_obj_module_t*)module)->globals, MP_QSTR___name__)), name);
        return mp_import_name(data, qstr_from_strn(data, s.buf, s.len), mp_const_true(data), null);
    }
    public static void mp_import_all(GlobalData* data, byte* module)
    {
        var map = &((_mp_obj_module_t*)module)->globals->map;
        for (var i = 0; i < map->used; i++)
            if (mp_obj_is_qstr(map->table[i].key) && *qstr_str(data, MP_OBJ_QSTR_VALUE(map->table[i].key)) != '_') mp_store_name(data, MP_OBJ_QSTR_VALUE(map->table[i].key), map->table[i].value);
    }
    public static byte* mp_builtin___import__(GlobalData* data, long n_args, byte** args) => mp_import_name(data, mp_obj_str_get_qstr(data, args[0]), n_args > 3 ? args[3] : null, null);
    public static int mp_import_stat(GlobalData* data, byte* path)
    {
        var s = Marshal.PtrToStringUTF8((IntPtr)path);
        return Directory.Exists(s) ? MP_IMPORT_STAT_DIR : File.Exists(s) ? MP_IMPORT_STAT_FILE : MP_IMPORT_STAT_NO_EXIST;
    }
}
