using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class moderrno
    {
        /// <summary>
        /// The globals table spans 16 to 240 (fourteen entries); errorcode maps the twelve numbers to their names.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 496)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_errno;
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_errno_globals_table;
            [FieldOffset(240)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_errno_globals;
            [FieldOffset(272)] public _mp_rom_map_elem_t errorcode_table;
            [FieldOffset(464)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_errno_dict;
        }
    }
}
