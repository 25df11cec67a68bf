/*
 * Turns the compiler's per-scope emit calls into the bytecode record described below, running
 * several passes over one emit_t. Each pass resets its counters in mp_emit_bc_start_pass; in the
 * non-emit passes every writer gets a null buffer and only counts. Those passes track stack depth,
 * block depth, bytecode size, line-info size and constant count, and the size pass also records
 * label offsets. mp_emit_bc_end_pass keeps those totals, so the emit pass can allocate one buffer
 * for prelude plus bytecode and fill it by replaying the calls. Since labels come from the size
 * pass and jump offsets are fixed-width, the emit pass must repeat the same calls. At the end the
 * buffer and constant table go to the scope's raw code.
 */
namespace CircuitPythonNative;
/// Bytecode format. uint: 7-bit groups, high first, 0x80 on all but the last; small ints zigzag; off: int16 LE from the
/// instruction's end. Record: uint n_state (local i is state[n_state-1-i], stack from state[0] up), uint n_exc_stack, bytes
/// scope_flags n_pos_args n_kwonly_args n_def_pos_args; code info: uint size of the rest, uint simple_name, uint source_file,
/// uint arg names, (uint offset delta, uint line) pairs; uint n_cells, uint cell locals; bytecode. Locals: parameters
/// (positional, keyword-only, *, **), free cells, others. Opcode(args) stack: LOAD_CONST_*, LOAD_NULL, LOAD_FAST/DEREF/NAME/
/// GLOBAL ->v; LOAD_ATTR o->v; LOAD_METHOD o->m self; LOAD_SUPER_METHOD class self->m self; *_SUBSCR o i; STORE_* v,
/// STORE_ATTR v o, STORE_SUBSCR v o i; DELETE_ATTR o; JUMP_IF_*_OR_POP v->v if jumping; UNWIND_JUMP(u, off): unwind u>>1
/// entries, pop one if u&1; SETUP_WITH ctx->exit self r; SETUP_*: entry (handler, sp): an exception resets sp and pushes
/// itself; an except entry lives until POP_EXCEPT; a finally/with handler gets a reason (None, exception, or the VM's small
/// int for an unwind); WITH_CLEANUP exit self reason->reason'; END_FINALLY reason->; FOR_ITER it->it v, or pop and jump;
/// BUILD_MAP(hint) ->d; STORE_MAP d k v->d; STORE_COMP_LIST/MAP(k) v (k v): collection at sp[-k] after the pop; UNPACK_*
/// item 0 on top, UNPACK_EX(l+256r); MAKE_FUNCTION_DEFARGS tuple|NULL dict|NULL; MAKE_CLOSURE(c, n) cells; CALL_FUNCTION(p,
/// k) f args (qstr, v) pairs, _VAR_KW then iterable|NULL mapping|NULL, CALL_METHOD m self|NULL; RAISE_VARARGS(0) reraises
/// the innermost active except entry's exception; YIELD_FROM it v->r; IMPORT_NAME(q) level fromlist->m; IMPORT_FROM(q)
/// m->m v. A return never crosses a finally; class bodies return their __class__ cell; single input calls __repl_print__(v).
public static unsafe partial class Globals {
    /// <summary>
    /// Opcodes in each family are consecutive because emitters compute them as a base plus a kind,
    /// such as LOAD_FAST + kind, CALL_FUNCTION + 2 * method + star, or MAKE_FUNCTION + defaults + 2
    /// for closures, so this order must be kept.
    /// </summary>
    public const byte MP_BC_LOAD_CONST_FALSE = 0, MP_BC_LOAD_CONST_NONE = 1, MP_BC_LOAD_CONST_TRUE = 2, MP_BC_LOAD_CONST_ELLIPSIS = 3, MP_BC_LOAD_CONST_SMALL_INT = 4, MP_BC_LOAD_CONST_STRING = 5,
        MP_BC_LOAD_CONST_OBJ = 6, MP_BC_LOAD_NULL = 7, MP_BC_LOAD_FAST = 8, MP_BC_LOAD_DEREF = 9, MP_BC_STORE_FAST = 10, MP_BC_STORE_DEREF = 11, MP_BC_DELETE_FAST = 12, MP_BC_DELETE_DEREF = 13,
        MP_BC_LOAD_NAME = 14, MP_BC_LOAD_GLOBAL = 15, MP_BC_STORE_NAME = 16, MP_BC_STORE_GLOBAL = 17, MP_BC_DELETE_NAME = 18, MP_BC_DELETE_GLOBAL = 19, MP_BC_LOAD_ATTR = 20, MP_BC_STORE_ATTR = 21,
        MP_BC_DELETE_ATTR = 22, MP_BC_LOAD_SUBSCR = 23, MP_BC_STORE_SUBSCR = 24, MP_BC_DELETE_SUBSCR = 25, MP_BC_LOAD_METHOD = 26, MP_BC_LOAD_SUPER_METHOD = 27, MP_BC_LOAD_BUILD_CLASS = 28,
        MP_BC_DUP_TOP = 29, MP_BC_DUP_TOP_TWO = 30, MP_BC_POP_TOP = 31, MP_BC_ROT_TWO = 32, MP_BC_ROT_THREE = 33, MP_BC_JUMP = 34, MP_BC_POP_JUMP_IF_FALSE = 35, MP_BC_POP_JUMP_IF_TRUE = 36,
        MP_BC_JUMP_IF_FALSE_OR_POP = 37, MP_BC_JUMP_IF_TRUE_OR_POP = 38, MP_BC_UNWIND_JUMP = 39, MP_BC_SETUP_WITH = 40, MP_BC_SETUP_EXCEPT = 41, MP_BC_SETUP_FINALLY = 42, MP_BC_WITH_CLEANUP = 43,
        MP_BC_POP_BLOCK = 44, MP_BC_POP_EXCEPT = 45, MP_BC_END_FINALLY = 46, MP_BC_GET_ITER = 47, MP_BC_FOR_ITER = 48, MP_BC_UNARY_OP = 49, MP_BC_BINARY_OP = 50, MP_BC_BUILD_TUPLE = 51,
        MP_BC_BUILD_LIST = 52, MP_BC_BUILD_MAP = 53, MP_BC_BUILD_SLICE = 54, MP_BC_STORE_MAP = 55, MP_BC_STORE_COMP_LIST = 56, MP_BC_STORE_COMP_MAP = 57, MP_BC_UNPACK_SEQUENCE = 58,
        MP_BC_UNPACK_EX = 59, MP_BC_MAKE_FUNCTION = 60, MP_BC_MAKE_FUNCTION_DEFARGS = 61, MP_BC_MAKE_CLOSURE = 62, MP_BC_MAKE_CLOSURE_DEFARGS = 63, MP_BC_CALL_FUNCTION = 64,
        MP_BC_CALL_FUNCTION_VAR_KW = 65, MP_BC_CALL_METHOD = 66, MP_BC_CALL_METHOD_VAR_KW = 67, MP_BC_RETURN_VALUE = 68, MP_BC_RAISE_VARARGS = 69, MP_BC_YIELD_VALUE = 70, MP_BC_YIELD_FROM = 71,
        MP_BC_IMPORT_NAME = 72, MP_BC_IMPORT_FROM = 73, MP_BC_IMPORT_STAR = 74;
    /// <summary>
    /// The emit kind values are the offsets added to those opcode bases; MP_EMIT_BREAK_FROM_FOR is
    /// a flag bit carried in an unwind depth, and MP_PASS_EMIT is the only pass that writes bytes.
    /// </summary>
    public const int MP_SCOPE_FLAG_VARARGS = 1, MP_SCOPE_FLAG_VARKEYWORDS = 2, MP_SCOPE_FLAG_GENERATOR = 4, MP_CODE_RESERVED = 1, MP_CODE_BYTECODE = 2,
        MP_PASS_SCOPE = 1, MP_PASS_SIZE = 2, MP_PASS_EMIT = 3, MP_EMIT_IDOP_LOCAL_FAST = 0, MP_EMIT_IDOP_LOCAL_DEREF = 1,
        MP_EMIT_IDOP_GLOBAL_NAME = 0, MP_EMIT_IDOP_GLOBAL_GLOBAL = 1, MP_EMIT_IMPORT_NAME = 0, MP_EMIT_IMPORT_FROM = 1, MP_EMIT_IMPORT_STAR = 2,
        MP_EMIT_BUILD_TUPLE = 0, MP_EMIT_BUILD_LIST = 1, MP_EMIT_BUILD_MAP = 2, MP_EMIT_BUILD_SLICE = 3, MP_EMIT_SETUP_BLOCK_WITH = 0,
        MP_EMIT_SETUP_BLOCK_EXCEPT = 1, MP_EMIT_SETUP_BLOCK_FINALLY = 2, MP_EMIT_YIELD_VALUE = 0, MP_EMIT_YIELD_FROM = 1, MP_EMIT_BREAK_FROM_FOR = 0x8000;
    /// <summary>
    /// Recursing on the higher bits first writes the groups high to low, and each recursive call
    /// passes 0x80 so every group but the last gets the continuation bit. For example, 300 becomes
    /// 0x82 then 0x2C.
    /// </summary>
    static void emit_put_uint(GlobalData* data, byte* b, long* p, long v, int more = 0) {
        if (v > 127) emit_put_uint(data, b, p, v >> 7, 0x80);
        // *p advances even with a null buffer, which is how measuring passes reach the same
        // offsets as the emit pass.
        if (b != null) b[*p] = (byte)(v & 0x7f | more); ++*p;
    }
    /// <summary>
    /// delta is the net change in operand stack slots, and an arg or arg2 of -1 means the operand
    /// is absent, so real operands must be non-negative.
    /// </summary>
    static void emit_op(GlobalData* data, emit_t* e, long delta, int op, long arg = -1, long arg2 = -1) {
        // Every instruction moves the stack counter that later feeds n_state, and any instruction
        // clears the return flag; mp_emit_bc_return_value sets it again afterwards.
        mp_emit_bc_adjust_stack_size(data, e, delta); e->last_emit_was_return_value = 0;
        foreach (long v in stackalloc[] { op, arg, arg2 }) if (v >= 0) emit_put_uint(data, e->pass == MP_PASS_EMIT ? e->code_base : null, &e->bytecode_offset, v);
    }
    /// <summary>
    /// Every pass counts constants so end_pass learns const_table_size, but only the emit pass
    /// stores the pointer; the returned index becomes the instruction operand.
    /// </summary>
    static long emit_const(GlobalData* data, emit_t* e, byte* v) { if (e->pass == MP_PASS_EMIT) e->const_table[e->const_table_len] = (long)v; return e->const_table_len++; }
    /// <summary>
    /// A jump is the opcode, an optional uint argument, then a two-byte signed offset measured from
    /// the end of that field.
    /// </summary>
    static void emit_jump(GlobalData* data, emit_t* e, long delta, int op, long label, long arg = -1) {
        emit_op(data, e, delta, op, arg);
        // Offsets come from the size pass, so forward targets are known; a field starting at 5
        // aimed at a label at 20 stores 20 - 5 - 2 = 13, and 7 + 13 = 20.
        if (e->pass == MP_PASS_EMIT) *(short*)(e->code_base + e->bytecode_offset) = (short)(e->label_offsets[label] - e->bytecode_offset - 2);
        // The offset is always two bytes whatever the distance, so instruction sizes never depend
        // on label values and the size pass's layout holds in the emit pass.
        e->bytecode_offset += 2;
    }
    /// Returns the number of cells.
    static long emit_names(GlobalData* data, scope_t* s, byte* b, long* p) {
        // Called twice per prelude write, once with a null buffer to measure and once to write, so
        // both walks yield the same bytes and the size field matches.
        long n = 0; emit_put_uint(data, b, p, s->simple_name); emit_put_uint(data, b, p, s->source_file);
        for (var id = s->id_info; id < s->id_info + s->id_info_len; id++) {
            // An id with the star-parameter flag is skipped even when it is also a parameter;
            // names follow id_info order.
            if ((id->flags & (ID_FLAG_IS_PARAM | ID_FLAG_IS_STAR_PARAM)) == ID_FLAG_IS_PARAM) emit_put_uint(data, b, p, id->qst);
            // Cells are counted over all ids, giving the n_cells field written after line info.
            n += id->kind == ID_INFO_KIND_CELL ? 1 : 0;
        }
        return n;
    }
    /// Writes (or with a null buffer measures) the record up to the bytecode.
    static long emit_prelude(GlobalData* data, emit_t* e, byte* b) {
        // n_state is the locals plus the deepest stack recorded in the size pass, since both share
        // one state array.
        scope_t* s = e->scope; long p = 0, q = 0; emit_put_uint(data, b, &p, s->num_locals + e->max_stack_size); emit_put_uint(data, b, &p, e->max_exc_depth);
        // Four byte fields are packed into one int; on a little-endian host they land as
        // scope_flags, n_pos_args, n_kwonly_args, n_def_pos_args, and each must fit in a byte.
        if (b != null) *(int*)(b + p) = (int)(s->scope_flags | s->num_pos_args << 8 | s->num_kwonly_args << 16 | s->num_def_pos_args << 24);
        // The size field precedes the names, so they are first measured into q; 4 bytes of names
        // and 6 of line info give 10. line_info then points at the gap that
        // mp_emit_bc_set_source_line fills in the emit pass.
        p += 4; emit_names(data, s, null, &q); emit_put_uint(data, b, &p, q + e->line_info_size); long n = emit_names(data, s, b, &p); e->line_info = b + p; p += e->line_info_size;
        emit_put_uint(data, b, &p, n);
        // Cell local numbers follow id_info order, matching the count written just before.
        for (long i = 0; i < s->id_info_len; i++) if (s->id_info[i].kind == ID_INFO_KIND_CELL) emit_put_uint(data, b, &p, s->id_info[i].local_num);
        // The returned length is where the bytecode starts.
        return p;
    }
    /// <summary>
    /// The maximum depth becomes n_exc_stack in the prelude.
    /// </summary>
    static void emit_block_depth(GlobalData* data, emit_t* e) { if (++e->exc_depth > e->max_exc_depth) e->max_exc_depth = e->exc_depth; }
    public static emit_t* emit_bc_new(GlobalData* data) => m_new_obj<emit_t>(data);
    public static void emit_bc_set_max_num_labels(GlobalData* data, emit_t* e, long max_num_labels) => e->label_offsets = m_new<long>(data, max_num_labels + 1);
    /// <summary>
    /// fun_data and const_table are not freed here; mp_emit_bc_end_pass hands them to the raw code.
    /// </summary>
    public static void emit_bc_free(GlobalData* data, emit_t* e) { m_free(data, (byte*)e->label_offsets); m_free(data, (byte*)e); }
    public static void mp_emit_bc_start_pass(GlobalData* data, emit_t* e, int pass, scope_t* scope) {
        // Per-pass counters restart while bytecode_size, line_info_size and const_table_size keep
        // the previous pass's totals.
        e->pass = pass; e->scope = scope; e->stack_size = e->exc_depth = e->bytecode_offset = e->line_info_offset = e->last_source_line = e->last_source_line_offset = e->const_table_len = 0;
        // Non-emit passes recompute the maxima from zero; the emit pass keeps the size pass's
        // values because the prelude needs them before any instruction.
        if (pass != MP_PASS_EMIT) { e->max_stack_size = e->max_exc_depth = 0; return; }
        // The prelude is measured with a null buffer to size the allocation, then written; the
        // second call also repoints line_info into the real buffer, so this order matters.
        e->fun_data = m_malloc(data, emit_prelude(data, e, null) + e->bytecode_size, 0); e->code_base = e->fun_data + emit_prelude(data, e, e->fun_data);
        // The table is sized from the previous pass's constant count, plus one entry.
        e->const_table = m_new<long>(data, e->const_table_size + 1);
    }
    public static void mp_emit_bc_end_pass(GlobalData* data, emit_t* e) {
        // Totals from this pass size the next pass's allocations.
        e->bytecode_size = e->bytecode_offset; e->line_info_size = e->line_info_offset; e->const_table_size = e->const_table_len;
        if (e->pass != MP_PASS_EMIT) return;
        // fun_data_len covers prelude plus bytecode.
        var rc = e->scope->raw_code; mp_emit_glue_assign_bytecode(data, rc, e->fun_data, e->const_table, e->scope->scope_flags); rc->fun_data_len = e->code_base + e->bytecode_size - e->fun_data;
    }
    public static byte mp_emit_bc_last_emit_was_return_value(GlobalData* data, emit_t* e) => (byte)e->last_emit_was_return_value;
    /// <summary>
    /// Only raises the maximum; a negative delta lowers stack_size without affecting it.
    /// </summary>
    public static void mp_emit_bc_adjust_stack_size(GlobalData* data, emit_t* e, long delta) { if ((e->stack_size += delta) > e->max_stack_size) e->max_stack_size = e->stack_size; }
    public static void mp_emit_bc_set_source_line(GlobalData* data, emit_t* e, long source_line) {
        // Consecutive instructions on one line share an entry, and a first line equal to the
        // initial zero is not recorded.
        if (source_line == e->last_source_line) return;
        foreach (long v in stackalloc[] { e->bytecode_offset - e->last_source_line_offset, e->last_source_line = source_line }) emit_put_uint(data, e->pass == MP_PASS_EMIT ? e->line_info : null, &e->line_info_offset, v);
        e->last_source_line_offset = e->bytecode_offset;
    }
    /// <summary>
    /// Offsets are recorded only in the size pass, and a label clears the return flag, so a return
    /// followed by a label is not reported as the last emit.
    /// </summary>
    public static void mp_emit_bc_label_assign(GlobalData* data, emit_t* e, long l) { e->last_emit_was_return_value = 0; if (e->pass == MP_PASS_SIZE) e->label_offsets[l] = e->bytecode_offset; }
    /// <summary>
    /// NAME pops level and fromlist and pushes the module (-1), FROM keeps the module and pushes a
    /// value (+1), STAR consumes the module (-1) and has no qstr operand.
    /// </summary>
    public static void mp_emit_bc_import(GlobalData* data, emit_t* e, long qst, int kind) => emit_op(data, e, kind == MP_EMIT_IMPORT_FROM ? 1 : -1, MP_BC_IMPORT_NAME + kind, kind == MP_EMIT_IMPORT_STAR ? -1 : qst);
    /// The tokens ..., False, None, True are consecutive; & 3 maps them onto LOAD_CONST_ELLIPSIS, _FALSE, _NONE, _TRUE.
    public static void mp_emit_bc_load_const_tok(GlobalData* data, emit_t* e, int tok) => emit_op(data, e, 1, tok - MP_TOKEN_KW_FALSE & 3);
    /// <summary>
    /// Zigzag keeps the operand non-negative for emit_put_uint, with the sign in the low bit: 3
    /// becomes 6, -1 becomes 1, -3 becomes 5.
    /// </summary>
    public static void mp_emit_bc_load_const_small_int(GlobalData* data, emit_t* e, long arg) => emit_op(data, e, 1, MP_BC_LOAD_CONST_SMALL_INT, arg << 1 ^ arg >> 63);
    public static void mp_emit_bc_load_const_str(GlobalData* data, emit_t* e, long qst) => emit_op(data, e, 1, MP_BC_LOAD_CONST_STRING, qst);
    public static void mp_emit_bc_load_const_obj(GlobalData* data, emit_t* e, byte* obj) => emit_op(data, e, 1, MP_BC_LOAD_CONST_OBJ, emit_const(data, e, obj));
    public static void mp_emit_bc_load_null(GlobalData* data, emit_t* e) => emit_op(data, e, 1, MP_BC_LOAD_NULL);
    /// <summary>
    /// qst is not emitted; locals are addressed by number, and kind picks FAST or DEREF.
    /// </summary>
    public static void mp_emit_bc_load_local(GlobalData* data, emit_t* e, long qst, long local_num, int kind) => emit_op(data, e, 1, MP_BC_LOAD_FAST + kind, local_num);
    public static void mp_emit_bc_load_global(GlobalData* data, emit_t* e, long qst, int kind) => emit_op(data, e, 1, MP_BC_LOAD_NAME + kind, qst);
    /// <summary>
    /// A plain load turns o into m self (+1); the super form turns class self into m self (0).
    /// </summary>
    public static void mp_emit_bc_load_method(GlobalData* data, emit_t* e, long qst, byte is_super) => emit_op(data, e, 1 - is_super, MP_BC_LOAD_METHOD + is_super, qst);
    public static void mp_emit_bc_load_build_class(GlobalData* data, emit_t* e) => emit_op(data, e, 1, MP_BC_LOAD_BUILD_CLASS);
    /// <summary>
    /// kind 0, 1, 2 select LOAD (o i to v, -1), STORE (v o i, 1 - 4 = -3) and DELETE (o i, -2).
    /// </summary>
    public static void mp_emit_bc_subscr(GlobalData* data, emit_t* e, int kind) => emit_op(data, e, kind == 0 ? -1 : kind - 4, MP_BC_LOAD_SUBSCR + kind);
    public static void mp_emit_bc_rot_three(GlobalData* data, emit_t* e) => emit_op(data, e, 0, MP_BC_ROT_THREE);
    /// <summary>
    /// LOAD replaces o (0), STORE pops v o (1 - 3 = -2), DELETE pops o (-1).
    /// </summary>
    public static void mp_emit_bc_attr(GlobalData* data, emit_t* e, long qst, int kind) => emit_op(data, e, kind == 0 ? 0 : kind - 3, MP_BC_LOAD_ATTR + kind, qst);
    public static void mp_emit_bc_rot_two(GlobalData* data, emit_t* e) => emit_op(data, e, 0, MP_BC_ROT_TWO);
    public static void mp_emit_bc_store_local(GlobalData* data, emit_t* e, long qst, long local_num, int kind) => emit_op(data, e, -1, MP_BC_STORE_FAST + kind, local_num);
    public static void mp_emit_bc_store_global(GlobalData* data, emit_t* e, long qst, int kind) => emit_op(data, e, -1, MP_BC_STORE_NAME + kind, qst);
    public static void mp_emit_bc_delete_local(GlobalData* data, emit_t* e, long qst, long local_num, int kind) => emit_op(data, e, 0, MP_BC_DELETE_FAST + kind, local_num);
    public static void mp_emit_bc_delete_global(GlobalData* data, emit_t* e, long qst, int kind) => emit_op(data, e, 0, MP_BC_DELETE_NAME + kind, qst);
    public static void mp_emit_bc_dup_top(GlobalData* data, emit_t* e) => emit_op(data, e, 1, MP_BC_DUP_TOP);
    public static void mp_emit_bc_dup_top_two(GlobalData* data, emit_t* e) => emit_op(data, e, 2, MP_BC_DUP_TOP_TWO);
    public static void mp_emit_bc_pop_top(GlobalData* data, emit_t* e) => emit_op(data, e, -1, MP_BC_POP_TOP);
    public static void mp_emit_bc_jump(GlobalData* data, emit_t* e, long label) => emit_jump(data, e, 0, MP_BC_JUMP, label);
    public static void mp_emit_bc_pop_jump_if(GlobalData* data, emit_t* e, byte cond, long label) => emit_jump(data, e, -1, MP_BC_POP_JUMP_IF_FALSE + cond, label);
    /// <summary>
    /// The -1 follows the fall-through path, where the value is popped; the jump path keeps it.
    /// </summary>
    public static void mp_emit_bc_jump_if_or_pop(GlobalData* data, emit_t* e, byte cond, long label) => emit_jump(data, e, -1, MP_BC_JUMP_IF_FALSE_OR_POP + cond, label);
    /// <summary>
    /// The block count moves above bit 0 and the flag into it; depth 0x8003 becomes 3 * 2 + 1 = 7,
    /// unwinding three entries and popping one value.
    /// </summary>
    public static void mp_emit_bc_unwind_jump(GlobalData* data, emit_t* e, long label, long depth) =>
        emit_jump(data, e, 0, MP_BC_UNWIND_JUMP, label, (depth & ~MP_EMIT_BREAK_FROM_FOR) * 2 + depth / MP_EMIT_BREAK_FROM_FOR);
    /// <summary>
    /// with turns ctx into exit self r (+2), except and finally leave the stack alone, and each
    /// setup raises exc_depth.
    /// </summary>
    public static void mp_emit_bc_setup_block(GlobalData* data, emit_t* e, long label, int kind) { emit_jump(data, e, kind == MP_EMIT_SETUP_BLOCK_WITH ? 2 : 0, MP_BC_SETUP_WITH + kind, label); emit_block_depth(data, e); }
    /// <summary>
    /// The normal path pushes None as its reason, the label is where exception and unwind paths
    /// join with theirs, and WITH_CLEANUP drops exit and self (-2).
    /// </summary>
    public static void mp_emit_bc_with_cleanup(GlobalData* data, emit_t* e, long label) { emit_op(data, e, 1, MP_BC_LOAD_CONST_NONE); mp_emit_bc_label_assign(data, e, label); emit_op(data, e, -2, MP_BC_WITH_CLEANUP); }
    public static void mp_emit_bc_pop_block(GlobalData* data, emit_t* e) { emit_op(data, e, 0, MP_BC_POP_BLOCK); e->exc_depth--; }
    public static void mp_emit_bc_end_finally(GlobalData* data, emit_t* e) => emit_op(data, e, -1, MP_BC_END_FINALLY);
    /// <summary>
    /// use_stack is ignored; the iterator replaces the object in one slot.
    /// </summary>
    public static void mp_emit_bc_get_iter(GlobalData* data, emit_t* e, byte use_stack) => emit_op(data, e, 0, MP_BC_GET_ITER);
    /// <summary>
    /// The +1 counts the value pushed on each iteration; mp_emit_bc_for_iter_end accounts for the
    /// exhausted path.
    /// </summary>
    public static void mp_emit_bc_for_iter(GlobalData* data, emit_t* e, long label) => emit_jump(data, e, 1, MP_BC_FOR_ITER, label);
    /// <summary>
    /// No bytecode: the counter drops for the iterator that FOR_ITER popped on exhaustion.
    /// </summary>
    public static void mp_emit_bc_for_iter_end(GlobalData* data, emit_t* e) => mp_emit_bc_adjust_stack_size(data, e, -1);
    public static void mp_emit_bc_pop_except(GlobalData* data, emit_t* e) => emit_op(data, e, 0, MP_BC_POP_EXCEPT);
    public static void mp_emit_bc_unary_op(GlobalData* data, emit_t* e, int op) => emit_op(data, e, 0, MP_BC_UNARY_OP, op);
    public static void mp_emit_bc_binary_op(GlobalData* data, emit_t* e, int op) => emit_op(data, e, -1, MP_BC_BINARY_OP, op);
    /// <summary>
    /// BUILD_MAP's operand is only a size hint, so it pushes one and pops nothing; the others pop
    /// n_args and push one, so a 3-tuple is -2.
    /// </summary>
    public static void mp_emit_bc_build(GlobalData* data, emit_t* e, long n_args, int kind) => emit_op(data, e, kind == MP_EMIT_BUILD_MAP ? 1 : 1 - n_args, MP_BC_BUILD_TUPLE + kind, n_args);
    public static void mp_emit_bc_store_map(GlobalData* data, emit_t* e) => emit_op(data, e, -2, MP_BC_STORE_MAP);
    /// <summary>
    /// kind is MP_EMIT_BUILD_LIST or MP_EMIT_BUILD_MAP, mapped onto STORE_COMP_LIST or _MAP,
    /// popping a value or a key-value pair.
    /// </summary>
    public static void mp_emit_bc_store_comp(GlobalData* data, emit_t* e, int kind, long index) => emit_op(data, e, -kind, MP_BC_STORE_COMP_LIST - MP_EMIT_BUILD_LIST + kind, index);
    public static void mp_emit_bc_unpack_sequence(GlobalData* data, emit_t* e, long n_args) => emit_op(data, e, n_args - 1, MP_BC_UNPACK_SEQUENCE, n_args);
    /// <summary>
    /// Pops one and pushes n_left, a list and n_right; n_left 2 and n_right 1 give operand 258.
    /// </summary>
    public static void mp_emit_bc_unpack_ex(GlobalData* data, emit_t* e, long n_left, long n_right) => emit_op(data, e, n_left + n_right, MP_BC_UNPACK_EX, n_left + 256 * n_right);
    public static void mp_emit_bc_make_function(GlobalData* data, emit_t* e, scope_t* scope, long n_pos, long n_kw) => mp_emit_bc_make_closure(data, e, scope, 0, n_pos, n_kw);
    public static void mp_emit_bc_make_closure(GlobalData* data, emit_t* e, scope_t* scope, long n_closed, long n_pos, long n_kw) {
        // Only whether defaults exist matters; the counts are not emitted.
        int d = n_pos != 0 || n_kw != 0 ? 1 : 0;
        // Defaults pop two slots and each cell pops one; two cells with defaults give delta 1 - 2
        // - 2 = -3 and MAKE_CLOSURE_DEFARGS, with the cell count as second operand.
        emit_op(data, e, 1 - 2 * d - n_closed, MP_BC_MAKE_FUNCTION + d + (n_closed > 0 ? 2 : 0), emit_const(data, e, (byte*)scope->raw_code), n_closed > 0 ? n_closed : -1);
    }
    static void emit_call(GlobalData* data, emit_t* e, long n_pos, long n_kw, long star, int method) {
        // The result takes the callee's slot, so delta counts positional args, two per keyword,
        // two for star and one self slot; a method call with 1 positional and 1 keyword gives -4.
        int s = star != 0 ? 1 : 0; emit_op(data, e, -n_pos - 2 * n_kw - 2 * s - method, MP_BC_CALL_FUNCTION + 2 * method + s, n_pos, n_kw);
    }
    public static void mp_emit_bc_call_function(GlobalData* data, emit_t* e, long n_pos, long n_kw, long star) => emit_call(data, e, n_pos, n_kw, star, 0);
    public static void mp_emit_bc_call_method(GlobalData* data, emit_t* e, long n_pos, long n_kw, long star) => emit_call(data, e, n_pos, n_kw, star, 1);
    /// <summary>
    /// The flag is set after emit_op, which clears it.
    /// </summary>
    public static void mp_emit_bc_return_value(GlobalData* data, emit_t* e) { emit_op(data, e, -1, MP_BC_RETURN_VALUE); e->last_emit_was_return_value = 1; }
    public static void mp_emit_bc_raise_varargs(GlobalData* data, emit_t* e, long n_args) => emit_op(data, e, -n_args, MP_BC_RAISE_VARARGS, n_args);
    /// <summary>
    /// YIELD_VALUE swaps the yielded value for the sent one (0); YIELD_FROM turns it v into r (-1).
    /// </summary>
    public static void mp_emit_bc_yield(GlobalData* data, emit_t* e, int kind) => emit_op(data, e, -kind, MP_BC_YIELD_VALUE + kind);
    /// <summary>
    /// A handler starts with the exception pushed and an active except entry, so both counters
    /// rise.
    /// </summary>
    public static void mp_emit_bc_start_except_handler(GlobalData* data, emit_t* e) { mp_emit_bc_adjust_stack_size(data, e, 1); emit_block_depth(data, e); }
    public static void mp_emit_bc_end_except_handler(GlobalData* data, emit_t* e) => e->exc_depth--;
    /// <summary>
    /// The raw code stays MP_CODE_RESERVED until mp_emit_glue_assign_bytecode is called.
    /// </summary>
    public static mp_raw_code_t* mp_emit_glue_new_raw_code(GlobalData* data) => (mp_raw_code_t*)new_object(data, new mp_raw_code_t { kind = MP_CODE_RESERVED });
    public static void mp_emit_glue_assign_bytecode(GlobalData* data, mp_raw_code_t* rc, byte* code, long* const_table, long scope_flags) {
        // n_pos_args is read back from the written code via vm_code_info, not passed in; the
        // buffer and table pointers are stored.
        rc->kind = MP_CODE_BYTECODE; rc->scope_flags = (byte)scope_flags; rc->n_pos_args = vm_code_info(data, code)[-3]; rc->fun_data = code; rc->const_table = const_table;
    }
}
