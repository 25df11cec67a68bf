/*
 * Reserves a 15-byte explicit-layout block whose only named field, _str, marks offset 0 of the
 * run.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class abort_
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 15)]
        public struct ModuleData
        {
            [FieldOffset(0)] public Byte _str;
        }
    }
}
