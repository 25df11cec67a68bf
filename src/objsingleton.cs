/*
 * Reserves 139 bytes: a 120-byte type region, a 16-byte ellipsis object at 120, and a 3-byte
 * region at 136 that only its first byte names.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objsingleton
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 139)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public _mp_obj_type_t mp_type_singleton;

            [FieldOffset(120)]
            public _mp_obj_singleton_t mp_const_ellipsis_obj;

            [FieldOffset(136)]
            public byte _str;
        }
    }
}
