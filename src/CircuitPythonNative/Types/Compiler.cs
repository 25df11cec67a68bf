using System.Runtime.InteropServices;
namespace CircuitPythonNative;
/// One name of a scope: kind (ID_INFO_KIND_*), flags (ID_FLAG_*), local number, name.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct id_info_t { public byte kind, flags; public ushort local_num; public long qst; }
/// A module, class, function, lambda or comprehension being compiled (SCOPE_* kinds).
[StructLayout(LayoutKind.Sequential)]
public unsafe struct scope_t
{
    public int kind;
    public scope_t* parent, next;
    public long pn, source_file, simple_name;
    public mp_raw_code_t* raw_code;
    public long scope_flags, emit_options, num_pos_args, num_kwonly_args, num_def_pos_args, num_locals, id_info_alloc, id_info_len;
    public id_info_t* id_info;
}
/// Bytecode emitter state; the size pass records what the emit pass allocates.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct emit_t
{
    public int pass;
    public scope_t* scope;
    public long stack_size, max_stack_size, exc_depth, max_exc_depth, bytecode_offset, bytecode_size, line_info_offset, line_info_size,
        last_source_line, last_source_line_offset, last_emit_was_return_value, const_table_len, const_table_size;
    public long* const_table, label_offsets;
    public byte* fun_data, code_base, line_info;
}
/// The state of one mp_compile: pass, scope list, labels, the enclosing loop and exception blocks.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct compiler_t
{
    public long source_file, is_repl;
    public int pass;
    public scope_t* scope_head, scope_tail, scope_cur;
    public emit_t* emit;
    public long next_label, max_num_labels, break_label, continue_label, break_continue_except_level, break_from_for, cur_except_level,
        finally_depth, return_label, first_param, line;
}
/// The emitter routines that an identifier operation chooses between.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct _mp_emit_method_table_id_ops_t
{
    public delegate*<GlobalData*, emit_t*, long, long, int, void> local;
    public delegate*<GlobalData*, emit_t*, long, int, void> global;
}
