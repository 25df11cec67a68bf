using System.Runtime.InteropServices;

namespace CircuitPythonNative
{
    /// <summary>The stream protocol that a type's protocol slot points at.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct _mp_stream_p_t
    {
        public delegate*<GlobalData*, byte*, byte*, long, int*, long> read;
        public delegate*<GlobalData*, byte*, byte*, long, int*, long> write;
        public delegate*<GlobalData*, byte*, long, long, int*, long> ioctl;
        public byte is_text;
    }

    /// <summary>A compiled regular expression: its size, the number of groups, then the code.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct ByteProg
    {
        public int bytelen;
        public int len;
        public int sub;
        public byte insts;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Subject
    {
        public byte* begin;
        public byte* end;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct pyexec_result_t
    {
        public int return_code;
        public long exception_type;
        public long exception_line;
    }
}
