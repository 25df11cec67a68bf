/*
 * Places a module object, its globals table and the table's 32-byte map in one 112-byte block.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modio
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 112)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_io;
            /// <summary>
            /// The table spans offsets 16–79, 64 bytes in all.
            /// </summary>
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_io_globals_table;
            [FieldOffset(80)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_io_globals;
        }
    }
}
