/*
 * Packs six _mp_obj_type_t records back to back at 120-byte steps, so the block is exactly 6 × 120
 * = 720 bytes.
 */
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class objfun
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 720)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_fun_builtin_0;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_fun_builtin_1;
            [FieldOffset(240)] public _mp_obj_type_t mp_type_fun_builtin_2;
            [FieldOffset(360)] public _mp_obj_type_t mp_type_fun_builtin_3;
            [FieldOffset(480)] public _mp_obj_type_t mp_type_fun_builtin_var;
            /// <summary>
            /// The last record starts at 600 and ends at 720.
            /// </summary>
            [FieldOffset(600)] public _mp_obj_type_t mp_type_fun_bc;
        }
    }
}
