using System.Runtime.InteropServices;

namespace CircuitPythonNative
{
    /// <summary>A source of bytes: readbyte returns the next byte or -1 at the end; close releases it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_reader_t
    {
        public byte* data;
        public delegate*<GlobalData*, byte*, int> readbyte;
        public delegate*<GlobalData*, byte*, void> close;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_lexer_t
    {
        public long source_name;
        public mp_reader_t reader;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_parse_chunk_t
    {
        public mp_parse_chunk_t* next;
    }

    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct mp_parse_tree_t
    {
        public long root;
        public mp_parse_chunk_t* chunk;
    }
}
