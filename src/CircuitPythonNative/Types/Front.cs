/*
 * Front-end state for reading, lexing and parsing. mp_reader_t pairs an opaque data pointer with
 * readbyte and close functions that receive it, and mp_reader_mem_t tracks a cursor between beg
 * and end. The lexer keeps three lookahead characters, an indent stack and a token buffer.
 * parser_t holds the lexer, a node stack and a chain of chunks.
 */
namespace CircuitPythonNative;
public unsafe struct mp_reader_t { public byte* data; public delegate*<GlobalData*, byte*, int> readbyte; public delegate*<GlobalData*, byte*, void> close; }
public unsafe struct mp_reader_mem_t { public byte* beg, cur, end; public long free_len; }
public unsafe struct mp_lexer_t
{
    public long source_name; public mp_reader_t reader; public int chr0, chr1, chr2, last_read;
    public long line, column, nested_bracket_level, num_indent_level, alloc_indent_level;
    public long* indent_level; public long tok_line, tok_column, tok_kind, tok_len, tok_alloc; public byte* tok_buf;
}
public unsafe struct mp_parse_chunk_t { public mp_parse_chunk_t* next; public long alloc, used; }
public unsafe struct mp_parse_tree_t { public long root; public mp_parse_chunk_t* chunk; }
public unsafe struct mp_parse_node_struct_t { public int source_line, kind_num_nodes; public long nodes; }
public unsafe struct parser_t { public mp_lexer_t* lex; public long* stack; public long stack_len, stack_alloc; public mp_parse_chunk_t* chunk; }
public unsafe partial struct mp_state_ctx_t { public parser_t* parser_state; }
