using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objstr
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 240)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_str;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_bytes;
        }
    }
}
