using System.Runtime.InteropServices;

namespace CircuitPythonNative
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct id_info_t
    {
        public byte kind;
        public byte flags;
        public ushort local_num;
        public long qst;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct scope_t
    {
        public int kind;
        public scope_t* parent;
        public scope_t* next;
        public long pn;
        public long source_file;
        public long simple_name;
        public mp_raw_code_t* raw_code;
        public long id_info_alloc;
        public long id_info_len;
        public id_info_t* id_info;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct emit_t
    {
        public int pass;
        public scope_t* scope;
    }

    /// <summary>The emitter routines that an identifier operation chooses between.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct _mp_emit_method_table_id_ops_t
    {
        public delegate*<GlobalData*, emit_t*, long, long, int, void> local;
        public delegate*<GlobalData*, emit_t*, long, int, void> global;
    }
}
