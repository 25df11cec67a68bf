/*
 * Lays out a 603-byte block that mixes two type records, byte runs, a locals table with its map,
 * and four method objects at fixed offsets.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objgenerator
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 603)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_gen_wrap;
            /// <summary>
            /// _str spans 120–173 and _str_1 spans 174–207, up to the second type record.
            /// </summary>
            [FieldOffset(120)] public Byte _str;
            [FieldOffset(174)] public Byte _str_1;
            [FieldOffset(208)] public _mp_obj_type_t mp_type_gen_instance;
            [FieldOffset(328)] public Byte _str_2;
            /// <summary>
            /// The table fills offsets 360–423, ending where its 32-byte map begins.
            /// </summary>
            [FieldOffset(360)] public _mp_rom_map_elem_t gen_instance_locals_dict_table;
            [FieldOffset(424)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp gen_instance_locals_dict;
            /// <summary>
            /// A 16-byte object at 456, followed by a byte run from 472 to 503.
            /// </summary>
            [FieldOffset(456)] public Struct2_s_mp_obj_type_tp_sf1i8pi8pp gen_instance_close_obj;
            [FieldOffset(472)] public Byte _str_5;
            [FieldOffset(504)] public Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp gen_instance_send_obj;
            /// <summary>
            /// The 24-byte object fills 520–543, between the two 16-byte ones.
            /// </summary>
            [FieldOffset(520)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp gen_instance_throw_obj;
            [FieldOffset(544)] public Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp gen_instance_pend_throw_obj;
            /// <summary>
            /// The final run spans 560–602, 43 bytes.
            /// </summary>
            [FieldOffset(560)] public Byte _str_9;
        }
    }
}
