/*
 * Reserves a 17-byte explicit-layout block whose single named field, _str, begins the byte run.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class emitglue
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 17)]
        public struct ModuleData
        {
            [FieldOffset(0)] public Byte _str;
        }
    }
}
