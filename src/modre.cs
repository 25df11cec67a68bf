using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modre
    {
        /// <summary>
        /// The globals table spans 16 to 80 (four entries); a pattern's locals two entries, a match's one.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 544)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_re;
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_re_globals_table;
            [FieldOffset(80)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_re_globals;
            [FieldOffset(112)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp mod_re_compile_obj;
            [FieldOffset(136)] public _mp_obj_fun_builtin_fixed_t re_match_obj;
            [FieldOffset(152)] public _mp_obj_fun_builtin_fixed_t re_search_obj;
            [FieldOffset(168)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp match_group_obj;
            [FieldOffset(192)] public _mp_obj_type_t re_type;
            [FieldOffset(312)] public _mp_obj_type_t match_type;
            [FieldOffset(432)] public _mp_rom_map_elem_t re_locals_dict_table;
            [FieldOffset(464)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp re_locals_dict;
            [FieldOffset(496)] public _mp_rom_map_elem_t match_locals_dict_table;
            [FieldOffset(512)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp match_locals_dict;
        }
    }
}
