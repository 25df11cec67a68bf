using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    /// <summary>
    /// The program's own static data: the top of the native stack that a collection scans up to,
    /// and the region that main gives to gc_init (4 MiB).
    /// </summary>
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
