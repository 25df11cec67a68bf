/*
 * Reserves 7 bytes whose only named field is the first, so the other six are reached through its
 * address.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class scope
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 7)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public byte scope_simple_name_table;
        }
    }
}
