/*
 * Reserves a 13-byte explicit-layout block; _str at offset 0 is the start of the whole run.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class binary
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 13)]
        public struct ModuleData
        {
            [FieldOffset(0)] public Byte _str;
        }
    }
}
