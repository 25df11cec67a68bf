using System.Runtime.InteropServices;

namespace CircuitPythonNative
{
    /// <summary>A raw code record (32 bytes): kind, scope flags, positional argument count, then the code and its constant table.</summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 32)]
    public unsafe struct mp_raw_code_t
    {
        [FieldOffset(0)] public byte kind;
        [FieldOffset(1)] public byte scope_flags;
        [FieldOffset(2)] public byte n_pos_args;
        [FieldOffset(8)] public byte* fun_data;
        [FieldOffset(16)] public long* const_table;
        [FieldOffset(24)] public long fun_data_len;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_obj_fun_bc_t
    {
        public _mp_obj_type_t* type;
        public byte* globals;
        public byte* bytecode;
        public long* const_table;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_code_state_t
    {
        public mp_obj_fun_bc_t* fun_bc;
        public byte* ip;
        public byte** sp;
        public long n_state;
    }
}
