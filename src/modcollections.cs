/*
 * Groups a module object, its globals table and the map that wraps that table into one 80-byte
 * block at fixed offsets.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modcollections
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 80)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_collections;
            /// <summary>
            /// The table occupies offsets 16–47, ending where the 32-byte map begins.
            /// </summary>
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_collections_globals_table;
            [FieldOffset(48)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_collections_globals;
        }
    }
}
