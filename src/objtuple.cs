using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objtuple
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 136)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_tuple;
            [FieldOffset(120)] public mp_obj_tuple_t mp_const_empty_tuple_obj;
        }
    }
}
