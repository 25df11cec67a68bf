/*
 * Packs a module object, its globals table and map, and three function objects into one 184-byte
 * block at set offsets.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modmicropython
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 184)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_micropython;
            /// <summary>
            /// The table fills offsets 16–95, up to the map at 96.
            /// </summary>
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_micropython_globals_table;
            [FieldOffset(96)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_micropython_globals;
            /// <summary>
            /// Two fixed-arity function objects of 16 bytes each sit at 128 and 144.
            /// </summary>
            [FieldOffset(128)] public _mp_obj_fun_builtin_fixed_t mp_micropython_heap_lock_obj;
            [FieldOffset(144)] public _mp_obj_fun_builtin_fixed_t mp_micropython_heap_unlock_obj;
            /// <summary>
            /// This 24-byte object fills offsets 160–183, the end of the block.
            /// </summary>
            [FieldOffset(160)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp mp_micropython_opt_level_obj;
        }
    }
}
