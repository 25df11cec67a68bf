using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objtuple
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 176)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_tuple;
            [FieldOffset(120)] public mp_obj_tuple_t mp_const_empty_tuple_obj;
            /// The methods of tuple: a fixed dict over the first two entries of list's table (count, index).
            [FieldOffset(144)] public mp_obj_dict_t tuple_locals_dict;
        }
    }
}
