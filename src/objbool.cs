/*
 * bool's state takes 152 bytes: the 120-byte type, then false at 120 and true at 136, each 16
 * bytes of type pointer and value.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objbool
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 152)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_bool;
            [FieldOffset(120)] public _mp_obj_bool_t mp_const_false_obj;
            [FieldOffset(136)] public _mp_obj_bool_t mp_const_true_obj;
        }
    }
}
