/*
 * Lays out a 359-byte block at fixed offsets: a 120-byte type region at 0, a 176-byte table region
 * at 120, a 24-byte map region at 296, then three byte-marked regions.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objmodule
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 359)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public _mp_obj_type_t mp_type_module;

            [FieldOffset(120)]
            public _mp_rom_map_elem_t mp_builtin_module_table;

            [FieldOffset(296)]
            public CircuitPythonNative.AnonymousTypes.Struct10_i8_i8_i8_i8_i8_i8_i8_i8_i64__mp_map_elem_tp mp_builtin_module_map;

            /// <summary>
            /// Offsets 320 and 321 are adjacent, so this region is a single byte, while _str_1 then
            /// runs 24 bytes to 345.
            /// </summary>
            [FieldOffset(320)]
            public byte _str;

            [FieldOffset(321)]
            public byte _str_1;

            /// <summary>
            /// The last region runs from 345 to the declared size, 359, which is 14 bytes.
            /// </summary>
            [FieldOffset(345)]
            public byte _str_2;
        }
    }
}
