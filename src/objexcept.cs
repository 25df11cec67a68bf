/*
 * Reserves storage for the built-in exception types as one block of type objects at fixed offsets.
 * Code takes the address of a single type from this block, as the tests do with
 * &Data->objexcept.mp_type_KeyError and the LookupError entry. Because the block lives in instance
 * data, each instance has its own set of exception types.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class objexcept
    {
        /// <summary>
        /// Offsets step by 120, so each type object fills a 120-byte slot. 26 slots of 120 bytes
        /// give the declared 3120-byte size, and a larger type would overlap its neighbour.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 3120)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_BaseException;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_Exception;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_StopIteration;
            [FieldOffset(360)] public _mp_obj_type_t mp_type_GeneratorExit;
            [FieldOffset(480)] public _mp_obj_type_t mp_type_SystemExit;
            [FieldOffset(600)] public _mp_obj_type_t mp_type_KeyboardInterrupt;
            [FieldOffset(720)] public _mp_obj_type_t mp_type_ArithmeticError;
            [FieldOffset(840)] public _mp_obj_type_t mp_type_ZeroDivisionError;
            [FieldOffset(960)] public _mp_obj_type_t mp_type_OverflowError;
            [FieldOffset(1080)] public _mp_obj_type_t mp_type_AssertionError;
            [FieldOffset(1200)] public _mp_obj_type_t mp_type_AttributeError;
            [FieldOffset(1320)] public _mp_obj_type_t mp_type_EOFError;
            [FieldOffset(1440)] public _mp_obj_type_t mp_type_ImportError;
            [FieldOffset(1560)] public _mp_obj_type_t mp_type_LookupError;
            [FieldOffset(1680)] public _mp_obj_type_t mp_type_IndexError;
            /// <summary>
            /// A KeyError object matches LookupError under mp_obj_exception_match, which returns 1
            /// in the Exceptions test.
            /// </summary>
            [FieldOffset(1800)] public _mp_obj_type_t mp_type_KeyError;
            [FieldOffset(1920)] public _mp_obj_type_t mp_type_MemoryError;
            [FieldOffset(2040)] public _mp_obj_type_t mp_type_NameError;
            [FieldOffset(2160)] public _mp_obj_type_t mp_type_NotImplementedError;
            [FieldOffset(2280)] public _mp_obj_type_t mp_type_OSError;
            [FieldOffset(2400)] public _mp_obj_type_t mp_type_RuntimeError;
            [FieldOffset(2520)] public _mp_obj_type_t mp_type_SyntaxError;
            [FieldOffset(2640)] public _mp_obj_type_t mp_type_IndentationError;
            [FieldOffset(2760)] public _mp_obj_type_t mp_type_TypeError;
            [FieldOffset(2880)] public _mp_obj_type_t mp_type_ValueError;
            [FieldOffset(3000)] public _mp_obj_type_t mp_type_ReloadException;
        }
    }
}
