using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objstr
    {
        /// 16 method objects of 24 bytes; str and bytes share one table and one dict.
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 1032)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_str;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_bytes;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_str_it;
            [FieldOffset(360)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp str_method_objs;
            [FieldOffset(744)] public _mp_rom_map_elem_t str_locals_dict_table;
            [FieldOffset(1000)] public mp_obj_dict_t str_locals_dict;
        }
    }
}
