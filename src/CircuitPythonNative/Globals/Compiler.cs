/*
 * Compiles a parse tree to bytecode through the emit_bc functions. mp_compile creates the module
 * scope and runs a scope pass over each scope; compile_make_function appends nested scopes to the
 * list as they are found. It then resolves free and cell variables across scopes, numbers each
 * scope's locals by rank, and runs the size and emit passes per scope before freeing it.
 * compile_node dispatches on parse rules. Labels come from e->next_label, which restarts at 1 on
 * every pass, so every pass must reserve labels in the same order to get the same numbers.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals {
    /// <summary>
    /// compile_is_function treats every kind above SCOPE_CLASS as function-like, which covers
    /// lambdas and comprehensions.
    /// </summary>
    public const int SCOPE_MODULE = 0, SCOPE_CLASS = 1, SCOPE_LAMBDA = 2, SCOPE_LIST_COMP = 3, SCOPE_DICT_COMP = 4, SCOPE_GEN_EXPR = 6, SCOPE_FUNCTION = 7;
    public const byte ID_INFO_KIND_GLOBAL_IMPLICIT = 0, ID_INFO_KIND_GLOBAL_EXPLICIT = 1, ID_INFO_KIND_LOCAL = 2, ID_INFO_KIND_CELL = 3, ID_INFO_KIND_FREE = 4,
        ID_FLAG_IS_PARAM = 1, ID_FLAG_IS_STAR_PARAM = 4, ID_FLAG_VIA_NONLOCAL = 8;
    const int LOAD = 0, STORE = 1, DELETE = 2;
    public static void init_compiler(GlobalData* data) {
        // Names for the scope kinds that have no source name; function and class scopes take
        // theirs from the parse node.
        byte* t = &data->scope.scope_simple_name_table; t[SCOPE_MODULE] = (byte)MP_QSTR__lt_module_gt_; t[SCOPE_LAMBDA] = (byte)MP_QSTR__lt_lambda_gt_;
        t[SCOPE_LIST_COMP] = (byte)MP_QSTR__lt_listcomp_gt_; t[SCOPE_DICT_COMP] = (byte)MP_QSTR__lt_dictcomp_gt_; t[SCOPE_GEN_EXPR] = (byte)MP_QSTR__lt_genexpr_gt_;
    }
    /// <summary>
    /// Each scope starts with room for 8 identifiers and owns its id_info array, which scope_free
    /// releases.
    /// </summary>
    public static scope_t* scope_new(GlobalData* data, int kind, long pn, long source_file, long emit_options) => (scope_t*)new_object(data, new scope_t {
        kind = kind, pn = pn, source_file = source_file, emit_options = emit_options, raw_code = mp_emit_glue_new_raw_code(data), id_info = m_new<id_info_t>(data, 8), id_info_alloc = 8,
        simple_name = kind == SCOPE_FUNCTION || kind == SCOPE_CLASS ? compile_name(data, pn, 0) : (&data->scope.scope_simple_name_table)[kind] });
    public static void scope_free(GlobalData* data, scope_t* scope) { m_free(data, (byte*)scope->id_info); m_free(data, (byte*)scope); }
    public static id_info_t* scope_find_or_add_id(GlobalData* data, scope_t* s, long qst, byte* added) {
        var id = scope_find(data, s, qst); if ((*added = (byte)(id == null ? 1 : 0)) == 0) return id;
        // Doubles capacity when full, for example 8 to 16.
        if (s->id_info_len == s->id_info_alloc) s->id_info = (id_info_t*)m_realloc(data, (byte*)s->id_info, (s->id_info_alloc *= 2) * sizeof(id_info_t));
        id = &s->id_info[s->id_info_len++]; id->qst = qst; return id;
    }
    public static id_info_t* scope_find(GlobalData* data, scope_t* scope, long qst) { for (long i = 0; i < scope->id_info_len; i++) if (scope->id_info[i].qst == qst) return &scope->id_info[i]; return null; }
    public static id_info_t* scope_find_global(GlobalData* data, scope_t* scope, long qst) { while (scope->parent != null) scope = scope->parent; return scope_find(data, scope, qst); }
    /// <summary>
    /// Walks enclosing scopes outward, stopping before the module scope, and skips class scopes
    /// except for __class__. An explicit global leaves the id global, and an implicit global
    /// continues the walk. A local becomes a cell, every scope in between gains a free entry to
    /// carry the value down, and the id itself becomes free.
    /// </summary>
    public static void scope_find_local_and_close_over(GlobalData* data, scope_t* scope, id_info_t* id, long qst) {
        for (var o = scope->parent; o != null && o->kind != SCOPE_MODULE; o = o->parent) {
            var f = o->kind == SCOPE_CLASS && qst != MP_QSTR___class__ ? null : scope_find(data, o, qst);
            if (f == null || f->kind == ID_INFO_KIND_GLOBAL_IMPLICIT) continue;
            if (f->kind == ID_INFO_KIND_GLOBAL_EXPLICIT) return;
            if (f->kind == ID_INFO_KIND_LOCAL) f->kind = ID_INFO_KIND_CELL;
            byte added; for (var s = scope->parent; s != o; s = s->parent) { var x = scope_find_or_add_id(data, s, qst, &added); if (added != 0) x->kind = ID_INFO_KIND_FREE; }
            id->kind = ID_INFO_KIND_FREE; return;
        }
    }
    public static void mp_emit_common_get_id_for_load(GlobalData* data, scope_t* scope, long qst) { byte added; scope_find_or_add_id(data, scope, qst, &added); }
    public static void mp_emit_common_get_id_for_modification(GlobalData* data, scope_t* scope, long qst) {
        byte added; var id = scope_find_or_add_id(data, scope, qst, &added);
        // The first modification makes a name local unless it was declared nonlocal; an explicit
        // global keeps its kind.
        if (id->kind == ID_INFO_KIND_GLOBAL_IMPLICIT && (id->flags & ID_FLAG_VIA_NONLOCAL) == 0) id->kind = ID_INFO_KIND_LOCAL;
    }
    public static void mp_emit_common_id_op(GlobalData* data, emit_t* emit, _mp_emit_method_table_id_ops_t* emit_method_table, scope_t* scope, long qst) {
        var id = scope_find(data, scope, qst);
        // A ranked id uses a local slot, fast for plain locals and deref for cells and free
        // variables. Anything else is a global, loaded directly in functions or for explicit
        // globals, and by name lookup in module and class bodies.
        if (compile_local_rank(data, scope, id) >= 0) emit_method_table->local(data, emit, qst, id->local_num, id->kind == ID_INFO_KIND_LOCAL ? MP_EMIT_IDOP_LOCAL_FAST : MP_EMIT_IDOP_LOCAL_DEREF);
        else emit_method_table->global(data, emit, qst, id->kind == ID_INFO_KIND_GLOBAL_EXPLICIT || compile_is_function(data, scope) ? MP_EMIT_IDOP_GLOBAL_GLOBAL : MP_EMIT_IDOP_GLOBAL_NAME);
    }
    /// <summary>
    /// The rank orders local numbering. Parameters take the rank stored above the flag bit (0
    /// positional, 1 keyword-only, higher for star forms), free variables take 4, and cells or
    /// function locals take 5. Rank -1 marks names that are looked up by name instead of held in a
    /// slot.
    /// </summary>
    static int compile_local_rank(GlobalData* data, scope_t* s, id_info_t* id) => (id->flags & ID_FLAG_IS_PARAM) != 0 ? id->flags >> 1 : id->kind == ID_INFO_KIND_FREE ? 4
        : id->kind == ID_INFO_KIND_CELL || id->kind == ID_INFO_KIND_LOCAL && compile_is_function(data, s) ? 5 : -1;
    public static byte* mp_compile(GlobalData* data, mp_parse_tree_t* parse_tree, long source_file, int emit_opt, byte is_repl) {
        // REPL printing is on when requested or when the root is single_input.
        var e = emit_bc_new(data); e->source_file = source_file; e->is_repl = is_repl != 0 || compile_kind(data, parse_tree->root) == RULE_single_input ? 1 : 0;
        e->scope_head = e->scope_tail = scope_new(data, SCOPE_MODULE, parse_tree->root, source_file, emit_opt);
        // scope_tail grows while this loop runs, so nested scopes found in the pass are visited
        // too.
        for (var s = e->scope_head; s != null; s = s->next) compile_scope(data, e, s, MP_PASS_SCOPE);
        for (var s = e->scope_head; s != null; s = s->next)
            for (long i = 0; i < s->id_info_len; i++) {
                // e->scope is set so a compile_error here reports the right scope name.
                var id = &s->id_info[i]; e->scope = s;
                if (id->kind == ID_INFO_KIND_GLOBAL_IMPLICIT) scope_find_local_and_close_over(data, s, id, id->qst);
                // A nonlocal that found no enclosing binding is still an implicit global after
                // resolution.
                if (id->kind == ID_INFO_KIND_GLOBAL_IMPLICIT && (id->flags & ID_FLAG_VIA_NONLOCAL) != 0) compile_error(data, e, s->pn, "no binding for nonlocal found"u8);
            }
        emit_bc_set_max_num_labels(data, e, e->max_num_labels);
        // The module's raw code is kept before its scope is freed below.
        var rc = e->scope_head->raw_code;
        for (scope_t* s = e->scope_head, next; s != null; s = next) {
            // Locals are numbered in rank order 0 to 5, and by declaration order within a rank.
            // For example, def f(a, b): x = 1 gives a 0, b 1 and x 2.
            for (int r = 0; r < 6; r++) for (long i = 0; i < s->id_info_len; i++) if (compile_local_rank(data, s, &s->id_info[i]) == r) s->id_info[i].local_num = (ushort)s->num_locals++;
            // The next pointer is read before the scope is freed. A parent precedes its children,
            // so its later passes can still find them.
            compile_scope(data, e, s, MP_PASS_SIZE); compile_scope(data, e, s, MP_PASS_EMIT); next = s->next; scope_free(data, s);
        }
        emit_bc_free(data, e); mp_parse_tree_clear(data, parse_tree); return mp_make_function_from_raw_code(data, rc, null, null);
    }
    static void compile_error(GlobalData* data, emit_t* e, long pn, ReadOnlySpan<byte> message) {
        var x = mp_obj_new_exception_msg(data, &data->objexcept.mp_type_SyntaxError, MP_ERROR_TEXT(data, message));
        // The SyntaxError uses the node's line when pn is a struct node, and otherwise the last
        // line seen; nlr_jump does not return.
        mp_obj_exception_add_traceback(data, x, e->source_file, MP_PARSE_NODE_IS_STRUCT(pn) ? MP_PARSE_NODE_STRUCT(pn)->source_line : e->line, e->scope->simple_name); nlr_jump(data, x);
    }
    /// <summary>
    /// These helpers treat a leaf node as having kind 0, no children and a null node array.
    /// </summary>
    static int compile_kind(GlobalData* data, long pn) => MP_PARSE_NODE_IS_STRUCT(pn) ? MP_PARSE_NODE_STRUCT_KIND(MP_PARSE_NODE_STRUCT(pn)) : 0;
    static int compile_count(GlobalData* data, long pn) => MP_PARSE_NODE_IS_STRUCT(pn) ? MP_PARSE_NODE_STRUCT_NUM_NODES(MP_PARSE_NODE_STRUCT(pn)) : 0;
    static long* compile_nodes(GlobalData* data, long pn) => MP_PARSE_NODE_IS_STRUCT(pn) ? MP_PARSE_NODE_STRUCT_NODES(MP_PARSE_NODE_STRUCT(pn)) : null;
    static long compile_name(GlobalData* data, long pn, int i) => MP_PARSE_NODE_LEAF_ARG(compile_nodes(data, pn)[i]);
    static bool compile_is_function(GlobalData* data, scope_t* s) => s->kind > SCOPE_CLASS;
    static void compile_none(GlobalData* data, emit_t* e) => mp_emit_bc_load_const_tok(data, e, MP_TOKEN_KW_NONE);
    static void compile_two(GlobalData* data, emit_t* e, long pn) { long* n = compile_nodes(data, pn); compile_node(data, e, n[0]); compile_node(data, e, n[1]); }
    static void compile_or_none(GlobalData* data, emit_t* e, long pn) { if (pn == 0) compile_none(data, e); else compile_node(data, e, pn); }
    /// <summary>
    /// Reserves n consecutive labels and returns the first; for example, with next_label 5 and n =
    /// 3 it returns 5 and leaves 8.
    /// </summary>
    static long compile_label(GlobalData* data, emit_t* e, int n) => (e->next_label += n) - n;
    static void compile_id(GlobalData* data, emit_t* e, long qst, int op) {
        // The scope pass only records identifiers; later passes emit the load, store or delete.
        if (e->pass == MP_PASS_SCOPE) { if (op == LOAD) mp_emit_common_get_id_for_load(data, e->scope, qst); else mp_emit_common_get_id_for_modification(data, e->scope, qst); return; }
        _mp_emit_method_table_id_ops_t t; t.local = op == LOAD ? &mp_emit_bc_load_local : op == STORE ? &mp_emit_bc_store_local : &mp_emit_bc_delete_local;
        t.global = op == LOAD ? &mp_emit_bc_load_global : op == STORE ? &mp_emit_bc_store_global : &mp_emit_bc_delete_global; mp_emit_common_id_op(data, e, &t, e->scope, qst);
    }
    /// <summary>
    /// Overwrites the kind but ORs in the flags, so earlier flags survive.
    /// </summary>
    static id_info_t* compile_declare(GlobalData* data, scope_t* s, long qst, byte kind, byte flags) { byte added; var id = scope_find_or_add_id(data, s, qst, &added); id->kind = kind; id->flags |= flags; return id; }
    /// One pass over a scope; label 0 is where a return from inside a finally or with block lands.
    static void compile_scope(GlobalData* data, emit_t* e, scope_t* s, int pass) {
        // Resetting to label 1 keeps label numbers equal across passes, with 0 kept for the
        // return-from-finally target. Functions and generator expressions end by returning None.
        long pn = s->pn; long* n = compile_nodes(data, pn); int k = s->kind; bool f = k == SCOPE_FUNCTION, none = f || k == SCOPE_GEN_EXPR; mp_emit_bc_start_pass(data, e, pass, s); e->next_label = 1;
        // An eval_input module compiles its expression and returns that value; any other module
        // returns None.
        if (k == SCOPE_MODULE) { none = compile_kind(data, pn) != RULE_eval_input; compile_node(data, e, none ? pn : n[0]); }
        else if (k == SCOPE_CLASS) {
            // The class body sets __module__ from __name__ and __qualname__ to the class name.
            // After the body, it returns the __class__ cell.
            compile_id(data, e, MP_QSTR___name__, LOAD); compile_id(data, e, MP_QSTR___module__, STORE); mp_emit_bc_load_const_str(data, e, s->simple_name);
            compile_id(data, e, MP_QSTR___qualname__, STORE); compile_node(data, e, n[2]);
            mp_emit_bc_load_local(data, e, MP_QSTR___class__, compile_declare(data, s, MP_QSTR___class__, ID_INFO_KIND_CELL, 0)->local_num, MP_EMIT_IDOP_LOCAL_FAST);
        }
        else if (f || k == SCOPE_LAMBDA) compile_node(data, e, n[f ? 3 : 1]);
        else {
            // A comprehension scope has one positional parameter named after the scope, which
            // receives the iterator passed in by the call site.
            compile_declare(data, s, s->simple_name, ID_INFO_KIND_LOCAL, ID_FLAG_IS_PARAM); s->num_pos_args = 1;
            // A generator expression becomes a generator; list and dict comprehensions start from
            // an empty container.
            if (none) s->scope_flags |= MP_SCOPE_FLAG_GENERATOR; else mp_emit_bc_build(data, e, 0, k - SCOPE_LIST_COMP + MP_EMIT_BUILD_LIST);
            compile_comp_for(data, e, n[1], n[0], 1);
        }
        if (none) compile_none(data, e);
        // When a return inside a finally or with block stored its value under <module>, a block at
        // label 0 loads and returns it. The return before it keeps normal flow out of that block.
        if (scope_find(data, s, MP_QSTR__lt_module_gt_) != null) { mp_emit_bc_return_value(data, e); mp_emit_bc_label_assign(data, e, 0); compile_id(data, e, MP_QSTR__lt_module_gt_, LOAD); }
        mp_emit_bc_return_value(data, e); mp_emit_bc_end_pass(data, e);
        e->max_num_labels = Math.Max(e->max_num_labels, e->next_label);
    }
    static void compile_make_function(GlobalData* data, emit_t* e, long pn, int kind, long ps) {
        var sc = e->scope; long n_pos = 0, n_kw = 0, n_closed = 0; bool star = false;
        // Later passes find the child scope by matching its parse node while walking forward
        // through the list. The scope pass creates it and appends it.
        if (e->pass != MP_PASS_SCOPE) while (sc->pn != pn) sc = sc->next;
        else { sc = scope_new(data, kind, pn, e->source_file, sc->emit_options); sc->parent = e->scope; e->scope_tail = e->scope_tail->next = sc; }
        for (int i = 0; i < compile_count(data, ps); i++) {
            // A plain parameter has rank 0 before any star and rank 1 after one; star forms take
            // their rule's offset plus one.
            long p = compile_nodes(data, ps)[i], name = compile_name(data, p, 0), v = compile_nodes(data, p)[2]; int k = compile_kind(data, p), rank = k != RULE_param ? k - RULE_param + 1 : star ? 1 : 0;
            star |= k != RULE_param;
            // A bare '*' has no name: it only switches later parameters to keyword-only.
            if (e->pass == MP_PASS_SCOPE && name != 0) {
                compile_declare(data, sc, name, ID_INFO_KIND_LOCAL, (byte)(rank << 1 | ID_FLAG_IS_PARAM));
                if (rank == 0) { sc->num_pos_args++; sc->num_def_pos_args += v != 0 ? 1 : 0; }
                else if (rank == 1) sc->num_kwonly_args++; else sc->scope_flags |= rank == 2 ? MP_SCOPE_FLAG_VARARGS : MP_SCOPE_FLAG_VARKEYWORDS;
            }
            if (v == 0) continue;
            // Positional defaults are pushed in order. The first keyword-only default first packs
            // those into a tuple, or pushes null, and then opens a map that every keyword default
            // is stored into.
            if (!star) { compile_node(data, e, v); n_pos++; continue; }
            if (n_kw++ == 0) { if (n_pos > 0) mp_emit_bc_build(data, e, n_pos, MP_EMIT_BUILD_TUPLE); else mp_emit_bc_load_null(data, e); mp_emit_bc_build(data, e, 0, MP_EMIT_BUILD_MAP); }
            mp_emit_bc_load_const_str(data, e, name); compile_node(data, e, v); mp_emit_bc_store_map(data, e);
        }
        // With only positional defaults, null fills the keyword-defaults slot.
        if (n_pos > 0 && n_kw == 0) { mp_emit_bc_build(data, e, n_pos, MP_EMIT_BUILD_TUPLE); mp_emit_bc_load_null(data, e); }
        // Each free variable of the child is loaded from the current scope's slot in the child's
        // id order and counted as closed over.
        for (long i = 0; i < sc->id_info_len; i++)
            if (sc->id_info[i].kind == ID_INFO_KIND_FREE) { var o = scope_find(data, e->scope, sc->id_info[i].qst); mp_emit_bc_load_local(data, e, o->qst, o->local_num, MP_EMIT_IDOP_LOCAL_FAST); n_closed++; }
        mp_emit_bc_make_closure(data, e, sc, n_closed, n_pos, n_kw);
    }
    static void compile_node(GlobalData* data, emit_t* e, long pn) {
        // l1 and l2 are the next two label numbers; a case uses them only after reserving them by
        // advancing next_label.
        var s = e->scope; long arg = MP_PARSE_NODE_LEAF_ARG(pn), lk = MP_PARSE_NODE_LEAF_KIND(pn), len, l1 = e->next_label, l2 = l1 + 1;
        if (lk == MP_PARSE_NODE_SMALL_INT) mp_emit_bc_load_const_small_int(data, e, MP_PARSE_NODE_LEAF_SMALL_INT(pn));
        else if (lk == MP_PARSE_NODE_ID) compile_id(data, e, arg, LOAD);
        else if (lk == MP_PARSE_NODE_STRING) mp_emit_bc_load_const_str(data, e, arg);
        else if (lk == MP_PARSE_NODE_BYTES) mp_emit_bc_load_const_obj(data, e, e->pass == MP_PASS_EMIT ? mp_obj_new_bytes(data, qstr_data(data, arg, &len), len) : null);
        else if (lk == MP_PARSE_NODE_TOKEN) mp_emit_bc_load_const_tok(data, e, (int)arg);
        if (!MP_PARSE_NODE_IS_STRUCT(pn)) return;
        mp_emit_bc_set_source_line(data, e, e->line = MP_PARSE_NODE_STRUCT(pn)->source_line);
        long* n = compile_nodes(data, pn); int count = compile_count(data, pn), rule = compile_kind(data, pn), last = count - 1;
        switch (rule) {
            case RULE_suite: case RULE_file_input: case RULE_single_input: case RULE_pass: case RULE_tuple: case RULE_list:
                for (int i = 0; i < count; i++) compile_node(data, e, n[i]);
                // For tuple and list, the compiled items are then built into the container.
                if (rule >= RULE_tuple) mp_emit_bc_build(data, e, count, rule - RULE_tuple + MP_EMIT_BUILD_TUPLE);
                break;
            case RULE_expr_stmt:
                // At module level in a REPL, each expression statement is wrapped in a
                // __repl_print__ call, so its non-None result is printed.
                bool print = e->is_repl != 0 && s->kind == SCOPE_MODULE; if (print) compile_id(data, e, MP_QSTR___repl_print__, LOAD);
                compile_node(data, e, n[0]); if (print) mp_emit_bc_call_function(data, e, 1, 0, 0);
                mp_emit_bc_pop_top(data, e); break;
            // For a = b = v, the value is compiled once and duplicated for every target except the
            // last.
            case RULE_assign: compile_node(data, e, n[last]); for (int i = 0; i < last; i++) { if (i < last - 1) mp_emit_bc_dup_top(data, e); compile_assign(data, e, n[i], STORE); } break;
            case RULE_augassign:
                // The target's object, and its index for a subscript, stay on the stack from the
                // load half for the store half. The operator comes from the small-int leaf.
                compile_assign(data, e, n[0], LOAD, true); compile_node(data, e, n[2]); mp_emit_bc_binary_op(data, e, (int)MP_PARSE_NODE_LEAF_SMALL_INT(n[1])); compile_assign(data, e, n[0], STORE, true); break;
            case RULE_break: case RULE_continue:
                // A break label of 0 means there is no enclosing loop. The unwind depth counts
                // exception blocks opened since the loop began; a break from a for loop also pops
                // the iterator.
                var loop = e->loop; bool b = rule == RULE_break; if (loop.break_label == 0) goto default;
                mp_emit_bc_unwind_jump(data, e, b ? loop.break_label : loop.continue_label, e->exc_depth - loop.except_level | (b ? loop.from_for : 0)); break;
            case RULE_del_stmt: for (int i = 0; i < count; i++) compile_assign(data, e, n[i], DELETE); break;
            case RULE_return_stmt:
                if (s->kind != SCOPE_FUNCTION) compile_error(data, e, pn, "'return' outside function"u8);
                compile_or_none(data, e, n[0]); if (e->finally_depth == 0) { mp_emit_bc_return_value(data, e); break; }
                // Inside a finally or with block, the value is stored under <module> and control
                // unwinds to label 0, which returns it.
                compile_id(data, e, MP_QSTR__lt_module_gt_, STORE); mp_emit_bc_unwind_jump(data, e, 0, e->exc_depth); break;
            // Emits 0, 1 or 2 arguments for a bare raise, a raise of an exception, or a raise with
            // a cause.
            case RULE_raise_stmt: compile_two(data, e, pn); mp_emit_bc_raise_varargs(data, e, n[1] != 0 ? 2 : n[0] != 0 ? 1 : 0); break;
            case RULE_global_stmt: case RULE_nonlocal_stmt:
                bool g = rule == RULE_global_stmt;
                // Declarations are recorded only in the scope pass. A nonlocal becomes an implicit
                // global flagged via-nonlocal until mp_compile resolves it. Redeclaring a
                // parameter, declaring global after nonlocal, and declaring nonlocal at module
                // level are rejected.
                for (int i = 0; i < count && e->pass == MP_PASS_SCOPE; i++) {
                    var id = compile_declare(data, s, compile_name(data, pn, i), g ? ID_INFO_KIND_GLOBAL_EXPLICIT : ID_INFO_KIND_GLOBAL_IMPLICIT, g ? (byte)0 : ID_FLAG_VIA_NONLOCAL);
                    if ((id->flags & ID_FLAG_IS_PARAM) != 0 || (g ? (id->flags & ID_FLAG_VIA_NONLOCAL) != 0 : s->kind == SCOPE_MODULE)) compile_error(data, e, pn, "identifier redefined as global"u8);
                }
                break;
            case RULE_assert_stmt:
                // A true test jumps over the raise to l1; an optional message is passed to
                // AssertionError.
                e->next_label++; compile_node(data, e, n[0]); mp_emit_bc_pop_jump_if(data, e, 1, l1); mp_emit_bc_load_global(data, e, MP_QSTR_AssertionError, MP_EMIT_IDOP_GLOBAL_GLOBAL);
                if (n[1] != 0) { compile_node(data, e, n[1]); mp_emit_bc_call_function(data, e, 1, 0, 0); }
                mp_emit_bc_raise_varargs(data, e, 1); mp_emit_bc_label_assign(data, e, l1); break;
            case RULE_import_name: for (int i = 0; i < count; i++) compile_import_name(data, e, n[i], MP_EMIT_IMPORT_NAME); break;
            case RULE_import_from: compile_import_from(data, e, n, count); break;
            case RULE_if_stmt: case RULE_cond_expr:
                // An if statement's nodes alternate test and body, with an optional trailing else;
                // c = 1 swaps the indices for the expression form. l1 is the shared end label.
                int c = rule == RULE_cond_expr ? 1 : 0; e->next_label++; // a conditional expression is (body, test, else)
                for (int i = 0; i < last; i += 2) {
                    // Each branch reserves a fresh l2 where the next test starts.
                    l2 = e->next_label++; compile_node(data, e, n[i + c]); mp_emit_bc_pop_jump_if(data, e, 0, l2); compile_node(data, e, n[i + 1 - c]);
                    if (i + 2 < count) mp_emit_bc_jump(data, e, l1);
                    // In the expression form, the value pushed by the taken branch is not on the
                    // stack at l2, so the stack size is reduced by 1.
                    mp_emit_bc_label_assign(data, e, l2); mp_emit_bc_adjust_stack_size(data, e, -c);
                }
                // An odd count means a trailing else.
                if ((count & 1) != 0) compile_node(data, e, n[last]);
                mp_emit_bc_label_assign(data, e, l1); break;
            case RULE_while_stmt: case RULE_for_stmt: compile_loop(data, e, n, rule == RULE_for_stmt); break;
            case RULE_try_stmt: compile_try(data, e, n, count); break;
            case RULE_with_stmt: compile_with(data, e, n, count); break;
            case RULE_funcdef: compile_make_function(data, e, pn, SCOPE_FUNCTION, n[1]); compile_id(data, e, compile_name(data, pn, 0), STORE); break;
            case RULE_classdef:
                mp_emit_bc_load_build_class(data, e); compile_make_function(data, e, pn, SCOPE_CLASS, 0);
                // Calls __build_class__ with the body function and the name already counted as 2
                // positionals, followed by the bases and keywords.
                mp_emit_bc_load_const_str(data, e, compile_name(data, pn, 0)); compile_call_args(data, e, n[1], 2, false); compile_id(data, e, compile_name(data, pn, 0), STORE); break;
            case RULE_lambdef: compile_make_function(data, e, pn, SCOPE_LAMBDA, n[0]); break;
            case RULE_or_test: case RULE_and_test:
                // Each operand except the last keeps its value and jumps to l1 when it decides the
                // result (true for or, false for and); otherwise it is popped.
                e->next_label++; for (int i = 0; i < last; i++) { compile_node(data, e, n[i]); mp_emit_bc_jump_if_or_pop(data, e, (byte)(rule == RULE_or_test ? 1 : 0), l1); }
                compile_node(data, e, n[last]); mp_emit_bc_label_assign(data, e, l1); break;
            case RULE_binary_op: case RULE_comparison:
                if (count > 3) e->next_label += 2;
                compile_node(data, e, n[0]);
                for (int i = 1; i < count; i += 2) {
                    // With more than one operator, the right operand is kept below each result. A
                    // false result jumps to l1, where that leftover operand is removed; the normal
                    // path jumps to l2.
                    compile_node(data, e, n[i + 1]); if (i < count - 2) { mp_emit_bc_dup_top(data, e); mp_emit_bc_rot_three(data, e); }
                    mp_emit_bc_binary_op(data, e, (int)MP_PARSE_NODE_LEAF_SMALL_INT(n[i])); if (i < count - 2) mp_emit_bc_jump_if_or_pop(data, e, 0, l1);
                }
                if (count <= 3) break;
                mp_emit_bc_jump(data, e, l2); mp_emit_bc_label_assign(data, e, l1); mp_emit_bc_adjust_stack_size(data, e, 1); mp_emit_bc_rot_two(data, e); mp_emit_bc_pop_top(data, e); mp_emit_bc_label_assign(data, e, l2); break;
            case RULE_not_test: case RULE_unary_op:
                compile_node(data, e, n[last]); mp_emit_bc_unary_op(data, e, rule == RULE_not_test ? MP_UNARY_OP_NOT : (int)MP_PARSE_NODE_LEAF_SMALL_INT(n[0])); break;
            case RULE_yield_expr: case RULE_yield_from:
                if (!compile_is_function(data, s)) compile_error(data, e, pn, "'yield' outside function"u8);
                s->scope_flags |= MP_SCOPE_FLAG_GENERATOR; compile_or_none(data, e, n[0]);
                // yield from turns the operand into an iterator and sends None first; a generator
                // flag is set on the scope.
                if (rule == RULE_yield_from) { mp_emit_bc_get_iter(data, e, 0); compile_none(data, e); }
                mp_emit_bc_yield(data, e, rule - RULE_yield_expr + MP_EMIT_YIELD_VALUE); break;
            // The map is created with a size hint of count, then each key and value pair is
            // stored.
            case RULE_dict: mp_emit_bc_build(data, e, count, MP_EMIT_BUILD_MAP); for (int i = 0; i < count; i++) { compile_two(data, e, n[i]); mp_emit_bc_store_map(data, e); } break;
            case RULE_list_comp: case RULE_generator: case RULE_dict_comp:
                compile_make_function(data, e, pn, rule == RULE_list_comp ? SCOPE_LIST_COMP : rule == RULE_dict_comp ? SCOPE_DICT_COMP : SCOPE_GEN_EXPR, 0);
                // The outermost iterable is evaluated in the enclosing scope and turned into an
                // iterator. It is passed as the comprehension function's single argument.
                compile_node(data, e, compile_nodes(data, n[1])[1]); mp_emit_bc_get_iter(data, e, 0); mp_emit_bc_call_function(data, e, 1, 0, 0); break;
            case RULE_call:
                bool method = compile_kind(data, n[0]) == RULE_attr; long target = method ? compile_nodes(data, n[0])[0] : n[0]; long* t = compile_nodes(data, target);
                // A zero-argument super() inside a function with positional parameters pushes the
                // __class__ cell and the first identifier, id_info[0].
                bool super = s->kind == SCOPE_FUNCTION && s->num_pos_args > 0 && compile_kind(data, target) == RULE_call && t[0] == mp_parse_node_new_leaf(MP_PARSE_NODE_ID, MP_QSTR_super) && compile_count(data, t[1]) == 0;
                if (super) { compile_id(data, e, MP_QSTR___class__, LOAD); compile_id(data, e, s->id_info[0].qst, LOAD); } else compile_node(data, e, target);
                // The super flag makes the method lookup go through those two values.
                if (method) mp_emit_bc_load_method(data, e, compile_name(data, n[0], 1), (byte)(super ? 1 : 0));
                compile_call_args(data, e, n[1], 0, method); break;
            case RULE_attr: case RULE_subscript: compile_assign(data, e, pn, LOAD); break;
            // Missing start and stop become None; the step is compiled only when present, giving a
            // 2- or 3-part slice.
            case RULE_slice: compile_or_none(data, e, n[0]); compile_or_none(data, e, n[1]); compile_node(data, e, n[2]); mp_emit_bc_build(data, e, n[2] != 0 ? 3 : 2, MP_EMIT_BUILD_SLICE); break;
            // The node holds the object pointer itself.
            case RULE_const_object: mp_emit_bc_load_const_obj(data, e, (byte*)n[0]); break;
            default: compile_error(data, e, pn, "invalid syntax"u8); break;
        }
    }
    /// Compiles a target for op; aug: the halves of an augmented assignment, which keep the target's object (and index) on the stack.
    static void compile_assign(GlobalData* data, emit_t* e, long pn, int op, bool aug = false) {
        // In the store half of an augmented assignment, the target's parts are already on the
        // stack from the load half.
        int rule = compile_kind(data, pn), count = compile_count(data, pn), star = -1; long* n = compile_nodes(data, pn); bool eval = !aug || op == LOAD;
        if (MP_PARSE_NODE_IS_ID(pn)) compile_id(data, e, MP_PARSE_NODE_LEAF_ARG(pn), op);
        else if (rule == RULE_attr) {
            if (eval) compile_node(data, e, n[0]);
            // The load half duplicates the object so it survives the attribute load; the store
            // half rotates it above the new value.
            if (aug) { if (op == LOAD) mp_emit_bc_dup_top(data, e); else mp_emit_bc_rot_two(data, e); }
            mp_emit_bc_attr(data, e, compile_name(data, pn, 1), op);
        }
        else if (rule == RULE_subscript) {
            if (eval) compile_two(data, e, pn);
            // The same applies to a subscript's object and index pair.
            if (aug) { if (op == LOAD) mp_emit_bc_dup_top_two(data, e); else mp_emit_bc_rot_three(data, e); }
            mp_emit_bc_subscr(data, e, op);
        }
        else if (op == LOAD) compile_node(data, e, pn);
        else if (rule is RULE_tuple or RULE_list && !aug) {
            // For a, *b, c the star index is 1 and one target follows it. A delete skips unpacking
            // and deletes each target in turn.
            for (int i = 0; i < count && op == STORE; i++) if (compile_kind(data, n[i]) == RULE_star_expr) star = i;
            if (star >= 0) mp_emit_bc_unpack_ex(data, e, star, count - star - 1); else if (op == STORE) mp_emit_bc_unpack_sequence(data, e, count);
            for (int i = 0; i < count; i++) compile_assign(data, e, i == star ? compile_nodes(data, n[i])[0] : n[i], op);
        }
        else compile_error(data, e, pn, "can't assign to expression"u8);
    }
    /// <summary>
    /// n_pos starts at the count of positionals already pushed, for example 2 for a class call.
    /// </summary>
    static void compile_call_args(GlobalData* data, emit_t* e, long args, long n_pos, bool method) {
        long n_kw = 0, star = 0, dstar = 0;
        for (int i = 0; i < compile_count(data, args); i++) {
            long a = compile_nodes(data, args)[i]; long* an = compile_nodes(data, a); int r = compile_kind(data, a);
            // A second *arg, a second **kwargs, or a positional after *arg is invalid syntax;
            // keywords may follow *arg.
            if (r == RULE_arg_star ? star != 0 : r == RULE_arg_dstar ? dstar != 0 : star != 0 && r != RULE_arg_keyword) compile_error(data, e, a, "invalid syntax"u8);
            if (r == RULE_arg_star) star = an[0];
            else if (r == RULE_arg_dstar) dstar = an[0];
            else if (r == RULE_arg_keyword) { mp_emit_bc_load_const_str(data, e, compile_name(data, a, 0)); compile_node(data, e, an[1]); n_kw++; }
            else { compile_node(data, e, a); n_pos++; }
        }
        // If either star form is present, both slots are pushed, with null for the missing one.
        if ((star | dstar) != 0) foreach (var a in stackalloc[] { star, dstar }) if (a == 0) mp_emit_bc_load_null(data, e); else compile_node(data, e, a);
        emit_call(data, e, n_pos, n_kw, star | dstar, method ? 1 : 0);
    }
    static void compile_comp_for(GlobalData* data, emit_t* e, long pn, long element, long depth) {
        // top is the loop head and top + 1 the exit.
        long* n = compile_nodes(data, pn); long top = compile_label(data, e, 2), next = n[2]; int k = e->scope->kind;
        // At depth 1, the loop iterates the scope's parameter, which is already an iterator;
        // deeper for clauses evaluate their own iterable.
        if (depth == 1) compile_id(data, e, e->scope->simple_name, LOAD); else { compile_node(data, e, n[1]); mp_emit_bc_get_iter(data, e, 0); }
        mp_emit_bc_label_assign(data, e, top); mp_emit_bc_for_iter(data, e, top + 1); compile_assign(data, e, n[0], STORE);
        // A false if clause jumps back to top for the next item.
        for (; compile_kind(data, next) == RULE_comp_if; next = compile_nodes(data, next)[1]) { compile_node(data, e, compile_nodes(data, next)[0]); mp_emit_bc_pop_jump_if(data, e, 0, top); }
        if (next != 0) compile_comp_for(data, e, next, element, depth + 1);
        else {
            if (k == SCOPE_DICT_COMP) compile_two(data, e, element); else compile_node(data, e, element);
            // A generator expression yields each element and discards the sent value; other
            // comprehensions add the element to the collection at depth.
            if (k == SCOPE_GEN_EXPR) { mp_emit_bc_yield(data, e, MP_EMIT_YIELD_VALUE); mp_emit_bc_pop_top(data, e); } else mp_emit_bc_store_comp(data, e, k - SCOPE_LIST_COMP + MP_EMIT_BUILD_LIST, depth);
        }
        mp_emit_bc_jump(data, e, top); mp_emit_bc_label_assign(data, e, top + 1); mp_emit_bc_for_iter_end(data, e);
    }
    static void compile_loop(GlobalData* data, emit_t* e, long* n, bool is_for) {
        // top is the loop head and continue target, top + 1 the exhaustion or else point, and top
        // + 2 the break target past the else body.
        long top = compile_label(data, e, 3), body = is_for ? 2 : 1; var old = e->loop;
        if (is_for) { compile_node(data, e, n[1]); mp_emit_bc_get_iter(data, e, 1); }
        mp_emit_bc_label_assign(data, e, top);
        if (is_for) { mp_emit_bc_for_iter(data, e, top + 1); compile_assign(data, e, n[0], STORE); } else { compile_node(data, e, n[0]); mp_emit_bc_pop_jump_if(data, e, 0, top + 1); }
        // The loop context is saved and restored, so the else body and the code after the loop see
        // the outer loop.
        e->loop = new emit_loop_t { break_label = top + 2, continue_label = top, except_level = e->exc_depth, from_for = is_for ? MP_EMIT_BREAK_FROM_FOR : 0 };
        compile_node(data, e, n[body]); mp_emit_bc_jump(data, e, top); e->loop = old; mp_emit_bc_label_assign(data, e, top + 1);
        if (is_for) mp_emit_bc_for_iter_end(data, e);
        compile_node(data, e, n[body + 1]); mp_emit_bc_label_assign(data, e, top + 2);
    }
    static void compile_try(GlobalData* data, emit_t* e, long* n, int count) {
        // fin is the finally handler, fin + 1 the except handler, fin + 2 the else body, and fin +
        // 3 the end of the except part.
        long fin = compile_label(data, e, 4), type = 0;
        // finally_depth tells a return that it must unwind through a finally.
        if (n[2] != 0) { mp_emit_bc_setup_block(data, e, fin, MP_EMIT_SETUP_BLOCK_FINALLY); e->finally_depth++; }
        if (count > 3) mp_emit_bc_setup_block(data, e, fin + 1, MP_EMIT_SETUP_BLOCK_EXCEPT);
        compile_node(data, e, n[0]);
        if (count > 3) {
            mp_emit_bc_pop_block(data, e); mp_emit_bc_jump(data, e, fin + 2); mp_emit_bc_label_assign(data, e, fin + 1); mp_emit_bc_start_except_handler(data, e);
            for (int i = 3; i < count; i++) {
                long* c = compile_nodes(data, n[i]); long next = e->next_label++, name = MP_PARSE_NODE_LEAF_ARG(c[1]); type = c[0];
                // An exception that does not match jumps to the next clause with the exception
                // still on the stack.
                if (type != 0) { mp_emit_bc_dup_top(data, e); compile_node(data, e, type); mp_emit_bc_binary_op(data, e, MP_BINARY_OP_EXCEPTION_MATCH); mp_emit_bc_pop_jump_if(data, e, 0, next); }
                if (name != 0) compile_id(data, e, name, STORE); else mp_emit_bc_pop_top(data, e);
                compile_node(data, e, c[2]);
                // The bound name is set to None and then deleted after the handler.
                if (name != 0) { compile_none(data, e); compile_id(data, e, name, STORE); compile_id(data, e, name, DELETE); }
                mp_emit_bc_pop_except(data, e); mp_emit_bc_jump(data, e, fin + 3); mp_emit_bc_label_assign(data, e, next);
                // The stack size is raised by 1 because the exception is still present at the next
                // clause.
                if (type != 0) mp_emit_bc_adjust_stack_size(data, e, 1);
            }
            // After a typed last clause, an unmatched exception is re-raised; a bare except leaves
            // no such path.
            if (type != 0) { mp_emit_bc_pop_except(data, e); mp_emit_bc_end_finally(data, e); }
            mp_emit_bc_end_except_handler(data, e); mp_emit_bc_label_assign(data, e, fin + 2); compile_node(data, e, n[1]); mp_emit_bc_label_assign(data, e, fin + 3);
        }
        if (n[2] == 0) return;
        // The normal path pops the block, pushes None and falls into the finally body at fin.
        mp_emit_bc_pop_block(data, e); e->finally_depth--; compile_none(data, e); mp_emit_bc_label_assign(data, e, fin); compile_node(data, e, n[2]); mp_emit_bc_end_finally(data, e);
    }
    static void compile_with(GlobalData* data, emit_t* e, long* n, int count) {
        // One setup block is opened per item, nesting recursively; a count of 1 leaves only the
        // body.
        if (count == 1) { compile_node(data, e, n[0]); return; }
        long* item = compile_nodes(data, n[0]); long cleanup = e->next_label++; compile_node(data, e, item[0]); mp_emit_bc_setup_block(data, e, cleanup, MP_EMIT_SETUP_BLOCK_WITH); e->finally_depth++;
        if (item[1] != 0) compile_assign(data, e, item[1], STORE); else mp_emit_bc_pop_top(data, e);
        compile_with(data, e, n + 1, count - 1); mp_emit_bc_pop_block(data, e); e->finally_depth--; mp_emit_bc_with_cleanup(data, e, cleanup); mp_emit_bc_end_finally(data, e);
    }
    /// One name of an import or from-import statement.
    static void compile_import_name(GlobalData* data, emit_t* e, long pn, int kind) {
        // For import a.b.c without an alias, only the first component "a" is bound.
        long name = compile_name(data, pn, 0), alias = compile_nodes(data, pn)[1], len, i = 0; byte* t = qstr_data(data, name, &len);
        // Plain import pushes level 0 and then True when an alias is present, or None otherwise.
        if (kind == MP_EMIT_IMPORT_NAME) { mp_emit_bc_load_const_small_int(data, e, 0); mp_emit_bc_load_const_tok(data, e, alias != 0 ? MP_TOKEN_KW_TRUE : MP_TOKEN_KW_NONE); }
        mp_emit_bc_import(data, e, name, kind);
        while (i < len && t[i] != '.') i++;
        compile_id(data, e, alias != 0 ? MP_PARSE_NODE_LEAF_ARG(alias) : qstr_from_strn(data, t, i), STORE);
    }
    static void compile_import_from(GlobalData* data, emit_t* e, long* n, int count) {
        // n[0] is the level, n[1] the module name (0 for a relative import), and the names start
        // at n[2]; a leaf there means *.
        bool star = MP_PARSE_NODE_IS_LEAF(n[2]); compile_node(data, e, n[0]);
        for (int i = 2; i < count; i++) mp_emit_bc_load_const_str(data, e, star ? MP_QSTR__star_ : compile_name(data, n[i], 0));
        mp_emit_bc_build(data, e, count - 2, MP_EMIT_BUILD_TUPLE); mp_emit_bc_import(data, e, n[1] == 0 ? MP_QSTR_ : MP_PARSE_NODE_LEAF_ARG(n[1]), MP_EMIT_IMPORT_NAME);
        if (star) mp_emit_bc_import(data, e, 0, MP_EMIT_IMPORT_STAR);
        else { for (int i = 2; i < count; i++) compile_import_name(data, e, n[i], MP_EMIT_IMPORT_FROM); mp_emit_bc_pop_top(data, e); }
    }
}
