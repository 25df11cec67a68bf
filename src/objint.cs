using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objint
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 232)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_int;
        }
    }
}
