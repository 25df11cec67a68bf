using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objstr
    {
        /// <summary>
        /// The str and bytes types, their iterator type, the method objects (var functions of 24 bytes
        /// each, from 360 in the order of str_method_names) and one locals table of 24 entries at 936:
        /// bytes uses entries 0 to 21 (decode and the shared ones), str entries 1 to 23 (the shared
        /// ones, format and encode).
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 1384)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_str;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_bytes;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_str_it;
            [FieldOffset(360)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp str_method_objs;
            [FieldOffset(936)] public _mp_rom_map_elem_t str_locals_dict_table;
            [FieldOffset(1320)] public mp_obj_dict_t str_locals_dict;
            [FieldOffset(1352)] public mp_obj_dict_t bytes_locals_dict;
        }
    }
}
