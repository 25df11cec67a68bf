using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objtype
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 720)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_type;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_object;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_staticmethod;
            [FieldOffset(360)] public _mp_obj_type_t mp_type_classmethod;
            [FieldOffset(480)] public _mp_obj_type_t mp_type_super;
            [FieldOffset(600)] public _mp_obj_type_t mp_type_bound_meth;
        }
    }
}
