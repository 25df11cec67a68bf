namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        /// <summary>
        /// Fills all static data of a zeroed state block; each area contributes its own init_ routine.
        /// </summary>
        public static void init_globals(GlobalData* data)
        {
        }
    }
}
