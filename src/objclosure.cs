/*
 * Holds one 120-byte _mp_obj_type_t at offset 0, which fills the whole block.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objclosure
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 120)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t closure_type;
        }
    }
}
