using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modbinascii
    {
        /// <summary>
        /// The globals table spans 16 to 96, five entries.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 200)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_binascii;
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_binascii_globals_table;
            [FieldOffset(96)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_binascii_globals;
            [FieldOffset(128)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp binascii_hexlify_obj;
            [FieldOffset(152)] public _mp_obj_fun_builtin_fixed_t binascii_unhexlify_obj;
            [FieldOffset(168)] public _mp_obj_fun_builtin_fixed_t binascii_a2b_base64_obj;
            [FieldOffset(184)] public _mp_obj_fun_builtin_fixed_t binascii_b2a_base64_obj;
        }
    }
}
