/*
 * Lays out one 502-byte block whose fields sit at fixed offsets. Single Byte fields only mark
 * where a byte run starts; each run ends where the next field's offset begins.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class _frozen_mpy
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 502)]
        public struct ModuleData
        {
            /// <summary>
            /// _str spans offsets 0–42, since _str_1 starts at 43.
            /// </summary>
            [FieldOffset(0)] public Byte _str;
            [FieldOffset(43)] public Byte _str_1;
            [FieldOffset(49)] public Byte _str_2;
            /// <summary>
            /// The 56-byte pool header fills 56–111, ending exactly where the bytecode run begins
            /// at 112.
            /// </summary>
            [FieldOffset(56)] public Struct5__qstr_pool_tp_i64_i64_i64_a3i8p mp_qstr_frozen_const_pool;
            [FieldOffset(112)] public Byte bytecode_data_circuitpython_ports_dotnet_frozentest__lt_module_gt_;
            [FieldOffset(208)] public unsafe Byte* const_table_data_circuitpython_ports_dotnet_frozentest__lt_module_gt_;
            /// <summary>
            /// This 32-byte record fills offsets 232–263, up to the names run at 264.
            /// </summary>
            [FieldOffset(232)] public Struct4_i8_i8_i8_sanona8i8 raw_code_circuitpython_ports_dotnet_frozentest__lt_module_gt_;
            [FieldOffset(264)] public Byte mp_frozen_mpy_names;
            [FieldOffset(312)] public unsafe mp_raw_code_t* mp_frozen_mpy_content;
            /// <summary>
            /// Each string object takes a 32-byte slot, at 320, 352 and 384.
            /// </summary>
            [FieldOffset(320)] public mp_obj_str_t const_obj_circuitpython_ports_dotnet_frozentest__lt_module_gt__0;
            [FieldOffset(352)] public mp_obj_str_t const_obj_circuitpython_ports_dotnet_frozentest__lt_module_gt__1;
            [FieldOffset(384)] public mp_obj_str_t const_obj_circuitpython_ports_dotnet_frozentest__lt_module_gt__2;
            [FieldOffset(416)] public Byte _str_3;
            [FieldOffset(451)] public Byte _str_4;
            /// <summary>
            /// The final run covers 490–501.
            /// </summary>
            [FieldOffset(490)] public Byte _str_5;
        }
    }
}
