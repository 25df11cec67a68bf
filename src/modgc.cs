using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class modgc
    {
        /// <summary>
        /// The globals table spans 16 to 80, four entries.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 160)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_gc;
            [FieldOffset(16)] public _mp_rom_map_elem_t mp_module_gc_globals_table;
            [FieldOffset(80)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp mp_module_gc_globals;
            [FieldOffset(112)] public _mp_obj_fun_builtin_fixed_t gc_collect_obj;
            [FieldOffset(128)] public _mp_obj_fun_builtin_fixed_t gc_mem_free_obj;
            [FieldOffset(144)] public _mp_obj_fun_builtin_fixed_t gc_mem_alloc_obj;
        }
    }
}
