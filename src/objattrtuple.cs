/*
 * Four short byte runs in an 11-byte block, at offsets 0–1, 2–4, 5–8 and 9–10.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objattrtuple
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 11)]
        public struct ModuleData
        {
            [FieldOffset(0)] public Byte _str;
            [FieldOffset(2)] public Byte _str_1;
            [FieldOffset(5)] public Byte _str_2;
            [FieldOffset(9)] public Byte _str_3;
        }
    }
}
