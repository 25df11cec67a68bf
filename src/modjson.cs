using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modjson
    {
        /// <summary>
        /// The globals table spans 16 to 64, three entries.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 128)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_json;
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_json_globals_table;
            [FieldOffset(64)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_json_globals;
            [FieldOffset(96)] public _mp_obj_fun_builtin_fixed_t mod_json_dumps_obj;
            [FieldOffset(112)] public _mp_obj_fun_builtin_fixed_t mod_json_loads_obj;
        }
    }
}
