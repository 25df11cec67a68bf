using System;
using System.Runtime.InteropServices;

namespace CircuitPythonNative
{
    /// <summary>
    /// The stream protocol that a type's protocol slot points at. read and write return a count or
    /// -1 with *errcode set; ioctl takes MP_STREAM_FLUSH or MP_STREAM_CLOSE.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct _mp_stream_p_t
    {
        public delegate*<GlobalData*, byte*, byte*, long, int*, long> read;
        public delegate*<GlobalData*, byte*, byte*, long, int*, long> write;
        public delegate*<GlobalData*, byte*, long, long, int*, long> ioctl;
        public byte is_text;
    }

    /// <summary>
    /// A compiled regular expression: the code size in bytes, the number of instructions, the
    /// number of groups (without the whole match), then the code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct ByteProg
    {
        public int bytelen;
        public int len;
        public int sub;
        public byte insts;
    }

    /// <summary>The text a regular expression runs over.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Subject
    {
        public byte* begin;
        public byte* end;
    }

    /// <summary>What a run left: its return code, the type of an uncaught exception and its innermost line.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct pyexec_result_t
    {
        public int return_code;
        public long exception_type;
        public long exception_line;
    }

    /// <summary>An open host file: a GCHandle of its FileStream, zero once closed.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_obj_vfs_posix_file_t
    {
        public _mp_obj_type_t* type;
        public IntPtr handle;
    }

    /// <summary>A compiled pattern object, its program inline.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_obj_re_t
    {
        public _mp_obj_type_t* type;
        public ByteProg re;
    }

    /// <summary>A match: the subject object, the number of spans, then 2 * num_matches pointers inline.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_obj_match_t
    {
        public _mp_obj_type_t* type;
        public byte* str;
        public long num_matches;
        public byte* caps;
    }

    /// <summary>The protocol of a virtual pin type: read the level, write a level.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_pin_p_t
    {
        public delegate*<GlobalData*, byte*, int> read;
        public delegate*<GlobalData*, byte*, int, void> write;
    }

    /// <summary>The state of the modules, the prompt and the supervisor.</summary>
    public unsafe partial struct mp_state_ctx_t
    {
        public mp_obj_list_t mp_sys_path_obj;
        public mp_obj_list_t mp_sys_argv_obj;
        public long mp_opt_level;
        public vstr_t* readline_line;
        public byte* readline_prompt;
        public long readline_escape;
        public long readline_cursor;
        public long readline_orig_len;
        public long readline_hist_cur;
        public fixed long readline_hist[8];
        public long repl_display_debugging_info;
        public long stack_size;
        public long next_stack_size;
    }
}
