/*
 * Keeps six core types in consecutive 120-byte slots: type, object, staticmethod, classmethod,
 * super and bound method. After them come object's __init__ function object, a 16-byte table and a
 * dict that expose __init__ as an attribute of object.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objtype
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 792)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_type;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_object;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_staticmethod;
            [FieldOffset(360)] public _mp_obj_type_t mp_type_classmethod;
            [FieldOffset(480)] public _mp_obj_type_t mp_type_super;
            [FieldOffset(600)] public _mp_obj_type_t mp_type_bound_meth;
            /// <summary>
            /// Calls such as super().__init__(v + 1) in the runtime tests can resolve to object's
            /// __init__ through this entry.
            /// </summary>
            [FieldOffset(720)] public CircuitPythonNative.AnonymousTypes.Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf3i8pi64i8pp_mp_map_tpp object___init___obj;
            [FieldOffset(744)] public _mp_rom_map_elem_t object_locals_dict_table;
            [FieldOffset(760)] public mp_obj_dict_t object_locals_dict;
        }
    }
}
