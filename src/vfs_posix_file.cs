using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class vfs_posix_file
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 240)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_vfs_posix_fileio;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_vfs_posix_textio;
        }
    }
}
