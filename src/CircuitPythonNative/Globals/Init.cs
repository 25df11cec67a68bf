namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        /// <summary>
        /// Fills all static data of a zeroed state block; each area contributes its own init_ routine.
        /// </summary>
        public static void init_globals(GlobalData* data)
        {
            init_text(data);
            init_front(data);
            init_objects_a(data);
            init_objects_b(data);
            init_compiler(data);
            init_vm(data);
            init_runtime(data);
            init_modules(data);
        }
    }
}
