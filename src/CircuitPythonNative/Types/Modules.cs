using System.Runtime.InteropServices;

namespace CircuitPythonNative;

[StructLayout(LayoutKind.Sequential)]
public unsafe struct _mp_stream_p_t
{
    public delegate*<GlobalData*, byte*, byte*, long, int*, long> read;
    public delegate*<GlobalData*, byte*, byte*, long, int*, long> write;
    public delegate*<GlobalData*, byte*, long, long, int*, long> ioctl;
    public byte is_text;
}

[StructLayout(LayoutKind.Sequential)]
public struct ByteProg
{
    public int bytelen, len, sub;
    public byte insts;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct Subject
{
    public byte* begin, end;
}

[StructLayout(LayoutKind.Sequential)]
public struct pyexec_result_t
{
    public int return_code;
    public long exception_type, exception_line;
}
