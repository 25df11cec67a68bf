using System.Runtime.InteropServices;
namespace CircuitPythonNative.Modules;
public static class modbuiltins
{
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 1960)]
    public struct ModuleData
    {
        [FieldOffset(0)] public _mp_obj_module_t mp_module_builtins;
        /// 78 entries of 16 bytes, up to the dict at 1264.
        [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_builtins_globals_table;
        [FieldOffset(1264)] public mp_obj_dict_t mp_module_builtins_globals;
        /// The function objects: 22 of fixed arity (16 bytes each) from 1296, then 13 of variable arity (24 bytes each) from 1648.
        [FieldOffset(1296)] public _mp_obj_fun_builtin_fixed_t mp_builtin_fixed_objs;
        [FieldOffset(1648)] public CircuitPythonNative.AnonymousTypes.Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp mp_builtin___build_class___obj;
    }
}
