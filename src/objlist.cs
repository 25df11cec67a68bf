using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objlist
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 592)]
        public unsafe struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_list;
            /// The methods of list: a fixed dict, its 11 entries, 11 function objects of 24 bytes.
            [FieldOffset(120)] public mp_obj_dict_t list_locals_dict;
            [FieldOffset(152)] public fixed long list_locals_table[22];
            [FieldOffset(328)] public fixed long list_methods[33];
        }
    }
}
