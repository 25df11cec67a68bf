/*
 * Reserves exactly 120 bytes, all of them for one type field at offset 0, with nothing after it.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objpolyiter
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 120)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public _mp_obj_type_t mp_type_polymorph_iter;
        }
    }
}
