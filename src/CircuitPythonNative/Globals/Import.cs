using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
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
        (&m->mp_builtin_module_table)[0] = entry(MP_QSTR___main__, main);
        (&m->mp_builtin_module_table)[1] = entry(MP_QSTR_builtins, &data->modbuiltins.mp_module_builtins);
        var d = stackalloc mp_obj_dict_t[1];
        *(mp_map_t*)&m->mp_builtin_module_map = mp_init_fixed_dict(data, d, &m->mp_builtin_module_table, 2)->map;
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
    public static byte mp_obj_is_package(GlobalData* data, byte* module) => throw new NotImplementedException();
    public static byte* mp_import_name(GlobalData* data, long name, byte* fromlist, byte* level)
    {
        var m = mp_module_get(data, name);
        if (m == null) raise_msg(data, &data->objexcept.mp_type_ImportError, "no module named '%q'"u8, name);
        return m;
    }
    public static byte* mp_import_from(GlobalData* data, byte* module, long name)
    {
        var d = stackalloc byte*[2];
        mp_load_method_maybe(data, module, name, d);
        if (d[0] != null) return bind(data, d);
        return raise_msg(data, &data->objexcept.mp_type_ImportError, "cannot import name %q"u8, name);
    }
    public static void mp_import_all(GlobalData* data, byte* module)
    {
        var map = &((_mp_obj_module_t*)module)->globals->map;
        for (var i = 0; i < map->used; i++)
            if (mp_obj_is_qstr(map->table[i].key) && *qstr_str(data, MP_OBJ_QSTR_VALUE(map->table[i].key)) != '_') mp_store_name(data, MP_OBJ_QSTR_VALUE(map->table[i].key), map->table[i].value);
    }
    public static byte* mp_builtin___import__(GlobalData* data, long n_args, byte** args) => mp_import_name(data, mp_obj_str_get_qstr(data, args[0]), n_args > 3 ? args[3] : null, null);
    public static int mp_import_stat(GlobalData* data, byte* path) => throw new NotImplementedException();
}
