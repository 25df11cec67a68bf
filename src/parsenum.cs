/*
 * Splits 92 bytes into three byte-marked regions of 35, 27 and 30 bytes, each reached through the
 * address of its first byte.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class parsenum
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 92)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public byte _str;

            [FieldOffset(35)]
            public byte _str_1;

            [FieldOffset(62)]
            public byte _str_2;
        }
    }
}
