/*
 * Runtime records for compiled code. mp_raw_code_t packs three bytes at 0–2, then fun_data,
 * const_table and fun_data_len, in 32 bytes. mp_code_state_t tracks an instruction pointer, a
 * value-stack pointer and exception-stack pointers, and a generator instance embeds one inline.
 * Closures, cells and generator wrappers each hold objects behind a type pointer.
 */
namespace CircuitPythonNative;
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
public unsafe struct mp_obj_fun_bc_t { public _mp_obj_type_t* type; public mp_obj_dict_t* globals; public byte* bytecode; public long* const_table; public byte* def_args, def_kw_args; }
public unsafe struct mp_exc_stack_t { public byte* handler; public byte** val_sp; public long kind; public byte* exc; }
public unsafe struct mp_code_state_t { public mp_obj_fun_bc_t* fun_bc; public byte* ip; public byte** sp; public long n_state; public mp_exc_stack_t* exc_stack, exc_sp; public byte* result, state; }
public unsafe struct mp_obj_closure_t { public _mp_obj_type_t* type; public byte* fun; public long n_closed; public byte* closed; }
public unsafe struct mp_obj_gen_wrap_t { public _mp_obj_type_t* type; public byte* fun; }
public unsafe struct mp_obj_cell_t { public _mp_obj_type_t* type; public byte* obj; }
public unsafe struct mp_obj_gen_instance_t { public _mp_obj_type_t* type; public byte* pend_exc; public mp_code_state_t code_state; }
