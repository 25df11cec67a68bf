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
        var type = mp_init_type(data, &m->mp_type_module, MP_QSTR_module);
        type->print = &module_print; type->attr = &module_attr;
        "<module '%s' from '%s'>"u8.CopyTo(new Span<byte>(&m->_str_1, 24));
        "<module '%s'>"u8.CopyTo(new Span<byte>(&m->_str_2, 14));
        var main = &data->mp_state_ctx.module_main;
        main->type = type;
        main->globals = &data->mp_state_ctx.dict_main;
        var names = stackalloc long[] { MP_QSTR___main__, MP_QSTR_builtins, MP_QSTR_micropython, MP_QSTR_sys, MP_QSTR_io, MP_QSTR_collections,
            MP_QSTR_binascii, MP_QSTR_re, MP_QSTR_json, MP_QSTR_errno, MP_QSTR_gc };
        var modules = stackalloc _mp_obj_module_t*[] { main, &data->modbuiltins.mp_module_builtins, &data->modmicropython.mp_module_micropython,
            &data->modsys.mp_module_sys, &data->modio.mp_module_io, &data->modcollections.mp_module_collections, &data->modbinascii.mp_module_binascii,
            &data->modre.mp_module_re, &data->modjson.mp_module_json, &data->moderrno.mp_module_errno, &data->modgc.mp_module_gc };
        for (var i = 0; i < 11; i++) (&m->mp_builtin_module_table)[i] = entry(names[i], modules[i]);
        var dict = stackalloc mp_obj_dict_t[1];
        *(mp_map_t*)&m->mp_builtin_module_map = mp_init_fixed_dict(data, dict, &m->mp_builtin_module_table, 11)->map;
    }
    static void module_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        var globals = ((_mp_obj_module_t*)self_in)->globals;
        var file = dict_lookup(data, globals, MP_QSTR___file__);
        mp_printf(data, print, file != null ? &data->objmodule._str_1 : &data->objmodule._str_2, (IntPtr)mp_obj_str_get_str(data, dict_lookup(data, globals, MP_QSTR___name__)),
            (IntPtr)(file != null ? mp_obj_str_get_str(data, file) : null));
    }
    static void module_attr(GlobalData* data, byte* self_in, long attr, byte** dest)
    {
        var map = &((_mp_obj_module_t*)self_in)->globals->map;
        if (dest[0] == null) dest[0] = map_value(data, map, attr);
        else if (map->is_fixed == 0) map_attr_store(data, map, attr, dest);
    }
    static void map_attr_store(GlobalData* data, mp_map_t* map, long attr, byte** dest)
    {
        var elem = mp_map_lookup(data, map, MP_OBJ_NEW_QSTR(attr), dest[1] == null ? MP_MAP_LOOKUP_REMOVE_IF_FOUND : MP_MAP_LOOKUP_ADD_IF_NOT_FOUND);
        if (elem != null && dest[1] != null) elem->value = dest[1];
        if (elem != null) dest[0] = null;
    }
    public static byte* mp_obj_new_module(GlobalData* data, long module_name)
    {
        var o = (_mp_obj_module_t*)dict_lookup(data, &data->mp_state_ctx.mp_loaded_modules_dict, module_name);
        if (o != null) return (byte*)o;
        o = m_new_obj<_mp_obj_module_t>(data);
        o->type = &data->objmodule.mp_type_module;
        o->globals = (mp_obj_dict_t*)mp_obj_new_dict(data, 1);
        mp_obj_dict_store(data, (byte*)o->globals, MP_OBJ_NEW_QSTR(MP_QSTR___name__), MP_OBJ_NEW_QSTR(module_name));
        mp_module_register(data, module_name, (byte*)o);
        return (byte*)o;
    }
    public static mp_obj_dict_t* mp_obj_module_get_globals(GlobalData* data, byte* self_in) => ((_mp_obj_module_t*)self_in)->globals;
    public static void mp_obj_module_set_globals(GlobalData* data, byte* self_in, mp_obj_dict_t* globals) => ((_mp_obj_module_t*)self_in)->globals = globals;
    public static byte* mp_module_get(GlobalData* data, long module_name)
    {
        var loaded = dict_lookup(data, &data->mp_state_ctx.mp_loaded_modules_dict, module_name);
        return loaded != null ? loaded : map_value(data, (mp_map_t*)&data->objmodule.mp_builtin_module_map, module_name);
    }
    public static void mp_module_register(GlobalData* data, long qst, byte* module) =>
        mp_obj_dict_store(data, (byte*)&data->mp_state_ctx.mp_loaded_modules_dict, MP_OBJ_NEW_QSTR(qst), module);
    public static byte mp_obj_is_package(GlobalData* data, byte* module) => (byte)(dict_lookup(data, ((_mp_obj_module_t*)module)->globals, MP_QSTR___path__) != null ? 1 : 0);
    static void raise_no_module(GlobalData* data, long name) => raise_msg(data, &data->objexcept.mp_type_ImportError, "no module named '%q'"u8, name);
    /// level is not used (absolute imports only).
    public static byte* mp_import_name(GlobalData* data, long name, byte* fromlist, byte* level)
    {
        byte* top = null, module = null, full = qstr_str(data, name);
        for (long end = 0, start = 0, len = qstr_len(data, name); end <= len; end++)
        {
            if (end < len && full[end] != '.') continue;
            var parent = module;
            var q = qstr_from_strn(data, full, end);
            module = mp_module_get(data, q);
            if (module == null) module = load_module(data, q, full + start, end - start, parent);
            if (parent != null) mp_store_attr(data, parent, qstr_from_strn(data, full + start, end - start), module);
            if (top == null) top = module;
            start = end + 1;
        }
        return fromlist == null || mp_obj_is_true(data, fromlist) == 0 ? top : module;
    }
    static int stat_module(GlobalData* data, vstr_t* path, byte* dir, long dir_len, byte* component, long len)
    {
        path->len = 0;
        vstr_add_strn(data, path, dir, dir_len);
        if (dir_len > 0) vstr_add_byte(data, path, (byte)'/');
        vstr_add_strn(data, path, component, len);
        if (mp_import_stat(data, vstr_null_terminated_str(data, path)) == MP_IMPORT_STAT_DIR) return MP_IMPORT_STAT_DIR;
        vstr_add_str(data, path, cstr(".py"u8));
        return mp_import_stat(data, vstr_null_terminated_str(data, path)) == MP_IMPORT_STAT_FILE ? MP_IMPORT_STAT_FILE : MP_IMPORT_STAT_NO_EXIST;
    }
    static byte* load_module(GlobalData* data, long q, byte* component, long len, byte* parent)
    {
        vstr_t path;
        vstr_init(data, &path, 32);
        int stat = MP_IMPORT_STAT_NO_EXIST;
        long dir_len = 0;
        byte* content;
        if (parent != null)
        {
            var package_path = dict_lookup(data, ((_mp_obj_module_t*)parent)->globals, MP_QSTR___path__);
            if (package_path != null) stat = stat_module(data, &path, mp_obj_str_get_data(data, package_path, &dir_len), dir_len, component, len);
        }
        else if (mp_find_frozen_module(data, component, len, &content) == MP_FROZEN_MPY)
        {
            var frozen = (_mp_obj_module_t*)mp_obj_new_module(data, q);
            execute(data, null, MP_PARSE_FILE_INPUT, (mp_raw_code_t*)content, frozen->globals, frozen->globals);
            return (byte*)frozen;
        }
        var sys_path = &data->mp_state_ctx.mp_sys_path_obj;
        for (long i = -1; parent == null && i < sys_path->len && stat == MP_IMPORT_STAT_NO_EXIST; i++)
            stat = stat_module(data, &path, i < 0 ? &data->objmodule._str : mp_obj_str_get_data(data, sys_path->items[i], &dir_len), i < 0 ? 0 : dir_len, component, len);
        if (stat == MP_IMPORT_STAT_NO_EXIST) raise_no_module(data, q);
        var module = (_mp_obj_module_t*)mp_obj_new_module(data, q);
        if (stat == MP_IMPORT_STAT_DIR)
        {
            mp_obj_dict_store(data, (byte*)module->globals, MP_OBJ_NEW_QSTR(MP_QSTR___path__), MP_OBJ_NEW_QSTR(qstr_from_strn(data, path.buf, path.len)));
            vstr_add_str(data, &path, cstr("/__init__.py"u8));
            if (mp_import_stat(data, vstr_null_terminated_str(data, &path)) != MP_IMPORT_STAT_FILE) return (byte*)module;
        }
        mp_obj_dict_store(data, (byte*)module->globals, MP_OBJ_NEW_QSTR(MP_QSTR___file__), MP_OBJ_NEW_QSTR(qstr_from_strn(data, path.buf, path.len)));
        execute(data, mp_lexer_new_from_file(data, vstr_null_terminated_str(data, &path)), MP_PARSE_FILE_INPUT, null, module->globals, module->globals);
        return (byte*)module;
    }
    public static byte* mp_import_from(GlobalData* data, byte* module, long name)
    {
        var dest = stackalloc byte*[2];
        mp_load_method_maybe(data, module, name, dest);
        if (dest[0] != null) return dest[1] == null ? dest[0] : mp_obj_new_bound_meth(data, dest[0], dest[1]);
        if (!mp_obj_is_type(module, &data->objmodule.mp_type_module) || mp_obj_is_package(data, module) == 0)
            raise_msg(data, &data->objexcept.mp_type_ImportError, "cannot import name %q"u8, name);
        vstr_t full;
        vstr_init(data, &full, 32);
        vstr_add_str(data, &full, mp_obj_str_get_str(data, dict_lookup(data, ((_mp_obj_module_t*)module)->globals, MP_QSTR___name__)));
        vstr_add_byte(data, &full, (byte)'.');
        vstr_add_str(data, &full, qstr_str(data, name));
        return mp_import_name(data, qstr_from_strn(data, full.buf, full.len), mp_const_true(data), MP_OBJ_NEW_SMALL_INT(0));
    }
    public static void mp_import_all(GlobalData* data, byte* module)
    {
        var map = &((_mp_obj_module_t*)module)->globals->map;
        for (var i = 0; i < map->used; i++)
            if (mp_obj_is_qstr(map->table[i].key) && *qstr_str(data, MP_OBJ_QSTR_VALUE(map->table[i].key)) != '_') mp_store_name(data, MP_OBJ_QSTR_VALUE(map->table[i].key), map->table[i].value);
    }
    public static byte* mp_builtin___import__(GlobalData* data, long n_args, byte** args) =>
        mp_import_name(data, mp_obj_str_get_qstr(data, args[0]), n_args > 3 ? args[3] : mp_const_none(data), n_args > 4 ? args[4] : MP_OBJ_NEW_SMALL_INT(0));
    public static int mp_import_stat(GlobalData* data, byte* path)
    {
        var name = Marshal.PtrToStringUTF8((IntPtr)path);
        return Directory.Exists(name) ? MP_IMPORT_STAT_DIR : File.Exists(name) ? MP_IMPORT_STAT_FILE : MP_IMPORT_STAT_NO_EXIST;
    }
}
