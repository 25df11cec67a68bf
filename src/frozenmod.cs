/*
 * Reserves a 9-byte explicit-layout block; _str marks offset 0, and Size holds the remaining eight
 * bytes.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class frozenmod
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 9)]
        public struct ModuleData
        {
            [FieldOffset(0)] public Byte _str;
        }
    }
}
