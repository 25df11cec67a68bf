/*
 * Splits 42 bytes into two regions, 19 bytes from offset 0 and 23 bytes from offset 19.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class sequence
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 42)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public byte _str;

            [FieldOffset(19)]
            public byte _str_1;
        }
    }
}
