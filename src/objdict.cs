using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objdict
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 608)]
        public unsafe struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_dict;
            /// The methods of dict: a fixed dict, its 11 entries, 11 function objects of 24 bytes.
            [FieldOffset(120)] public mp_obj_dict_t dict_locals_dict;
            [FieldOffset(152)] public fixed long dict_locals_table[22];
            [FieldOffset(328)] public fixed long dict_methods[33];
            /// The classmethod (type, function) that wraps fromkeys.
            [FieldOffset(592)] public _mp_obj_fun_builtin_fixed_t dict_fromkeys_obj;
        }
    }
}
