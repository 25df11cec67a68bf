/*
 * Reserves 2 bytes and names only the first, so the second is reachable only through that field's
 * address.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class stdout_helpers
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 2)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public byte _str;
        }
    }
}
