/*
 * Lays out a 408-byte block holding two function objects, a module with its table and map, a
 * version string and three tuple-like records.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modsys
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 408)]
        public struct ModuleData
        {
            /// <summary>
            /// Each of these 24-byte objects takes one slot, at 0 and 24.
            /// </summary>
            [FieldOffset(0)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp mp_sys_exit_obj;
            [FieldOffset(24)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp mp_sys_print_exception_obj;
            [FieldOffset(48)] public _mp_obj_module_t mp_module_sys;
            /// <summary>
            /// The table runs from 64 to 223, up to the map at 224.
            /// </summary>
            [FieldOffset(64)] public _mp_rom_map_elem_t mp_module_sys_globals_table;
            [FieldOffset(224)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_sys_globals;
            [FieldOffset(256)] public mp_obj_str_t version_obj;
            /// <summary>
            /// An eight-byte run at 288–295 sits between the string object and the first record.
            /// </summary>
            [FieldOffset(288)] public Byte _str;
            /// <summary>
            /// The three-pointer record fills 296–335, the two-pointer one 336–367, and the last
            /// 368–407.
            /// </summary>
            [FieldOffset(296)] public Struct3_s_mp_obj_type_tp_i64_a3i8p mp_sys_version_info_obj;
            [FieldOffset(336)] public Struct3_s_mp_obj_type_tp_i64_a2i8p mp_sys_implementation_obj;
            [FieldOffset(368)] public Struct3_s_mp_obj_type_tp_i64_a3i8p mp_sys_implementation_version_info_obj;
        }
    }
}
