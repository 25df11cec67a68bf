using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objdict
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 912)]
        public unsafe struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_dict;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_dict_view;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_dict_view_it;
            /// The methods of dict: a fixed dict, its 15 entries (the last four: opmethods), 11 function objects of 24 bytes.
            [FieldOffset(360)] public mp_obj_dict_t dict_locals_dict;
            [FieldOffset(392)] public fixed long dict_locals_table[30];
            [FieldOffset(632)] public fixed long dict_methods[33];
            /// The classmethod (type, function) that wraps fromkeys.
            [FieldOffset(896)] public _mp_obj_fun_builtin_fixed_t dict_fromkeys_obj;
        }
    }
}
