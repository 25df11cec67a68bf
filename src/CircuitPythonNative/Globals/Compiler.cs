using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static scope_t* scope_new(GlobalData* data, int kind, long pn, long source_file, long emit_options) => throw new NotImplementedException();

        public static void scope_free(GlobalData* data, scope_t* scope) => throw new NotImplementedException();

        public static id_info_t* scope_find_or_add_id(GlobalData* data, scope_t* scope, long qst, byte* added) => throw new NotImplementedException();

        public static id_info_t* scope_find(GlobalData* data, scope_t* scope, long qst) => throw new NotImplementedException();

        public static id_info_t* scope_find_global(GlobalData* data, scope_t* scope, long qst) => throw new NotImplementedException();

        public static void scope_find_local_and_close_over(GlobalData* data, scope_t* scope, id_info_t* id, long qst) => throw new NotImplementedException();

        public static byte* mp_compile(GlobalData* data, mp_parse_tree_t* parse_tree, long source_file, int emit_opt, byte is_repl) => throw new NotImplementedException();

        public static void mp_emit_common_get_id_for_load(GlobalData* data, scope_t* scope, long qst) => throw new NotImplementedException();

        public static void mp_emit_common_get_id_for_modification(GlobalData* data, scope_t* scope, long qst) => throw new NotImplementedException();

        public static void mp_emit_common_id_op(GlobalData* data, emit_t* emit, _mp_emit_method_table_id_ops_t* emit_method_table, scope_t* scope, long qst) => throw new NotImplementedException();

        public static emit_t* emit_bc_new(GlobalData* data) => throw new NotImplementedException();

        public static void emit_bc_set_max_num_labels(GlobalData* data, emit_t* emit, long max_num_labels) => throw new NotImplementedException();

        public static void emit_bc_free(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_start_pass(GlobalData* data, emit_t* emit, int pass, scope_t* scope) => throw new NotImplementedException();

        public static void mp_emit_bc_end_pass(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static byte mp_emit_bc_last_emit_was_return_value(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_adjust_stack_size(GlobalData* data, emit_t* emit, long delta) => throw new NotImplementedException();

        public static void mp_emit_bc_set_source_line(GlobalData* data, emit_t* emit, long source_line) => throw new NotImplementedException();

        public static void mp_emit_bc_label_assign(GlobalData* data, emit_t* emit, long l) => throw new NotImplementedException();

        public static void mp_emit_bc_import(GlobalData* data, emit_t* emit, long qst, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_load_const_tok(GlobalData* data, emit_t* emit, int tok) => throw new NotImplementedException();

        public static void mp_emit_bc_load_const_small_int(GlobalData* data, emit_t* emit, long arg) => throw new NotImplementedException();

        public static void mp_emit_bc_load_const_str(GlobalData* data, emit_t* emit, long qst) => throw new NotImplementedException();

        public static void mp_emit_bc_load_const_obj(GlobalData* data, emit_t* emit, byte* obj) => throw new NotImplementedException();

        public static void mp_emit_bc_load_null(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_load_local(GlobalData* data, emit_t* emit, long qst, long local_num, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_load_global(GlobalData* data, emit_t* emit, long qst, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_load_method(GlobalData* data, emit_t* emit, long qst, byte is_super) => throw new NotImplementedException();

        public static void mp_emit_bc_load_build_class(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_subscr(GlobalData* data, emit_t* emit, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_rot_three(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_attr(GlobalData* data, emit_t* emit, long qst, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_rot_two(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_store_local(GlobalData* data, emit_t* emit, long qst, long local_num, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_store_global(GlobalData* data, emit_t* emit, long qst, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_delete_local(GlobalData* data, emit_t* emit, long qst, long local_num, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_delete_global(GlobalData* data, emit_t* emit, long qst, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_dup_top(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_dup_top_two(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_pop_top(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_jump(GlobalData* data, emit_t* emit, long label) => throw new NotImplementedException();

        public static void mp_emit_bc_pop_jump_if(GlobalData* data, emit_t* emit, byte cond, long label) => throw new NotImplementedException();

        public static void mp_emit_bc_jump_if_or_pop(GlobalData* data, emit_t* emit, byte cond, long label) => throw new NotImplementedException();

        public static void mp_emit_bc_unwind_jump(GlobalData* data, emit_t* emit, long label, long except_depth) => throw new NotImplementedException();

        public static void mp_emit_bc_setup_block(GlobalData* data, emit_t* emit, long label, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_with_cleanup(GlobalData* data, emit_t* emit, long label) => throw new NotImplementedException();

        public static void mp_emit_bc_pop_block(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_end_finally(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_get_iter(GlobalData* data, emit_t* emit, byte use_stack) => throw new NotImplementedException();

        public static void mp_emit_bc_for_iter(GlobalData* data, emit_t* emit, long label) => throw new NotImplementedException();

        public static void mp_emit_bc_for_iter_end(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_pop_except(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_unary_op(GlobalData* data, emit_t* emit, int op) => throw new NotImplementedException();

        public static void mp_emit_bc_binary_op(GlobalData* data, emit_t* emit, int op) => throw new NotImplementedException();

        public static void mp_emit_bc_build(GlobalData* data, emit_t* emit, long n_args, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_store_map(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_store_comp(GlobalData* data, emit_t* emit, int kind, long collection_stack_index) => throw new NotImplementedException();

        public static void mp_emit_bc_unpack_sequence(GlobalData* data, emit_t* emit, long n_args) => throw new NotImplementedException();

        public static void mp_emit_bc_unpack_ex(GlobalData* data, emit_t* emit, long n_left, long n_right) => throw new NotImplementedException();

        public static void mp_emit_bc_make_function(GlobalData* data, emit_t* emit, scope_t* scope, long n_pos_defaults, long n_kw_defaults) => throw new NotImplementedException();

        public static void mp_emit_bc_make_closure(GlobalData* data, emit_t* emit, scope_t* scope, long n_closed_over, long n_pos_defaults, long n_kw_defaults) => throw new NotImplementedException();

        public static void mp_emit_bc_call_function(GlobalData* data, emit_t* emit, long n_positional, long n_keyword, long star_flags) => throw new NotImplementedException();

        public static void mp_emit_bc_call_method(GlobalData* data, emit_t* emit, long n_positional, long n_keyword, long star_flags) => throw new NotImplementedException();

        public static void mp_emit_bc_return_value(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_raise_varargs(GlobalData* data, emit_t* emit, long n_args) => throw new NotImplementedException();

        public static void mp_emit_bc_yield(GlobalData* data, emit_t* emit, int kind) => throw new NotImplementedException();

        public static void mp_emit_bc_start_except_handler(GlobalData* data, emit_t* emit) => throw new NotImplementedException();

        public static void mp_emit_bc_end_except_handler(GlobalData* data, emit_t* emit) => throw new NotImplementedException();
    }
}
