/*
 * Keeps the table of loaded modules and turns dotted import names into module objects. Each part
 * of a name is resolved in turn: first a loaded module, then a built-in one, and otherwise a
 * package directory or a .py file found on disk and run in the new module's globals. Each
 * submodule is stored as an attribute of its parent. When the attribute is absent, from-imports
 * fall back to importing a submodule. Modules print from their __name__ and __file__ globals and
 * read or write attributes directly in their globals map.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void init_module_table(GlobalData* data)
    {
        var m = &data->objmodule; var t = mp_init_type(data, &m->mp_type_module, MP_QSTR_module); t->print = &module_print; t->attr = &module_attr;
        store_static_str(&m->_str_1, "<module '%s' from '%s'>"u8); store_static_str(&m->_str_2, "<module '%s'>"u8);
        // The __main__ module object lives in the state block and uses the main dict as its
        // globals, so no heap allocation is needed.
        var main = &data->mp_state_ctx.module_main; *main = new _mp_obj_module_t { type = t, globals = &data->mp_state_ctx.dict_main };
        var e = &m->mp_builtin_module_table; e[0] = entry(MP_QSTR___main__, main); e[1] = entry(MP_QSTR_builtins, &data->modbuiltins.mp_module_builtins);
        // Built-in modules sit in a fixed two-entry map, which mp_module_get consults only after
        // the loaded modules dict.
        mp_map_init_fixed_table(data, (mp_map_t*)&m->mp_builtin_module_map, 2, (byte**)e);
    }
    static void module_print(GlobalData* data, mp_print_t* print, byte* o, int kind)
    {
        // A module with __file__ prints as <module 'name' from 'path'>; without it, as <module
        // 'name'>.
        var g = ((_mp_obj_module_t*)o)->globals; var f = dict_lookup(data, g, MP_QSTR___file__);
        mp_printf(data, print, f != null ? &data->objmodule._str_1 : &data->objmodule._str_2, (IntPtr)mp_obj_str_get_str(data, dict_lookup(data, g, MP_QSTR___name__)),
            (IntPtr)(f != null ? mp_obj_str_get_str(data, f) : null));
    }
    static void module_attr(GlobalData* data, byte* o, long attr, byte** d)
    {
        var map = &((_mp_obj_module_t*)o)->globals->map;
        // A null d[0] asks for a load; otherwise the value in d[1] is stored, or deleted when d[1]
        // is null. A fixed globals map is left unchanged, with d[0] still set.
        if (d[0] == null) d[0] = map_value(data, map, attr);
        else if (map->is_fixed == 0) map_attr_store(data, map, attr, d);
    }
    static void map_attr_store(GlobalData* data, mp_map_t* map, long attr, byte** d)
    {
        // d[0] is cleared only when the store or deletion happened; deleting a missing name finds
        // no entry and leaves d[0] as it was.
        var e = mp_map_lookup(data, map, MP_OBJ_NEW_QSTR(attr), d[1] == null ? MP_MAP_LOOKUP_REMOVE_IF_FOUND : MP_MAP_LOOKUP_ADD_IF_NOT_FOUND);
        if (e != null) { if (d[1] != null) e->value = d[1]; d[0] = null; }
    }
    public static byte* mp_obj_new_module(GlobalData* data, long module_name)
    {
        // A name that is already loaded returns the existing module, so the same name never gets a
        // second module object.
        var o = dict_lookup(data, &data->mp_state_ctx.mp_loaded_modules_dict, module_name);
        if (o != null) return o;
        var m = m_new_obj<_mp_obj_module_t>(data);
        *m = new _mp_obj_module_t { type = &data->objmodule.mp_type_module, globals = (mp_obj_dict_t*)mp_obj_dict_store(data, mp_obj_new_dict(data, 1), MP_OBJ_NEW_QSTR(MP_QSTR___name__), MP_OBJ_NEW_QSTR(module_name)) };
        // The new module's globals start with only __name__. Registering it before its code runs
        // means a nested import of the same name finds this object instead of loading the file
        // again.
        mp_module_register(data, module_name, (byte*)m); return (byte*)m;
    }
    public static mp_obj_dict_t* mp_obj_module_get_globals(GlobalData* data, byte* self_in) => ((_mp_obj_module_t*)self_in)->globals;
    public static void mp_obj_module_set_globals(GlobalData* data, byte* self_in, mp_obj_dict_t* globals) => ((_mp_obj_module_t*)self_in)->globals = globals;
    public static byte* mp_module_get(GlobalData* data, long module_name)
    {
        var m = dict_lookup(data, &data->mp_state_ctx.mp_loaded_modules_dict, module_name);
        // Loaded modules shadow built-in ones of the same name.
        return m != null ? m : map_value(data, (mp_map_t*)&data->objmodule.mp_builtin_module_map, module_name);
    }
    public static void mp_module_register(GlobalData* data, long qst, byte* module) => mp_obj_dict_store(data, (byte*)&data->mp_state_ctx.mp_loaded_modules_dict, MP_OBJ_NEW_QSTR(qst), module);
    public const int MP_IMPORT_STAT_NO_EXIST = 0, MP_IMPORT_STAT_DIR = 1, MP_IMPORT_STAT_FILE = 2;
    static byte* module_path(GlobalData* data, byte* m) => dict_lookup(data, ((_mp_obj_module_t*)m)->globals, MP_QSTR___path__);
    /// <summary>
    /// A module counts as a package exactly when its globals hold __path__.
    /// </summary>
    public static byte mp_obj_is_package(GlobalData* data, byte* module) => (byte)(module_path(data, module) != null ? 1 : 0);
    /// Absolute imports (level is not used): each part of a dotted name is a loaded or built-in module, or is loaded from a file.
    public static byte* mp_import_name(GlobalData* data, long name, byte* fromlist, byte* level)
    {
        byte* top = null, m = null, s = qstr_str(data, name);
        // The loop stops at each dot and at the end of the name; q is the dotted prefix so far and
        // s[b..e) its last part. For a.b.c it resolves a, then a.b, then a.b.c, binding b on a and
        // c on a.b.
        for (long e = 0, b = 0, len = qstr_len(data, name); e <= len; e++)
        {
            if (e < len && s[e] != '.') continue;
            var p = m; var q = qstr_from_strn(data, s, e);
            // A module found under its full prefix is reused; only a miss goes to the file system,
            // with the parent as base.
            if ((m = mp_module_get(data, q)) == null) m = load_module(data, q, s + b, e - b, p);
            if (p != null) mp_store_attr(data, p, qstr_from_strn(data, s + b, e - b), m);
            if (top == null) top = m; b = e + 1;
        }
        // Without a true fromlist the top module is returned, so import a.b.c yields a; with one,
        // the innermost module is returned.
        return fromlist == null || mp_obj_is_true(data, fromlist) == 0 ? top : m;
    }
    static int path_stat(GlobalData* data, vstr_t* p) => mp_import_stat(data, vstr_null_terminated_str(data, p));
    /// A package directory or a .py file in the current directory, or in the package of parent.
    static byte* load_module(GlobalData* data, long q, byte* c, long len, byte* parent)
    {
        // The path is the parent's __path__, a slash, then the last name part.
        vstr_t p; vstr_init(data, &p, 32); var dir = parent == null ? null : module_path(data, parent);
        if (dir != null) vstr_printf(data, &p, cstr("%s/"u8), (IntPtr)mp_obj_str_get_str(data, dir));
        vstr_add_strn(data, &p, c, len);
        var st = path_stat(data, &p);
        // A directory is preferred: x is tried before x.py.
        if (st != MP_IMPORT_STAT_DIR) { vstr_add_str(data, &p, cstr(".py"u8)); st = path_stat(data, &p); }
        // A submodule of a module without __path__ is an error even when a matching file exists.
        if (st == MP_IMPORT_STAT_NO_EXIST || parent != null && dir == null) raise_msg(data, &data->objexcept.mp_type_ImportError, "no module named '%q'"u8, q);
        var m = mp_obj_new_module(data, q);
        if (st == MP_IMPORT_STAT_DIR)
        {
            // A package records its directory as __path__ so its submodules resolve inside it. A
            // package directory with no __init__.py file is returned without running any code.
            mp_store_attr(data, m, MP_QSTR___path__, mp_obj_new_str(data, p.buf, p.len)); vstr_add_str(data, &p, cstr("/__init__.py"u8));
            if (path_stat(data, &p) != MP_IMPORT_STAT_FILE) return m;
        }
        // __file__ is set before the code runs, and the module globals serve as both globals and
        // locals.
        mp_store_attr(data, m, MP_QSTR___file__, mp_obj_new_str(data, p.buf, p.len)); var g = ((_mp_obj_module_t*)m)->globals;
        mp_parse_compile_execute(data, mp_lexer_new_from_file(data, vstr_null_terminated_str(data, &p)), MP_PARSE_FILE_INPUT, g, g);
        return m;
    }
    public static byte* mp_import_from(GlobalData* data, byte* module, long name)
    {
        var d = stackalloc byte*[2]; mp_load_method_maybe(data, module, name, d);
        if (d[0] != null) return bind(data, d);
        // If the attribute is missing but the module is a package, the name may be a submodule not
        // yet imported. In that case package.name is imported with a true fromlist, so the
        // submodule itself comes back.
        if (module_path(data, module) == null) raise_msg(data, &data->objexcept.mp_type_ImportError, "cannot import name %q"u8, name);
        vstr_t s; vstr_init(data, &s, 32); vstr_printf(data, &s, cstr("%q.%q"u8), mp_obj_str_get_qstr(data, mp_load_attr(data, module, MP_QSTR___name__)), name);
        return mp_import_name(data, qstr_from_strn(data, s.buf, s.len), mp_const_true(data), null);
    }
    public static void mp_import_all(GlobalData* data, byte* module)
    {
        var map = &((_mp_obj_module_t*)module)->globals->map;
        // Keys that are not qstrs, and names starting with an underscore, are not copied.
        for (var e = map->table; e < map->table + map->used; e++)
            if (mp_obj_is_qstr(e->key) && *qstr_str(data, MP_OBJ_QSTR_VALUE(e->key)) != '_') mp_store_name(data, MP_OBJ_QSTR_VALUE(e->key), e->value);
    }
    /// <summary>
    /// Only the name and an optional fourth argument, the fromlist, are used.
    /// </summary>
    public static byte* mp_builtin___import__(GlobalData* data, long n_args, byte** args) => mp_import_name(data, mp_obj_str_get_qstr(data, args[0]), n_args > 3 ? args[3] : null, null);
    public static int mp_import_stat(GlobalData* data, byte* path)
    {
        // The path bytes become a .NET string, checked with Directory.Exists first and then
        // File.Exists.
        var s = new string((sbyte*)path); return Directory.Exists(s) ? MP_IMPORT_STAT_DIR : File.Exists(s) ? MP_IMPORT_STAT_FILE : MP_IMPORT_STAT_NO_EXIST;
    }
}
