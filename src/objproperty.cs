/*
 * Places a type, an argument table, a locals table and dictionary, and three function-object slots
 * into 312 bytes; each offset is the previous one plus the room left for that field, so the
 * regions touch but never overlap.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objproperty
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 312)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public _mp_obj_type_t mp_type_property;

            [FieldOffset(120)]
            public CircuitPythonNative.AnonymousTypes.Struct3_i16_i16_si8p property_make_new_allowed_args;

            [FieldOffset(184)]
            public _mp_rom_map_elem_t property_locals_dict_table;

            [FieldOffset(232)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp property_locals_dict;

            /// <summary>
            /// Getter, setter and deleter share one struct type and sit 16 bytes apart at 264, 280
            /// and 296, and 296 + 16 = 312 ends the block.
            /// </summary>
            [FieldOffset(264)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp property_getter_obj;

            [FieldOffset(280)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp property_setter_obj;

            [FieldOffset(296)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp property_deleter_obj;
        }
    }
}
