using System;
using System.Runtime.InteropServices;
namespace CircuitPythonNative;
/// read and write return a count, or -1 with *errcode set; ioctl takes MP_STREAM_FLUSH or MP_STREAM_CLOSE.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct _mp_stream_p_t
{
    public delegate*<GlobalData*, byte*, byte*, long, int*, long> read;
    public delegate*<GlobalData*, byte*, byte*, long, int*, long> write;
    public delegate*<GlobalData*, byte*, long, long, int*, long> ioctl;
    public byte is_text;
}
/// A compiled regular expression: code bytes, instruction count, group count (without the whole match), then the code.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct ByteProg { public int bytelen, len, sub; public byte insts; }
[StructLayout(LayoutKind.Sequential)]
public unsafe struct Subject { public byte* begin, end; }
[StructLayout(LayoutKind.Sequential)]
public struct pyexec_result_t { public int return_code; public long exception_type, exception_line; }
/// An open host file: a GCHandle of its FileStream, zero once closed.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct mp_obj_vfs_posix_file_t { public _mp_obj_type_t* type; public IntPtr handle; }
[StructLayout(LayoutKind.Sequential)]
public unsafe struct mp_obj_re_t { public _mp_obj_type_t* type; public ByteProg re; }
/// The subject and num_matches pairs of span pointers from caps on.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct mp_obj_match_t { public _mp_obj_type_t* type; public byte* str; public long num_matches; public byte* caps; }
[StructLayout(LayoutKind.Sequential)]
public unsafe struct mp_pin_p_t { public delegate*<GlobalData*, byte*, int> read; public delegate*<GlobalData*, byte*, int, void> write; }
public unsafe partial struct mp_state_ctx_t
{
    public mp_obj_list_t mp_sys_path_obj, mp_sys_argv_obj;
    public vstr_t* readline_line;
    public byte* readline_prompt;
    public long mp_opt_level, readline_escape, readline_orig_len, readline_hist_cur, repl_display_debugging_info, serial_echo, stack_size, next_stack_size;
    public fixed long readline_hist[8];
}
