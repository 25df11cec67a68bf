using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objdict
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 360)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_dict;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_dict_view;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_dict_view_it;
        }
    }
}
