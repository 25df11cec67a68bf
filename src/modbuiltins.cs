/*
 * The builtins module takes 2120 bytes: the module object at 0 and the table at 16, whose 77 × 16
 * bytes end at 1248. The 32-byte dict runs to 1280, then 35 × 24 = 840 bytes of function objects
 * reach 2120. The fields name only the first element of each run.
 */
using System.Runtime.InteropServices;
namespace CircuitPythonNative.Modules;
public static class modbuiltins
{
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 2120)]
    public struct ModuleData
    {
        [FieldOffset(0)] public _mp_obj_module_t mp_module_builtins;
        /// 77 entries of 16 bytes, then the dict, then 35 function objects of 24 bytes from 1280.
        [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_builtins_globals_table;
        [FieldOffset(1248)] public mp_obj_dict_t mp_module_builtins_globals;
        [FieldOffset(1280)] public CircuitPythonNative.AnonymousTypes.Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp mp_builtin___build_class___obj;
    }
}
