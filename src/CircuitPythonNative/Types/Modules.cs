/*
 * Small records: a stream protocol of read, write and ioctl pointers, each with an int*
 * out-parameter, plus an is_text flag; a byte span; and a script result.
 */
namespace CircuitPythonNative;
public unsafe struct _mp_stream_p_t
{
    public delegate*<GlobalData*, byte*, byte*, long, int*, long> read;
    public delegate*<GlobalData*, byte*, byte*, long, int*, long> write;
    public delegate*<GlobalData*, byte*, long, long, int*, long> ioctl;
    public byte is_text;
}
public struct ByteProg
{
    public int bytelen, len, sub;
    public byte insts;
}
public unsafe struct Subject
{
    public byte* begin, end;
}
public struct pyexec_result_t
{
    public int return_code;
    public long exception_type, exception_line;
}
