/*
 * Holds four function objects in 16-byte slots at 0, 16, 32 and 48, which fill the 64 declared
 * bytes exactly.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class opmethods
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 64)]
        public struct ModuleData
        {
            [FieldOffset(0)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp mp_op_getitem_obj;

            /// <summary>
            /// This slot uses a different struct type from its three neighbours yet gets the same
            /// 16 bytes, so that type must fit in 16 bytes or it runs into delitem.
            /// </summary>
            [FieldOffset(16)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_sf3i8pi8pi8pi8pp mp_op_setitem_obj;

            [FieldOffset(32)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp mp_op_delitem_obj;

            [FieldOffset(48)]
            public CircuitPythonNative.AnonymousTypes.Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp mp_op_contains_obj;
        }
    }
}
