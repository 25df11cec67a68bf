/*
 * Lays out the str and bytes types, a run of method objects, one locals table shared by both
 * types, and a dict over that table for each type, all in a 1264-byte block.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objstr
    {
        /// 24 method objects of 24 bytes; one table: bytes uses entries 0-21, str 1-23.
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 1264)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_str;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_bytes;
            [FieldOffset(240)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp str_method_objs;
            /// <summary>
            /// The table takes the 384 bytes up to offset 1200, which is 16 bytes for each of the
            /// 24 methods.
            /// </summary>
            [FieldOffset(816)] public _mp_rom_map_elem_t str_locals_dict_table;
            [FieldOffset(1200)] public mp_obj_dict_t str_locals_dict;
            [FieldOffset(1232)] public mp_obj_dict_t bytes_locals_dict;
        }
    }
}
