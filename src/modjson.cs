using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class modjson
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_module_t mp_module_json;
        }
    }
}
