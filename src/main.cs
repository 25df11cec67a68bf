/*
 * main's state takes 4194320 bytes: stack_top at offset 0, then heap from offset 16 with 4194304
 * bytes.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class main
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 4194320)]
        public struct ModuleData
        {
            [FieldOffset(0)] public unsafe byte* stack_top;
            [FieldOffset(16)] public byte heap;
        }
    }
}
