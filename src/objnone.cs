/*
 * Reserves 138 bytes: the type in the first 120, an 8-byte object at 120, and two 5-byte regions
 * at 128 and 133.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objnone
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 138)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public _mp_obj_type_t mp_type_NoneType;

            [FieldOffset(120)]
            public _mp_obj_none_t mp_const_none_obj;

            [FieldOffset(128)]
            public byte _str;

            [FieldOffset(133)]
            public byte _str_1;
        }
    }
}
