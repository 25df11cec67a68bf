/*
 * Reserves the int type object, the to_bytes and from_bytes method objects and the dict exposing
 * them at fixed offsets in a 232-byte block. The Methods test calls both methods from Python.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objint
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 232)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_int;
            [FieldOffset(120)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp int_to_bytes_obj;
            [FieldOffset(144)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp int_from_bytes_obj;
            [FieldOffset(168)] public _mp_rom_map_elem_t int_locals_dict_table;
            [FieldOffset(200)] public mp_obj_dict_t int_locals_dict;
        }
    }
}
