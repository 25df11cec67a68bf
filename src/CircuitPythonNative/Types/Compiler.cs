/*
 * Compiler data. Scopes link through parent and next, and each owns an id_info_t array of
 * id_info_alloc slots, of which id_info_len are used. emit_t tracks the current scope, the head
 * and tail of the scope list, and the stack, exception, bytecode, line-info, constant-table and
 * label counters of a pass.
 */
namespace CircuitPythonNative;
public unsafe struct id_info_t { public byte kind, flags; public ushort local_num; public long qst; }
public unsafe struct scope_t
{
    public int kind;
    public scope_t* parent, next;
    public long pn, source_file, simple_name;
    public mp_raw_code_t* raw_code;
    public long scope_flags, emit_options, num_pos_args, num_kwonly_args, num_def_pos_args, num_locals, id_info_alloc, id_info_len;
    public id_info_t* id_info;
}
public unsafe struct emit_t
{
    public int pass;
    public scope_t* scope, scope_head, scope_tail;
    public long stack_size, max_stack_size, exc_depth, max_exc_depth, bytecode_offset, bytecode_size, line_info_offset, line_info_size,
        last_source_line, last_source_line_offset, last_emit_was_return_value, const_table_len, const_table_size, source_file, is_repl,
        next_label, max_num_labels, finally_depth, line;
    public emit_loop_t loop;
    public long* const_table, label_offsets;
    public byte* fun_data, code_base, line_info;
}
public struct emit_loop_t { public long break_label, continue_label, except_level, from_for; }
public unsafe struct _mp_emit_method_table_id_ops_t
{
    /// <summary>
    /// One handler per identifier kind; both receive the shared GlobalData and the emitter.
    /// </summary>
    public delegate*<GlobalData*, emit_t*, long, long, int, void> local;
    public delegate*<GlobalData*, emit_t*, long, int, void> global;
}
