/*
 * Declares the cell module's data as an explicitly laid out block whose only member is one type
 * object.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objcell
    {
        /// <summary>
        /// One type object fills exactly 120 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 120)]
        public struct ModuleData
        {
            /// <summary>
            /// At offset 0 the type object starts the block, so a pointer to the block also points
            /// to the type.
            /// </summary>
            [FieldOffset(0)] public _mp_obj_type_t mp_type_cell;
        }
    }
}
