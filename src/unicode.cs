/*
 * Declares a 128-byte struct whose only named field is its first byte.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules;

public static class unicode
{
    [StructLayout(LayoutKind.Explicit, Size = 128, Pack = 8)]
    public struct ModuleData
    {
        [FieldOffset(0)]
        public byte attr;
    }
}
