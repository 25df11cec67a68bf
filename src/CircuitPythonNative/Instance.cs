/*
 * Owns one unmanaged GlobalData block and exposes the static Globals functions as instance
 * methods, each of which passes that block as its first argument and hands back the result
 * unchanged. The constructor allocates the block, zeroes it and runs Globals.init_globals on it
 * before any wrapper can be called. Every wrapper reads the Data field at the moment of the call,
 * so each Instance keeps its own state apart from every other Instance. Dispose, or the finalizer
 * if Dispose was never called, frees the block once and then sets Data to null. Any wrapper called
 * after that passes the null pointer on to Globals.
 */
using System;
using System.Runtime.InteropServices;

namespace CircuitPythonNative
{
    /// <summary>
    /// Marked unsafe because the field and nearly every member take or return raw pointers.
    /// IDisposable plus a finalizer lets the unmanaged block be released either on demand or when
    /// the object is collected. The class itself holds no lock, so calls made from several threads
    /// reach the same block with nothing ordering them.
    /// </summary>
    public unsafe class Instance : IDisposable
    {
        /// <summary>
        /// Public and writable, and it is the only link to the unmanaged block. It holds a usable
        /// pointer only from the end of the constructor until the first Dispose, and it is null
        /// afterwards. Overwriting it from outside would make every later wrapper use the new
        /// value, and Dispose would then free that pointer instead of the block the constructor
        /// allocated.
        /// </summary>
        public GlobalData* Data;
        /// <summary>
        /// Allocates the state block with Marshal.AllocHGlobal, as Dispose expects, zeroes it and
        /// fills all of its static data.
        /// </summary>
        public Instance()
        {
            // sizeof on GlobalData requires an unmanaged struct and an unsafe context.
            // AllocHGlobal throws OutOfMemoryException when it fails rather than returning zero,
            // so Data is never left null here.
            Data = (GlobalData*)Marshal.AllocHGlobal(sizeof(GlobalData));
            // AllocHGlobal hands back uninitialised memory. Without this step, any field that
            // init_globals does not assign would keep whatever bytes were already there. The span
            // length is an int, which matches sizeof's int result.
            new Span<byte>(Data, sizeof(GlobalData)).Clear();
            // Runs last, on an already zeroed block. None of the wrappers should be called before
            // it has returned.
            Globals.init_globals(Data);
        }

        /// <summary>
        /// Guards against freeing twice. It is set only after FreeHGlobal returns, and a second
        /// Dispose, or the finalizer after an explicit Dispose, then does nothing.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// The disposing flag is never read, because the only resource is unmanaged memory. Freeing
        /// it is correct both from Dispose and from the finalizer thread, where managed members
        /// must not be touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // The block came from AllocHGlobal, so FreeHGlobal is the matching release. Only
                // this block is freed: memory ranges handed to gc_init, buffers passed to any
                // wrapper, and pointers the wrappers return are not released here.
                Marshal.FreeHGlobal((IntPtr)Data);
                // Clearing the field means later wrapper calls pass null rather than a pointer
                // into freed memory. A second free attempt is stopped by the flag, not by this
                // null.
                Data = null;
                disposed = true;
            }
        }

        /// <summary>
        /// Standard public entry of the dispose pattern. Calling it more than once is harmless
        /// because of the disposed guard.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is removed
            // from the finalization queue.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees the block when the object is collected without Dispose having been called. This
        /// runs on the finalizer thread at a time the GC chooses, so code that keeps a pointer
        /// taken from Data must also keep the Instance alive.
        /// </summary>
        ~Instance()
        {
            Dispose(false);
        }

        /// <summary>
        /// nlr_push_tail, nlr_pop and nlr_jump all pass this instance's Data. Whatever they record
        /// therefore lives in one block per Instance. The int from push is returned unchanged.
        /// </summary>
        public int nlr_push_tail(nlr_buf_t* nlr) => Globals.nlr_push_tail(Data, nlr);

        public void nlr_pop() => Globals.nlr_pop(Data);

        public void nlr_jump(byte* val) => Globals.nlr_jump(Data, val);

        /// <summary>
        /// The long_lived flag is a byte, not a bool, so callers pass 0 or another numeric value.
        /// The returned pointer is raw memory that the .NET garbage collector neither tracks nor
        /// moves.
        /// </summary>
        public byte* m_malloc(long num_bytes, byte long_lived) => Globals.m_malloc(Data, num_bytes, long_lived);

        /// <summary>
        /// Same argument shape as m_malloc. The wrapper adds no null check on the returned pointer,
        /// so the caller sees exactly what Globals.m_malloc_maybe produced.
        /// </summary>
        public byte* m_malloc_maybe(long num_bytes, byte long_lived) => Globals.m_malloc_maybe(Data, num_bytes, long_lived);

        public byte* m_malloc0(long num_bytes, byte long_lived) => Globals.m_malloc0(Data, num_bytes, long_lived);

        /// <summary>
        /// The old pointer goes in and a pointer comes back. The wrapper keeps neither, so keeping
        /// track of which pointer is still the live one is left to the caller and to Globals.
        /// </summary>
        public byte* m_realloc(byte* ptr, long new_num_bytes) => Globals.m_realloc(Data, ptr, new_num_bytes);

        /// <summary>
        /// Compared with m_realloc it adds an allow_move byte and keeps the same return shape. As
        /// before, the caller has to act on the returned pointer.
        /// </summary>
        public byte* m_realloc_maybe(byte* ptr, long new_num_bytes, byte allow_move) => Globals.m_realloc_maybe(Data, ptr, new_num_bytes, allow_move);

        public void m_free(byte* ptr) => Globals.m_free(Data, ptr);

        /// <summary>
        /// The start and end pointers pass through with no ordering or null check. The range they
        /// mark is not owned by Instance, so Dispose does not free it, and it has to stay valid as
        /// long as Globals may use it.
        /// </summary>
        public void gc_init(byte* start, byte* end) => Globals.gc_init(Data, start, end);

        public void gc_deinit() => Globals.gc_deinit(Data);

        public void gc_sweep_all() => Globals.gc_sweep_all(Data);

        /// <summary>
        /// gc_lock, gc_unlock and gc_is_locked all go through the same Data. A lock taken through
        /// one Instance is therefore not seen by another. gc_is_locked reports its state as a byte
        /// rather than a bool.
        /// </summary>
        public void gc_lock() => Globals.gc_lock(Data);

        public void gc_unlock() => Globals.gc_unlock(Data);

        public byte gc_is_locked() => Globals.gc_is_locked(Data);

        /// <summary>
        /// gc_collect_start, gc_collect_root, gc_collect_ptr and gc_collect_end are separate calls
        /// that share Data. Anything the start call records is still there for the calls that
        /// follow on the same Instance.
        /// </summary>
        public void gc_collect_start() => Globals.gc_collect_start(Data);

        /// <summary>
        /// Takes a pointer to an array of pointers plus a long count. Nothing here checks that the
        /// array really holds len entries. For example, a count of 3 over a two-element array is
        /// passed on as is.
        /// </summary>
        public void gc_collect_root(byte** ptrs, long len) => Globals.gc_collect_root(Data, ptrs, len);

        public void gc_collect_ptr(byte* ptr) => Globals.gc_collect_ptr(Data, ptr);

        public void gc_collect_end() => Globals.gc_collect_end(Data);

        /// <summary>
        /// The caller supplies the gc_info_t storage, such as a stack local, and Globals writes
        /// into it. The wrapper returns nothing of its own.
        /// </summary>
        public void gc_info(gc_info_t* info) => Globals.gc_info(Data, info);

        /// <summary>
        /// Both flags are bytes. The returned pointer, like those from m_malloc, is outside the
        /// .NET GC's view.
        /// </summary>
        public byte* gc_alloc(long n_bytes, byte has_finaliser, byte long_lived) => Globals.gc_alloc(Data, n_bytes, has_finaliser, long_lived);

        public void gc_free(byte* ptr) => Globals.gc_free(Data, ptr);

        public long gc_nbytes(byte* ptr) => Globals.gc_nbytes(Data, ptr);

        public byte gc_has_finaliser(byte* ptr) => Globals.gc_has_finaliser(Data, ptr);

        /// <summary>
        /// Returns a pointer that may differ from old_ptr. Callers that hold old_ptr elsewhere have
        /// to update those copies themselves.
        /// </summary>
        public byte* gc_make_long_lived(byte* old_ptr) => Globals.gc_make_long_lived(Data, old_ptr);

        public byte* gc_realloc(byte* ptr_in, long n_bytes, byte allow_move) => Globals.gc_realloc(Data, ptr_in, n_bytes, allow_move);

        public byte gc_never_free(byte* ptr) => Globals.gc_never_free(Data, ptr);

        public void gc_dump_info() => Globals.gc_dump_info(Data);

        public void gc_dump_alloc_table() => Globals.gc_dump_alloc_table(Data);

        /// <summary>
        /// max_depth is a byte, so only 0 to 255 can be passed. In an unchecked context, casting
        /// 300 gives 44. The same limit applies to the dict, obj and property variants that follow.
        /// </summary>
        public mp_obj_fun_bc_t* make_fun_bc_long_lived(mp_obj_fun_bc_t* fun_bc, byte max_depth) => Globals.make_fun_bc_long_lived(Data, fun_bc, max_depth);

        public mp_obj_dict_t* make_dict_long_lived(mp_obj_dict_t* dict, byte max_depth) => Globals.make_dict_long_lived(Data, dict, max_depth);

        public byte* make_obj_long_lived(byte* obj, byte max_depth) => Globals.make_obj_long_lived(Data, obj, max_depth);

        public mp_obj_property_t* make_property_long_lived(mp_obj_property_t* prop, byte max_depth) => Globals.make_property_long_lived(Data, prop, max_depth);

        /// <summary>
        /// Unlike the neighbouring long_lived helpers, this one takes no depth argument.
        /// </summary>
        public mp_obj_str_t* make_str_long_lived(mp_obj_str_t* str) => Globals.make_str_long_lived(Data, str);

        /// <summary>
        /// Text enters as a byte pointer plus a long length, with no terminator implied by the
        /// signature. The computed value comes back as a long.
        /// </summary>
        public long qstr_compute_hash(byte* data, long len) => Globals.qstr_compute_hash(Data, data, len);

        public void qstr_init() => Globals.qstr_init(Data);

        /// <summary>
        /// qstr identifiers travel as long throughout this class. The value returned here, or by
        /// qstr_from_str or qstr_from_strn, is the one that qstr_hash, qstr_len, qstr_str and
        /// qstr_data take back.
        /// </summary>
        public long qstr_find_strn(byte* str, long str_len) => Globals.qstr_find_strn(Data, str, str_len);

        /// <summary>
        /// Takes only a pointer with no length, unlike qstr_from_strn. The end of the string is
        /// therefore found on the Globals side.
        /// </summary>
        public long qstr_from_str(byte* str) => Globals.qstr_from_str(Data, str);

        public long qstr_from_strn(byte* str, long len) => Globals.qstr_from_strn(Data, str, len);

        public long qstr_hash(long q) => Globals.qstr_hash(Data, q);

        public long qstr_len(long q) => Globals.qstr_len(Data, q);

        public byte* qstr_str(long q) => Globals.qstr_str(Data, q);

        /// <summary>
        /// Returns the data pointer and writes the length through len, so one call yields both. The
        /// caller provides the long that len points to.
        /// </summary>
        public byte* qstr_data(long q, long* len) => Globals.qstr_data(Data, q, len);

        /// <summary>
        /// Four output pointers, each pointing at a caller-owned long. All four have to point at
        /// writable storage because the wrapper passes them straight through.
        /// </summary>
        public void qstr_pool_info(long* n_pool, long* n_qstr, long* n_str_data_bytes, long* n_total_bytes) => Globals.qstr_pool_info(Data, n_pool, n_qstr, n_str_data_bytes, n_total_bytes);

        /// <summary>
        /// vstr_t is caller-owned storage here. The init variants fill a struct the caller already
        /// has, whereas vstr_new returns a pointer that vstr_free later takes back, and both are
        /// routed through the same Data.
        /// </summary>
        public void vstr_init(vstr_t* vstr, long alloc) => Globals.vstr_init(Data, vstr, alloc);

        public void vstr_init_len(vstr_t* vstr, long len) => Globals.vstr_init_len(Data, vstr, len);

        /// <summary>
        /// The buffer and its size come from the caller, so that memory has to outlive every later
        /// vstr call on this struct. Dispose does not release it.
        /// </summary>
        public void vstr_init_fixed_buf(vstr_t* vstr, long alloc, byte* buf) => Globals.vstr_init_fixed_buf(Data, vstr, alloc, buf);

        public void vstr_init_print(vstr_t* vstr, long alloc, mp_print_t* print) => Globals.vstr_init_print(Data, vstr, alloc, print);

        public void vstr_add_strn(vstr_t* vstr, byte* str, long len) => Globals.vstr_add_strn(Data, vstr, str, len);

        public void vstr_clear(vstr_t* vstr) => Globals.vstr_clear(Data, vstr);

        public vstr_t* vstr_new(long alloc) => Globals.vstr_new(Data, alloc);

        public void vstr_free(vstr_t* vstr) => Globals.vstr_free(Data, vstr);

        /// <summary>
        /// Returns a byte pointer next to the growth request. The caller writes through that
        /// pointer, so the pointer has to be used before anything else can move the buffer.
        /// </summary>
        public byte* vstr_extend(vstr_t* vstr, long size) => Globals.vstr_extend(Data, vstr, size);

        public void vstr_hint_size(vstr_t* vstr, long size) => Globals.vstr_hint_size(Data, vstr, size);

        public byte* vstr_add_len(vstr_t* vstr, long len) => Globals.vstr_add_len(Data, vstr, len);

        public byte* vstr_null_terminated_str(vstr_t* vstr) => Globals.vstr_null_terminated_str(Data, vstr);

        public void vstr_add_byte(vstr_t* vstr, byte b) => Globals.vstr_add_byte(Data, vstr, b);

        /// <summary>
        /// Takes a character as int, whereas vstr_add_byte takes a single byte. The same split
        /// appears in vstr_ins_char and vstr_ins_byte, whose positions are counted in chars and
        /// bytes respectively.
        /// </summary>
        public void vstr_add_char(vstr_t* vstr, int c) => Globals.vstr_add_char(Data, vstr, c);

        public void vstr_add_str(vstr_t* vstr, byte* str) => Globals.vstr_add_str(Data, vstr, str);

        public void vstr_ins_byte(vstr_t* vstr, long byte_pos, byte b) => Globals.vstr_ins_byte(Data, vstr, byte_pos, b);

        public void vstr_ins_char(vstr_t* vstr, long char_pos, int chr) => Globals.vstr_ins_char(Data, vstr, char_pos, chr);

        /// <summary>
        /// The three cut methods take counts and positions as long. None of them is checked against
        /// the current length in this class.
        /// </summary>
        public void vstr_cut_head_bytes(vstr_t* vstr, long bytes_to_cut) => Globals.vstr_cut_head_bytes(Data, vstr, bytes_to_cut);

        public void vstr_cut_out_bytes(vstr_t* vstr, long byte_pos, long bytes_to_cut) => Globals.vstr_cut_out_bytes(Data, vstr, byte_pos, bytes_to_cut);

        public void vstr_cut_tail_bytes(vstr_t* vstr, long len) => Globals.vstr_cut_tail_bytes(Data, vstr, len);

        /// <summary>
        /// C varargs become an object array here. The va_list form, vstr_vprintf, takes a
        /// __va_list_tag pointer instead, and the same pairing recurs in mp_printf/mp_vprintf and
        /// printf/vprintf.
        /// </summary>
        public void vstr_printf(vstr_t* vstr, byte* fmt, object[] arguments) => Globals.vstr_printf(Data, vstr, fmt, arguments);

        public void vstr_vprintf(vstr_t* vstr, byte* fmt, __va_list_tag* ap) => Globals.vstr_vprintf(Data, vstr, fmt, ap);

        public int mp_print_str(mp_print_t* print, byte* str) => Globals.mp_print_str(Data, print, str);

        /// <summary>
        /// flags, fill and width pass through unchanged, with fill as a single byte. The int result
        /// of Globals.mp_print_strn is returned.
        /// </summary>
        public int mp_print_strn(mp_print_t* print, byte* str, long len, int flags, byte fill, int width) => Globals.mp_print_strn(Data, print, str, len, flags, fill, width);

        public int mp_print_mp_int(mp_print_t* print, byte* x, int @base, int base_char, int flags, byte fill, int width, int prec) => Globals.mp_print_mp_int(Data, print, x, @base, base_char, flags, fill, width, prec);

        public int mp_printf(mp_print_t* print, byte* fmt, object[] arguments) => Globals.mp_printf(Data, print, fmt, arguments);

        public int mp_vprintf(mp_print_t* print, byte* fmt, __va_list_tag* args) => Globals.mp_vprintf(Data, print, fmt, args);

        /// <summary>
        /// The character classification helpers take an int and return a byte. unichar_tolower and
        /// unichar_toupper return an int character, and unichar_xdigit_value returns a long.
        /// </summary>
        public byte unichar_isspace(int c) => Globals.unichar_isspace(Data, c);

        public byte unichar_isalpha(int c) => Globals.unichar_isalpha(Data, c);

        public byte unichar_isdigit(int c) => Globals.unichar_isdigit(Data, c);

        public byte unichar_isxdigit(int c) => Globals.unichar_isxdigit(Data, c);

        public byte unichar_isident(int c) => Globals.unichar_isident(Data, c);

        public byte unichar_isupper(int c) => Globals.unichar_isupper(Data, c);

        public byte unichar_islower(int c) => Globals.unichar_islower(Data, c);

        public int unichar_tolower(int c) => Globals.unichar_tolower(Data, c);

        public int unichar_toupper(int c) => Globals.unichar_toupper(Data, c);

        public long unichar_xdigit_value(int c) => Globals.unichar_xdigit_value(Data, c);

        /// <summary>
        /// Fills the caller's mp_reader_t from a buffer, a length and a free_len. A reader set up
        /// this way is the kind that mp_lexer_new accepts.
        /// </summary>
        public void mp_reader_new_mem(mp_reader_t* reader, byte* buf, long len, long free_len) => Globals.mp_reader_new_mem(Data, reader, buf, len, free_len);

        public void mp_lexer_to_next(mp_lexer_t* lex) => Globals.mp_lexer_to_next(Data, lex);

        /// <summary>
        /// src_name is a long, the same type as the qstr identifiers above. The returned lexer
        /// pointer is what mp_parse, mp_lexer_free and mp_parse_compile_execute take.
        /// </summary>
        public mp_lexer_t* mp_lexer_new(long src_name, mp_reader_t* reader) => Globals.mp_lexer_new(Data, src_name, reader);

        public mp_lexer_t* mp_lexer_new_from_str_len(long src_name, byte* str, long len, long free_len) => Globals.mp_lexer_new_from_str_len(Data, src_name, str, len, free_len);

        public void mp_lexer_free(mp_lexer_t* lex) => Globals.mp_lexer_free(Data, lex);

        /// <summary>
        /// Parse nodes are passed as long values. The boolean answers come back as bytes.
        /// </summary>
        public byte mp_parse_node_is_const_false(long pn) => Globals.mp_parse_node_is_const_false(Data, pn);

        public byte mp_parse_node_is_const_true(long pn) => Globals.mp_parse_node_is_const_true(Data, pn);

        public byte mp_parse_node_get_int_maybe(long pn, byte** o) => Globals.mp_parse_node_get_int_maybe(Data, pn, o);

        /// <summary>
        /// pn is a pointer to a long node, and nodes receives a pointer to a node array. The int
        /// result is returned as is.
        /// </summary>
        public int mp_parse_node_extract_list(long* pn, long pn_kind, long** nodes) => Globals.mp_parse_node_extract_list(Data, pn, pn_kind, nodes);

        /// <summary>
        /// The result is a struct returned by value, so the caller holds its own copy of it rather
        /// than a pointer into Data.
        /// </summary>
        public AnonymousTypes.Struct2_i64__mp_parse_chunk_tp mp_parse(mp_lexer_t* lex, int input_kind) => Globals.mp_parse(Data, lex, input_kind);

        public void mp_parse_tree_clear(mp_parse_tree_t* tree) => Globals.mp_parse_tree_clear(Data, tree);

        /// <summary>
        /// Returns a new scope pointer, and scope_free takes a scope pointer back. Kind and
        /// emit_options pass through as an int and a long.
        /// </summary>
        public scope_t* scope_new(int kind, long pn, long source_file, long emit_options) => Globals.scope_new(Data, kind, pn, source_file, emit_options);

        public void scope_free(scope_t* scope) => Globals.scope_free(Data, scope);

        /// <summary>
        /// Writes a byte through added in addition to returning the id_info_t pointer, so the
        /// caller learns both the entry and that flag from one call.
        /// </summary>
        public id_info_t* scope_find_or_add_id(scope_t* scope, long qst, byte* added) => Globals.scope_find_or_add_id(Data, scope, qst, added);

        public id_info_t* scope_find(scope_t* scope, long qst) => Globals.scope_find(Data, scope, qst);

        public id_info_t* scope_find_global(scope_t* scope, long qst) => Globals.scope_find_global(Data, scope, qst);

        public void scope_find_local_and_close_over(scope_t* scope, id_info_t* id, long qst) => Globals.scope_find_local_and_close_over(Data, scope, id, qst);

        /// <summary>
        /// Takes a parse tree pointer and returns a raw byte pointer. is_repl is a byte flag.
        /// </summary>
        public byte* mp_compile(mp_parse_tree_t* parse_tree, long source_file, int emit_opt, byte is_repl) => Globals.mp_compile(Data, parse_tree, source_file, emit_opt, is_repl);

        public void mp_emit_common_get_id_for_load(scope_t* scope, long qst) => Globals.mp_emit_common_get_id_for_load(Data, scope, qst);

        public void mp_emit_common_get_id_for_modification(scope_t* scope, long qst) => Globals.mp_emit_common_get_id_for_modification(Data, scope, qst);

        public void mp_emit_common_id_op(emit_t* emit, _mp_emit_method_table_id_ops_t* emit_method_table, scope_t* scope, long qst) => Globals.mp_emit_common_id_op(Data, emit, emit_method_table, scope, qst);

        /// <summary>
        /// emit_bc_new returns the emit_t pointer that every mp_emit_bc_* method below takes as its
        /// first argument. emit_bc_free takes the same pointer back, and all of these calls pass
        /// this Instance's Data.
        /// </summary>
        public emit_t* emit_bc_new() => Globals.emit_bc_new(Data);

        public void emit_bc_set_max_num_labels(emit_t* emit, long max_num_labels) => Globals.emit_bc_set_max_num_labels(Data, emit, max_num_labels);

        public void emit_bc_free(emit_t* emit) => Globals.emit_bc_free(Data, emit);

        /// <summary>
        /// pass is a plain int, and the wrapper does not check it against any range.
        /// </summary>
        public void mp_emit_bc_start_pass(emit_t* emit, int pass, scope_t* scope) => Globals.mp_emit_bc_start_pass(Data, emit, pass, scope);

        public void mp_emit_bc_end_pass(emit_t* emit) => Globals.mp_emit_bc_end_pass(Data, emit);

        public byte mp_emit_bc_last_emit_was_return_value(emit_t* emit) => Globals.mp_emit_bc_last_emit_was_return_value(Data, emit);

        public void mp_emit_bc_adjust_stack_size(emit_t* emit, long delta) => Globals.mp_emit_bc_adjust_stack_size(Data, emit, delta);

        public void mp_emit_bc_set_source_line(emit_t* emit, long source_line) => Globals.mp_emit_bc_set_source_line(Data, emit, source_line);

        /// <summary>
        /// Labels are long values. The same type is used by mp_emit_bc_jump, pop_jump_if,
        /// jump_if_or_pop, unwind_jump, setup_block, with_cleanup and for_iter.
        /// </summary>
        public void mp_emit_bc_label_assign(emit_t* emit, long l) => Globals.mp_emit_bc_label_assign(Data, emit, l);

        public void mp_emit_bc_import(emit_t* emit, long qst, int kind) => Globals.mp_emit_bc_import(Data, emit, qst, kind);

        public void mp_emit_bc_load_const_tok(emit_t* emit, int tok) => Globals.mp_emit_bc_load_const_tok(Data, emit, tok);

        public void mp_emit_bc_load_const_small_int(emit_t* emit, long arg) => Globals.mp_emit_bc_load_const_small_int(Data, emit, arg);

        public void mp_emit_bc_load_const_str(emit_t* emit, long qst) => Globals.mp_emit_bc_load_const_str(Data, emit, qst);

        public void mp_emit_bc_load_const_obj(emit_t* emit, byte* obj) => Globals.mp_emit_bc_load_const_obj(Data, emit, obj);

        public void mp_emit_bc_load_null(emit_t* emit) => Globals.mp_emit_bc_load_null(Data, emit);

        public void mp_emit_bc_load_local(emit_t* emit, long qst, long local_num, int kind) => Globals.mp_emit_bc_load_local(Data, emit, qst, local_num, kind);

        public void mp_emit_bc_load_global(emit_t* emit, long qst, int kind) => Globals.mp_emit_bc_load_global(Data, emit, qst, kind);

        public void mp_emit_bc_load_method(emit_t* emit, long qst, byte is_super) => Globals.mp_emit_bc_load_method(Data, emit, qst, is_super);

        public void mp_emit_bc_load_build_class(emit_t* emit) => Globals.mp_emit_bc_load_build_class(Data, emit);

        public void mp_emit_bc_subscr(emit_t* emit, int kind) => Globals.mp_emit_bc_subscr(Data, emit, kind);

        public void mp_emit_bc_rot_three(emit_t* emit) => Globals.mp_emit_bc_rot_three(Data, emit);

        public void mp_emit_bc_attr(emit_t* emit, long qst, int kind) => Globals.mp_emit_bc_attr(Data, emit, qst, kind);

        public void mp_emit_bc_rot_two(emit_t* emit) => Globals.mp_emit_bc_rot_two(Data, emit);

        public void mp_emit_bc_store_local(emit_t* emit, long qst, long local_num, int kind) => Globals.mp_emit_bc_store_local(Data, emit, qst, local_num, kind);

        public void mp_emit_bc_store_global(emit_t* emit, long qst, int kind) => Globals.mp_emit_bc_store_global(Data, emit, qst, kind);

        public void mp_emit_bc_delete_local(emit_t* emit, long qst, long local_num, int kind) => Globals.mp_emit_bc_delete_local(Data, emit, qst, local_num, kind);

        public void mp_emit_bc_delete_global(emit_t* emit, long qst, int kind) => Globals.mp_emit_bc_delete_global(Data, emit, qst, kind);

        public void mp_emit_bc_dup_top(emit_t* emit) => Globals.mp_emit_bc_dup_top(Data, emit);

        public void mp_emit_bc_dup_top_two(emit_t* emit) => Globals.mp_emit_bc_dup_top_two(Data, emit);

        public void mp_emit_bc_pop_top(emit_t* emit) => Globals.mp_emit_bc_pop_top(Data, emit);

        public void mp_emit_bc_jump(emit_t* emit, long label) => Globals.mp_emit_bc_jump(Data, emit, label);

        public void mp_emit_bc_pop_jump_if(emit_t* emit, byte cond, long label) => Globals.mp_emit_bc_pop_jump_if(Data, emit, cond, label);

        public void mp_emit_bc_jump_if_or_pop(emit_t* emit, byte cond, long label) => Globals.mp_emit_bc_jump_if_or_pop(Data, emit, cond, label);

        /// <summary>
        /// except_depth travels with the label as a second long.
        /// </summary>
        public void mp_emit_bc_unwind_jump(emit_t* emit, long label, long except_depth) => Globals.mp_emit_bc_unwind_jump(Data, emit, label, except_depth);

        public void mp_emit_bc_setup_block(emit_t* emit, long label, int kind) => Globals.mp_emit_bc_setup_block(Data, emit, label, kind);

        public void mp_emit_bc_with_cleanup(emit_t* emit, long label) => Globals.mp_emit_bc_with_cleanup(Data, emit, label);

        public void mp_emit_bc_pop_block(emit_t* emit) => Globals.mp_emit_bc_pop_block(Data, emit);

        public void mp_emit_bc_end_finally(emit_t* emit) => Globals.mp_emit_bc_end_finally(Data, emit);

        public void mp_emit_bc_get_iter(emit_t* emit, byte use_stack) => Globals.mp_emit_bc_get_iter(Data, emit, use_stack);

        public void mp_emit_bc_for_iter(emit_t* emit, long label) => Globals.mp_emit_bc_for_iter(Data, emit, label);

        public void mp_emit_bc_for_iter_end(emit_t* emit) => Globals.mp_emit_bc_for_iter_end(Data, emit);

        public void mp_emit_bc_pop_except(emit_t* emit) => Globals.mp_emit_bc_pop_except(Data, emit);

        public void mp_emit_bc_unary_op(emit_t* emit, int op) => Globals.mp_emit_bc_unary_op(Data, emit, op);

        public void mp_emit_bc_binary_op(emit_t* emit, int op) => Globals.mp_emit_bc_binary_op(Data, emit, op);

        public void mp_emit_bc_build(emit_t* emit, long n_args, int kind) => Globals.mp_emit_bc_build(Data, emit, n_args, kind);

        public void mp_emit_bc_store_map(emit_t* emit) => Globals.mp_emit_bc_store_map(Data, emit);

        public void mp_emit_bc_store_comp(emit_t* emit, int kind, long collection_stack_index) => Globals.mp_emit_bc_store_comp(Data, emit, kind, collection_stack_index);

        public void mp_emit_bc_unpack_sequence(emit_t* emit, long n_args) => Globals.mp_emit_bc_unpack_sequence(Data, emit, n_args);

        public void mp_emit_bc_unpack_ex(emit_t* emit, long n_left, long n_right) => Globals.mp_emit_bc_unpack_ex(Data, emit, n_left, n_right);

        /// <summary>
        /// Default-argument counts are longs. The closure form adds n_closed_over before them,
        /// keeping the same order.
        /// </summary>
        public void mp_emit_bc_make_function(emit_t* emit, scope_t* scope, long n_pos_defaults, long n_kw_defaults) => Globals.mp_emit_bc_make_function(Data, emit, scope, n_pos_defaults, n_kw_defaults);

        public void mp_emit_bc_make_closure(emit_t* emit, scope_t* scope, long n_closed_over, long n_pos_defaults, long n_kw_defaults) => Globals.mp_emit_bc_make_closure(Data, emit, scope, n_closed_over, n_pos_defaults, n_kw_defaults);

        /// <summary>
        /// star_flags is a long next to the two argument counts. The method-call variant has the
        /// same shape.
        /// </summary>
        public void mp_emit_bc_call_function(emit_t* emit, long n_positional, long n_keyword, long star_flags) => Globals.mp_emit_bc_call_function(Data, emit, n_positional, n_keyword, star_flags);

        public void mp_emit_bc_call_method(emit_t* emit, long n_positional, long n_keyword, long star_flags) => Globals.mp_emit_bc_call_method(Data, emit, n_positional, n_keyword, star_flags);

        public void mp_emit_bc_return_value(emit_t* emit) => Globals.mp_emit_bc_return_value(Data, emit);

        public void mp_emit_bc_raise_varargs(emit_t* emit, long n_args) => Globals.mp_emit_bc_raise_varargs(Data, emit, n_args);

        public void mp_emit_bc_yield(emit_t* emit, int kind) => Globals.mp_emit_bc_yield(Data, emit, kind);

        public void mp_emit_bc_start_except_handler(emit_t* emit) => Globals.mp_emit_bc_start_except_handler(Data, emit);

        public void mp_emit_bc_end_except_handler(emit_t* emit) => Globals.mp_emit_bc_end_except_handler(Data, emit);

        public long mp_parse_num_base(byte* str, long len, int* @base) => Globals.mp_parse_num_base(Data, str, len, @base);

        /// <summary>
        /// The lexer pointer travels with the text so that the call has a lexer available. Both
        /// number parsers return a raw object pointer.
        /// </summary>
        public byte* mp_parse_num_integer(byte* str_, long len, int @base, mp_lexer_t* lex) => Globals.mp_parse_num_integer(Data, str_, len, @base, lex);

        public byte* mp_parse_num_decimal(byte* str, long len, byte allow_imag, byte force_complex, mp_lexer_t* lex) => Globals.mp_parse_num_decimal(Data, str, len, allow_imag, force_complex, lex);

        /// <summary>
        /// Returns a fresh mp_raw_code_t pointer, which mp_emit_glue_assign_bytecode then fills.
        /// The const_table is a long array.
        /// </summary>
        public mp_raw_code_t* mp_emit_glue_new_raw_code() => Globals.mp_emit_glue_new_raw_code(Data);

        public void mp_emit_glue_assign_bytecode(mp_raw_code_t* rc, byte* code, long* const_table, long scope_flags) => Globals.mp_emit_glue_assign_bytecode(Data, rc, code, const_table, scope_flags);

        public byte* mp_make_function_from_raw_code(mp_raw_code_t* rc, byte* def_args, byte* def_kw_args) => Globals.mp_make_function_from_raw_code(Data, rc, def_args, def_kw_args);

        public byte* mp_make_closure_from_raw_code(mp_raw_code_t* rc, long n_closed_over, byte** args) => Globals.mp_make_closure_from_raw_code(Data, rc, n_closed_over, args);

        /// <summary>
        /// mp_init and mp_deinit act only on this instance's Data. Constructing an Instance does
        /// not call mp_init.
        /// </summary>
        public void mp_init() => Globals.mp_init(Data);

        public void mp_deinit() => Globals.mp_deinit(Data);

        public byte* mp_load_name(long qst) => Globals.mp_load_name(Data, qst);

        public byte* mp_load_global(long qst) => Globals.mp_load_global(Data, qst);

        /// <summary>
        /// Exception types are passed as _mp_obj_type_t pointers and messages as
        /// compressed_string_t pointers. The mp_raise_* wrappers below share that pair of argument
        /// types.
        /// </summary>
        public void mp_raise_msg(_mp_obj_type_t* exc_type, compressed_string_t* msg) => Globals.mp_raise_msg(Data, exc_type, msg);

        public byte* mp_load_build_class() => Globals.mp_load_build_class(Data);

        public void mp_store_name(long qst, byte* obj) => Globals.mp_store_name(Data, qst, obj);

        public void mp_delete_name(long qst) => Globals.mp_delete_name(Data, qst);

        public void mp_store_global(long qst, byte* obj) => Globals.mp_store_global(Data, qst, obj);

        public void mp_delete_global(long qst) => Globals.mp_delete_global(Data, qst);

        public byte* mp_unary_op(int op, byte* arg) => Globals.mp_unary_op(Data, op, arg);

        public void mp_raise_TypeError(compressed_string_t* msg) => Globals.mp_raise_TypeError(Data, msg);

        public byte* mp_binary_op(int op, byte* lhs, byte* rhs) => Globals.mp_binary_op(Data, op, lhs, rhs);

        public void mp_raise_ValueError(compressed_string_t* msg) => Globals.mp_raise_ValueError(Data, msg);

        /// <summary>
        /// The caller supplies the iterator buffer, and a raw object pointer is returned.
        /// </summary>
        public byte* mp_getiter(byte* o_in, mp_obj_iter_buf_t* iter_buf) => Globals.mp_getiter(Data, o_in, iter_buf);

        public byte* mp_iternext(byte* o_in) => Globals.mp_iternext(Data, o_in);

        public byte* mp_call_function_0(byte* fun) => Globals.mp_call_function_0(Data, fun);

        /// <summary>
        /// Passes the two counts and the array pointer through unchanged, with no bounds checking
        /// in this class.
        /// </summary>
        public byte* mp_call_function_n_kw(byte* fun_in, long n_args, long n_kw, byte** args) => Globals.mp_call_function_n_kw(Data, fun_in, n_args, n_kw, args);

        public byte* mp_call_function_1(byte* fun, byte* arg) => Globals.mp_call_function_1(Data, fun, arg);

        public byte* mp_call_function_2(byte* fun, byte* arg1, byte* arg2) => Globals.mp_call_function_2(Data, fun, arg1, arg2);

        public byte* mp_call_method_n_kw(long n_args, long n_kw, byte** args) => Globals.mp_call_method_n_kw(Data, n_args, n_kw, args);

        public byte* mp_call_method_n_kw_var(byte have_self, long n_args_n_kw, byte** args) => Globals.mp_call_method_n_kw_var(Data, have_self, n_args_n_kw, args);

        public void mp_unpack_sequence(byte* seq_in, long num, byte** items) => Globals.mp_unpack_sequence(Data, seq_in, num, items);

        public void mp_unpack_ex(byte* seq_in, long num_in, byte** items) => Globals.mp_unpack_ex(Data, seq_in, num_in, items);

        public byte* mp_load_attr(byte* @base, long attr) => Globals.mp_load_attr(Data, @base, attr);

        /// <summary>
        /// Results are written into the caller's dest array rather than returned.
        /// </summary>
        public void mp_load_method(byte* @base, long attr, byte** dest) => Globals.mp_load_method(Data, @base, attr, dest);

        public void mp_convert_member_lookup(byte* self, _mp_obj_type_t* type, byte* member, byte** dest) => Globals.mp_convert_member_lookup(Data, self, type, member, dest);

        public void mp_raise_AttributeError(compressed_string_t* msg) => Globals.mp_raise_AttributeError(Data, msg);

        public void mp_load_method_maybe(byte* obj, long attr, byte** dest) => Globals.mp_load_method_maybe(Data, obj, attr, dest);

        public void mp_load_method_protected(byte* obj, long attr, byte** dest, byte catch_all_exc) => Globals.mp_load_method_protected(Data, obj, attr, dest, catch_all_exc);

        public void mp_store_attr(byte* @base, long attr, byte* value) => Globals.mp_store_attr(Data, @base, attr, value);

        public byte* mp_iternext_allow_raise(byte* o_in) => Globals.mp_iternext_allow_raise(Data, o_in);

        /// <summary>
        /// Returns an int and writes a second result through ret_val.
        /// </summary>
        public int mp_resume(byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) => Globals.mp_resume(Data, self_in, send_value, throw_value, ret_val);

        public byte* mp_make_raise_obj(byte* o) => Globals.mp_make_raise_obj(Data, o);

        public byte* mp_import_name(long name, byte* fromlist, byte* level) => Globals.mp_import_name(Data, name, fromlist, level);

        public byte* mp_import_from(byte* module, long name) => Globals.mp_import_from(Data, module, name);

        /// <summary>
        /// The varargs form again becomes an object array, as it does for the other *_varg raise
        /// wrappers.
        /// </summary>
        public void mp_raise_msg_varg(_mp_obj_type_t* exc_type, compressed_string_t* fmt, object[] arguments) => Globals.mp_raise_msg_varg(Data, exc_type, fmt, arguments);

        public void mp_import_all(byte* module) => Globals.mp_import_all(Data, module);

        /// <summary>
        /// Takes a lexer together with globals and locals dict pointers and returns the resulting
        /// object pointer.
        /// </summary>
        public byte* mp_parse_compile_execute(mp_lexer_t* lex, int parse_input_kind, mp_obj_dict_t* globals, mp_obj_dict_t* locals) => Globals.mp_parse_compile_execute(Data, lex, parse_input_kind, globals, locals);

        public void m_malloc_fail(long num_bytes) => Globals.m_malloc_fail(Data, num_bytes);

        public void mp_raise_RuntimeError(compressed_string_t* msg) => Globals.mp_raise_RuntimeError(Data, msg);

        public void mp_raise_ImportError(compressed_string_t* msg) => Globals.mp_raise_ImportError(Data, msg);

        public void mp_raise_IndexError(compressed_string_t* msg) => Globals.mp_raise_IndexError(Data, msg);

        public void mp_raise_ValueError_varg(compressed_string_t* fmt, object[] arguments) => Globals.mp_raise_ValueError_varg(Data, fmt, arguments);

        public void mp_raise_TypeError_varg(compressed_string_t* fmt, object[] arguments) => Globals.mp_raise_TypeError_varg(Data, fmt, arguments);

        public void mp_raise_OSError(int errno_) => Globals.mp_raise_OSError(Data, errno_);

        public void mp_raise_OSError_msg(compressed_string_t* msg) => Globals.mp_raise_OSError_msg(Data, msg);

        public void mp_raise_OSError_msg_varg(compressed_string_t* fmt, object[] arguments) => Globals.mp_raise_OSError_msg_varg(Data, fmt, arguments);

        public void mp_raise_NotImplementedError(compressed_string_t* msg) => Globals.mp_raise_NotImplementedError(Data, msg);

        public void mp_raise_NotImplementedError_varg(compressed_string_t* fmt, object[] arguments) => Globals.mp_raise_NotImplementedError_varg(Data, fmt, arguments);

        public void mp_raise_OverflowError_varg(compressed_string_t* fmt, object[] arguments) => Globals.mp_raise_OverflowError_varg(Data, fmt, arguments);

        public void mp_raise_MpyError(compressed_string_t* msg) => Globals.mp_raise_MpyError(Data, msg);

        public byte* mp_call_function_1_protected(byte* fun, byte* arg) => Globals.mp_call_function_1_protected(Data, fun, arg);

        public byte* mp_call_function_2_protected(byte* fun, byte* arg1, byte* arg2) => Globals.mp_call_function_2_protected(Data, fun, arg1, arg2);

        public void mp_handle_pending() => Globals.mp_handle_pending(Data);

        /// <summary>
        /// mp_stack_ctrl_init, mp_stack_set_top and mp_stack_usage all work on this Instance's
        /// Data, so stack bookkeeping is separate for each Instance.
        /// </summary>
        public void mp_stack_ctrl_init() => Globals.mp_stack_ctrl_init(Data);

        public void mp_stack_set_top(byte* top) => Globals.mp_stack_set_top(Data, top);

        public long mp_stack_usage() => Globals.mp_stack_usage(Data);

        /// <summary>
        /// The bounds are longs and takes_kw is a byte. The kw_array variant passes the keyword
        /// count as a long instead of a map pointer.
        /// </summary>
        public void mp_arg_check_num(long n_args, mp_map_t* kw_args, long n_args_min, long n_args_max, byte takes_kw) => Globals.mp_arg_check_num(Data, n_args, kw_args, n_args_min, n_args_max, takes_kw);

        public void mp_arg_check_num_kw_array(long n_args, long n_kw, long n_args_min, long n_args_max, byte takes_kw) => Globals.mp_arg_check_num_kw_array(Data, n_args, n_kw, n_args_min, n_args_max, takes_kw);

        public void mp_arg_error_terse_mismatch() => Globals.mp_arg_error_terse_mismatch(Data);

        /// <summary>
        /// out_vals is written by Globals. The caller has to provide room for n_allowed entries,
        /// matching the allowed array.
        /// </summary>
        public void mp_arg_parse_all(long n_pos, byte** pos, mp_map_t* kws, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals) => Globals.mp_arg_parse_all(Data, n_pos, pos, kws, n_allowed, allowed, out_vals);

        public void mp_arg_parse_all_kw_array(long n_pos, long n_kw, byte** args, long n_allowed, _mp_arg_t* allowed, mp_arg_val_t* out_vals) => Globals.mp_arg_parse_all_kw_array(Data, n_pos, n_kw, args, n_allowed, allowed, out_vals);

        /// <summary>
        /// The caller owns the mp_map_t, and these methods fill or clear it in place.
        /// </summary>
        public void mp_map_init(mp_map_t* map, long n) => Globals.mp_map_init(Data, map, n);

        public void mp_map_init_fixed_table(mp_map_t* map, long n, byte** table) => Globals.mp_map_init_fixed_table(Data, map, n, table);

        public void mp_map_deinit(mp_map_t* map) => Globals.mp_map_deinit(Data, map);

        public void mp_map_clear(mp_map_t* map) => Globals.mp_map_clear(Data, map);

        /// <summary>
        /// lookup_kind is an int, and the result is a map element pointer.
        /// </summary>
        public mp_map_elem_t* mp_map_lookup(mp_map_t* map, byte* index, int lookup_kind) => Globals.mp_map_lookup(Data, map, index, lookup_kind);

        public _mp_obj_type_t* mp_obj_get_type(byte* o_in) => Globals.mp_obj_get_type(Data, o_in);

        public byte* mp_obj_get_type_str(byte* o_in) => Globals.mp_obj_get_type_str(Data, o_in);

        public void mp_obj_print_helper(mp_print_t* print, byte* o_in, int kind) => Globals.mp_obj_print_helper(Data, print, o_in, kind);

        public void mp_obj_print(byte* o_in, int kind) => Globals.mp_obj_print(Data, o_in, kind);

        public void mp_obj_print_exception(mp_print_t* print, byte* exc) => Globals.mp_obj_print_exception(Data, print, exc);

        public byte mp_obj_is_true(byte* arg) => Globals.mp_obj_is_true(Data, arg);

        public byte* mp_obj_len_maybe(byte* o_in) => Globals.mp_obj_len_maybe(Data, o_in);

        public byte mp_obj_is_callable(byte* o_in) => Globals.mp_obj_is_callable(Data, o_in);

        public byte mp_obj_equal(byte* o1, byte* o2) => Globals.mp_obj_equal(Data, o1, o2);

        public long mp_obj_get_int(byte* arg) => Globals.mp_obj_get_int(Data, arg);

        public long mp_obj_get_int_truncated(byte* arg) => Globals.mp_obj_get_int_truncated(Data, arg);

        /// <summary>
        /// Returns a byte and writes the integer through value. The caller checks the byte before
        /// reading value.
        /// </summary>
        public byte mp_obj_get_int_maybe(byte* arg, long* value) => Globals.mp_obj_get_int_maybe(Data, arg, value);

        /// <summary>
        /// items is a triple pointer, so the callee writes back a pointer to an item array while
        /// len receives its length. The _fixed_n variant takes len as an input instead.
        /// </summary>
        public void mp_obj_get_array(byte* o, long* len, byte*** items) => Globals.mp_obj_get_array(Data, o, len, items);

        public void mp_obj_get_array_fixed_n(byte* o, long len, byte*** items) => Globals.mp_obj_get_array_fixed_n(Data, o, len, items);

        public long mp_get_index(_mp_obj_type_t* type, long len, byte* index, byte is_slice) => Globals.mp_get_index(Data, type, len, index, is_slice);

        public byte* mp_obj_id(byte* o_in) => Globals.mp_obj_id(Data, o_in);

        public byte* mp_obj_len(byte* o_in) => Globals.mp_obj_len(Data, o_in);

        public byte* mp_obj_subscr(byte* @base, byte* index, byte* value) => Globals.mp_obj_subscr(Data, @base, index, value);

        public byte* mp_identity(byte* self) => Globals.mp_identity(Data, self);

        public byte* mp_identity_getiter(byte* self, mp_obj_iter_buf_t* iter_buf) => Globals.mp_identity_getiter(Data, self, iter_buf);

        public byte* mp_obj_new_generic_iterator(byte* obj, mp_obj_iter_buf_t* iter_buf) => Globals.mp_obj_new_generic_iterator(Data, obj, iter_buf);

        public byte mp_get_buffer(byte* obj, mp_buffer_info_t* bufinfo, long flags) => Globals.mp_get_buffer(Data, obj, bufinfo, flags);

        public void mp_get_buffer_raise(byte* obj, mp_buffer_info_t* bufinfo, long flags) => Globals.mp_get_buffer_raise(Data, obj, bufinfo, flags);

        public byte* mp_generic_unary_op(int op, byte* o_in) => Globals.mp_generic_unary_op(Data, op, o_in);

        public void mp_obj_attrtuple_print_helper(mp_print_t* print, long* fields, mp_obj_tuple_t* o) => Globals.mp_obj_attrtuple_print_helper(Data, print, fields, o);

        public byte* mp_call_method_self_n_kw(byte* meth, byte* self, long n_args, long n_kw, byte** args) => Globals.mp_call_method_self_n_kw(Data, meth, self, n_args, n_kw, args);

        public byte* mp_obj_new_bound_meth(byte* meth, byte* self) => Globals.mp_obj_new_bound_meth(Data, meth, self);

        public byte* mp_obj_cell_get(byte* self_in) => Globals.mp_obj_cell_get(Data, self_in);

        public void mp_obj_cell_set(byte* self_in, byte* obj) => Globals.mp_obj_cell_set(Data, self_in, obj);

        public byte* mp_obj_new_cell(byte* obj) => Globals.mp_obj_new_cell(Data, obj);

        public byte* mp_obj_new_closure(byte* fun, long n_closed_over, byte** closed) => Globals.mp_obj_new_closure(Data, fun, n_closed_over, closed);

        public byte* mp_obj_dict_get(byte* self_in, byte* index) => Globals.mp_obj_dict_get(Data, self_in, index);

        public void mp_obj_dict_init(mp_obj_dict_t* dict, long n_args) => Globals.mp_obj_dict_init(Data, dict, n_args);

        public byte* mp_obj_new_dict(long n_args) => Globals.mp_obj_new_dict(Data, n_args);

        public long mp_obj_dict_len(byte* self_in) => Globals.mp_obj_dict_len(Data, self_in);

        /// <summary>
        /// Returns an object pointer alongside the store.
        /// </summary>
        public byte* mp_obj_dict_store(byte* self_in, byte* key, byte* value) => Globals.mp_obj_dict_store(Data, self_in, key, value);

        public byte* mp_obj_dict_delete(byte* self_in, byte* key) => Globals.mp_obj_dict_delete(Data, self_in, key);

        public mp_map_t* mp_obj_dict_get_map(byte* self_in) => Globals.mp_obj_dict_get_map(Data, self_in);

        public void mp_obj_exception_print(mp_print_t* print, byte* o_in, int kind) => Globals.mp_obj_exception_print(Data, print, o_in, kind);

        public byte mp_obj_is_native_exception_instance(byte* o) => Globals.mp_obj_is_native_exception_instance(Data, o);

        public byte* mp_obj_exception_make_new(_mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args) => Globals.mp_obj_exception_make_new(Data, type, n_args, args, kw_args);

        public byte* mp_obj_exception_get_value(byte* self_in) => Globals.mp_obj_exception_get_value(Data, self_in);

        public void mp_obj_exception_attr(byte* self_in, long attr, byte** dest) => Globals.mp_obj_exception_attr(Data, self_in, attr, dest);

        public byte* mp_obj_new_exception(_mp_obj_type_t* exc_type) => Globals.mp_obj_new_exception(Data, exc_type);

        public byte* mp_obj_new_exception_args(_mp_obj_type_t* exc_type, long n_args, byte** args) => Globals.mp_obj_new_exception_args(Data, exc_type, n_args, args);

        public byte* mp_obj_new_exception_arg1(_mp_obj_type_t* exc_type, byte* arg) => Globals.mp_obj_new_exception_arg1(Data, exc_type, arg);

        public byte* mp_obj_new_exception_msg(_mp_obj_type_t* exc_type, compressed_string_t* msg) => Globals.mp_obj_new_exception_msg(Data, exc_type, msg);

        public byte* mp_obj_new_exception_msg_varg(_mp_obj_type_t* exc_type, compressed_string_t* fmt, object[] arguments) => Globals.mp_obj_new_exception_msg_varg(Data, exc_type, fmt, arguments);

        public byte* mp_obj_new_exception_msg_vlist(_mp_obj_type_t* exc_type, compressed_string_t* fmt, __va_list_tag* ap) => Globals.mp_obj_new_exception_msg_vlist(Data, exc_type, fmt, ap);

        public byte mp_obj_is_exception_type(byte* self_in) => Globals.mp_obj_is_exception_type(Data, self_in);

        public byte mp_obj_is_exception_instance(byte* self_in) => Globals.mp_obj_is_exception_instance(Data, self_in);

        public byte mp_obj_exception_match(byte* exc, byte* exc_type) => Globals.mp_obj_exception_match(Data, exc, exc_type);

        public void mp_obj_exception_clear_traceback(byte* self_in) => Globals.mp_obj_exception_clear_traceback(Data, self_in);

        public void mp_obj_exception_add_traceback(byte* self_in, long @file, long line, long block) => Globals.mp_obj_exception_add_traceback(Data, self_in, @file, line, block);

        /// <summary>
        /// Both outputs are written through pointers: n receives a count and values receives a
        /// pointer to a long array.
        /// </summary>
        public void mp_obj_exception_get_traceback(byte* self_in, long* n, long** values) => Globals.mp_obj_exception_get_traceback(Data, self_in, n, values);

        public long mp_obj_code_get_name(byte* code_info) => Globals.mp_obj_code_get_name(Data, code_info);

        public long mp_obj_fun_get_name(byte* fun_in) => Globals.mp_obj_fun_get_name(Data, fun_in);

        public byte* mp_obj_new_fun_bc(byte* def_args_in, byte* def_kw_args, byte* code, long* const_table) => Globals.mp_obj_new_fun_bc(Data, def_args_in, def_kw_args, code, const_table);

        public byte* mp_obj_new_gen_wrap(byte* fun) => Globals.mp_obj_new_gen_wrap(Data, fun);

        public int mp_obj_gen_resume(byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) => Globals.mp_obj_gen_resume(Data, self_in, send_value, throw_value, ret_val);

        public byte* mp_obj_new_getitem_iter(byte** args, mp_obj_iter_buf_t* iter_buf) => Globals.mp_obj_new_getitem_iter(Data, args, iter_buf);

        public void mp_obj_int_print(mp_print_t* print, byte* self_in, int kind) => Globals.mp_obj_int_print(Data, print, self_in, kind);

        /// <summary>
        /// Takes the buffer as a byte pointer-to-pointer plus a buffer size pointer, so both can be
        /// written back. fmt_size is written as well.
        /// </summary>
        public byte* mp_obj_int_formatted(byte** buf, long* buf_size, long* fmt_size, byte* self_in, int @base, byte* prefix, byte base_char, byte comma) => Globals.mp_obj_int_formatted(Data, buf, buf_size, fmt_size, self_in, @base, prefix, base_char, comma);

        public long mp_int_format_size(long num_bits, int @base, byte* prefix, byte comma) => Globals.mp_int_format_size(Data, num_bits, @base, prefix, comma);

        public void mp_small_int_buffer_overflow_check(long val, long nbytes, byte is_signed) => Globals.mp_small_int_buffer_overflow_check(Data, val, nbytes, is_signed);

        public int mp_obj_int_sign(byte* self_in) => Globals.mp_obj_int_sign(Data, self_in);

        public byte* mp_obj_int_unary_op(int op, byte* o_in) => Globals.mp_obj_int_unary_op(Data, op, o_in);

        public byte* mp_obj_int_binary_op(int op, byte* lhs_in, byte* rhs_in) => Globals.mp_obj_int_binary_op(Data, op, lhs_in, rhs_in);

        public byte* mp_obj_int_binary_op_extra_cases(int op, byte* lhs_in, byte* rhs_in) => Globals.mp_obj_int_binary_op_extra_cases(Data, op, lhs_in, rhs_in);

        public byte* mp_obj_new_int_from_str_len(byte** str, long len, byte neg, int @base) => Globals.mp_obj_new_int_from_str_len(Data, str, len, neg, @base);

        /// <summary>
        /// Takes a signed long. The ull form is also a long, so a ulong has to be cast, for example
        /// ulong.MaxValue becomes -1 in an unchecked context.
        /// </summary>
        public byte* mp_obj_new_int_from_ll(long val) => Globals.mp_obj_new_int_from_ll(Data, val);

        public byte* mp_obj_new_int_from_ull(long val) => Globals.mp_obj_new_int_from_ull(Data, val);

        public byte* mp_obj_new_int_from_uint(long value) => Globals.mp_obj_new_int_from_uint(Data, value);

        public byte* mp_obj_new_int(long value) => Globals.mp_obj_new_int(Data, value);

        public long mp_obj_int_get_truncated(byte* self_in) => Globals.mp_obj_int_get_truncated(Data, self_in);

        public long mp_obj_int_get_checked(byte* self_in) => Globals.mp_obj_int_get_checked(Data, self_in);

        public byte* mp_obj_list_append(byte* self_in, byte* arg) => Globals.mp_obj_list_append(Data, self_in, arg);

        public byte* mp_obj_list_sort(long n_args, byte** pos_args, mp_map_t* kw_args) => Globals.mp_obj_list_sort(Data, n_args, pos_args, kw_args);

        public byte* mp_obj_list_clear(byte* self_in) => Globals.mp_obj_list_clear(Data, self_in);

        public byte* mp_obj_list_remove(byte* self_in, byte* value) => Globals.mp_obj_list_remove(Data, self_in, value);

        public void mp_obj_list_init(mp_obj_list_t* o, long n) => Globals.mp_obj_list_init(Data, o, n);

        /// <summary>
        /// Takes a count and an item array, and returns a list object pointer.
        /// </summary>
        public byte* mp_obj_new_list(long n, byte** items) => Globals.mp_obj_new_list(Data, n, items);

        /// <summary>
        /// Like mp_obj_tuple_get, this writes the length and the item-array pointer through out
        /// parameters.
        /// </summary>
        public void mp_obj_list_get(byte* self_in, long* len, byte*** items) => Globals.mp_obj_list_get(Data, self_in, len, items);

        public void mp_obj_list_set_len(byte* self_in, long len) => Globals.mp_obj_list_set_len(Data, self_in, len);

        public void mp_obj_list_store(byte* self_in, byte* index, byte* value) => Globals.mp_obj_list_store(Data, self_in, index, value);

        public byte* mp_obj_new_module(long module_name) => Globals.mp_obj_new_module(Data, module_name);

        public mp_obj_dict_t* mp_obj_module_get_globals(byte* self_in) => Globals.mp_obj_module_get_globals(Data, self_in);

        public void mp_obj_module_set_globals(byte* self_in, mp_obj_dict_t* globals) => Globals.mp_obj_module_set_globals(Data, self_in, globals);

        public byte* mp_module_get(long module_name) => Globals.mp_module_get(Data, module_name);

        public void mp_module_register(long qst, byte* module) => Globals.mp_module_register(Data, qst, module);

        public byte** mp_obj_property_get(byte* self_in) => Globals.mp_obj_property_get(Data, self_in);

        public long mp_obj_namedtuple_find_field(_mp_obj_namedtuple_type_t* type, long name) => Globals.mp_obj_namedtuple_find_field(Data, type, name);

        public void namedtuple_print(mp_print_t* print, byte* o_in, int kind) => Globals.namedtuple_print(Data, print, o_in, kind);

        public void namedtuple_attr(byte* self_in, long attr, byte** dest) => Globals.namedtuple_attr(Data, self_in, attr, dest);

        public byte* namedtuple_make_new(_mp_obj_type_t* type_in, long n_args, byte** args, mp_map_t* kw_args) => Globals.namedtuple_make_new(Data, type_in, n_args, args, kw_args);

        /// <summary>
        /// Returns a namedtuple type pointer built from n_fields field entries.
        /// </summary>
        public _mp_obj_namedtuple_type_t* mp_obj_new_namedtuple_base(long n_fields, byte** fields) => Globals.mp_obj_new_namedtuple_base(Data, n_fields, fields);

        public void mp_str_print_quoted(mp_print_t* print, byte* str_data, long str_len, byte is_bytes) => Globals.mp_str_print_quoted(Data, print, str_data, str_len, is_bytes);

        public void mp_str_print_json(mp_print_t* print, byte* str_data, long str_len) => Globals.mp_str_print_json(Data, print, str_data, str_len);

        public byte* mp_obj_str_make_new(_mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args) => Globals.mp_obj_str_make_new(Data, type, n_args, args, kw_args);

        /// <summary>
        /// Takes a vstr pointer together with the string type to create.
        /// </summary>
        public byte* mp_obj_new_str_from_vstr(_mp_obj_type_t* type, vstr_t* vstr) => Globals.mp_obj_new_str_from_vstr(Data, type, vstr);

        public byte* mp_obj_new_str_copy(_mp_obj_type_t* type, byte* data, long len) => Globals.mp_obj_new_str_copy(Data, type, data, len);

        public byte* mp_obj_new_str(byte* data, long len) => Globals.mp_obj_new_str(Data, data, len);

        public byte* find_subbytes(byte* haystack, long hlen, byte* needle, long nlen, int direction) => Globals.find_subbytes(Data, haystack, hlen, needle, nlen, direction);

        public byte* mp_obj_str_binary_op(int op, byte* lhs_in, byte* rhs_in) => Globals.mp_obj_str_binary_op(Data, op, lhs_in, rhs_in);

        public long str_offset_to_index(_mp_obj_type_t* type, byte* self_data, long self_len, long offset) => Globals.str_offset_to_index(Data, type, self_data, self_len, offset);

        public byte* str_index_to_ptr(_mp_obj_type_t* type, byte* self_data, long self_len, byte* index, byte is_slice) => Globals.str_index_to_ptr(Data, type, self_data, self_len, index, is_slice);

        public byte* mp_obj_str_split(long n_args, byte** args) => Globals.mp_obj_str_split(Data, n_args, args);

        public byte* mp_obj_new_str_of_type(_mp_obj_type_t* type, byte* data, long len) => Globals.mp_obj_new_str_of_type(Data, type, data, len);

        /// <summary>
        /// Returns a data pointer and writes the length through len.
        /// </summary>
        public byte* mp_obj_str_get_data(byte* self_in, long* len) => Globals.mp_obj_str_get_data(Data, self_in, len);

        public byte* mp_obj_str_format(long n_args, byte** args, mp_map_t* kwargs) => Globals.mp_obj_str_format(Data, n_args, args, kwargs);

        public long mp_obj_str_get_buffer(byte* self_in, mp_buffer_info_t* bufinfo, long flags) => Globals.mp_obj_str_get_buffer(Data, self_in, bufinfo, flags);

        public byte* mp_obj_new_bytes(byte* data, long len) => Globals.mp_obj_new_bytes(Data, data, len);

        public byte* mp_obj_new_str_via_qstr(byte* data, long len) => Globals.mp_obj_new_str_via_qstr(Data, data, len);

        public byte* mp_obj_str_intern(byte* str) => Globals.mp_obj_str_intern(Data, str);

        public byte* mp_obj_str_intern_checked(byte* obj) => Globals.mp_obj_str_intern_checked(Data, obj);

        public byte mp_obj_str_equal(byte* s1, byte* s2) => Globals.mp_obj_str_equal(Data, s1, s2);

        public long mp_obj_str_get_qstr(byte* self_in) => Globals.mp_obj_str_get_qstr(Data, self_in);

        public byte* mp_obj_str_get_str(byte* self_in) => Globals.mp_obj_str_get_str(Data, self_in);

        public void mp_obj_tuple_print(mp_print_t* print, byte* o_in, int kind) => Globals.mp_obj_tuple_print(Data, print, o_in, kind);

        public byte* mp_obj_tuple_unary_op(int op, byte* self_in) => Globals.mp_obj_tuple_unary_op(Data, op, self_in);

        public byte* mp_obj_tuple_binary_op(int op, byte* lhs, byte* rhs) => Globals.mp_obj_tuple_binary_op(Data, op, lhs, rhs);

        /// <summary>
        /// Takes a count and an item array, and returns a tuple object pointer.
        /// </summary>
        public byte* mp_obj_new_tuple(long n, byte** items) => Globals.mp_obj_new_tuple(Data, n, items);

        public byte* mp_obj_tuple_subscr(byte* self_in, byte* index, byte* value) => Globals.mp_obj_tuple_subscr(Data, self_in, index, value);

        public byte* mp_obj_tuple_getiter(byte* o_in, mp_obj_iter_buf_t* iter_buf) => Globals.mp_obj_tuple_getiter(Data, o_in, iter_buf);

        public void mp_obj_tuple_get(byte* self_in, long* len, byte*** items) => Globals.mp_obj_tuple_get(Data, self_in, len, items);

        public void mp_obj_tuple_del(byte* self_in) => Globals.mp_obj_tuple_del(Data, self_in);

        public void mp_obj_assert_native_inited(byte* native_object) => Globals.mp_obj_assert_native_inited(Data, native_object);

        public byte* mp_obj_instance_make_new(_mp_obj_type_t* self, long n_args, byte** args, mp_map_t* kw_args) => Globals.mp_obj_instance_make_new(Data, self, n_args, args, kw_args);

        public byte mp_obj_instance_is_callable(byte* self_in) => Globals.mp_obj_instance_is_callable(Data, self_in);

        public byte* mp_obj_instance_call(byte* self_in, long n_args, long n_kw, byte** args) => Globals.mp_obj_instance_call(Data, self_in, n_args, n_kw, args);

        public byte* mp_obj_new_type(long name, byte* bases_tuple, byte* locals_dict) => Globals.mp_obj_new_type(Data, name, bases_tuple, locals_dict);

        public void mp_load_super_method(long attr, byte** dest) => Globals.mp_load_super_method(Data, attr, dest);

        public byte mp_obj_is_subclass_fast(byte* @object, byte* classinfo) => Globals.mp_obj_is_subclass_fast(Data, @object, classinfo);

        public byte* mp_instance_cast_to_native_base(byte* self_in, byte* native_type) => Globals.mp_instance_cast_to_native_base(Data, self_in, native_type);

        public void mp_raise_reload_exception() => Globals.mp_raise_reload_exception(Data);

        /// <summary>
        /// The sequence helpers take sizes and lengths as longs. The result of mp_seq_multiply_len
        /// is the value the caller then has available when sizing dest for mp_seq_multiply.
        /// </summary>
        public long mp_seq_multiply_len(long item_sz, long len) => Globals.mp_seq_multiply_len(Data, item_sz, len);

        public void mp_seq_multiply(byte* items, long item_sz, long len, long times, byte* dest) => Globals.mp_seq_multiply(Data, items, item_sz, len, times, dest);

        public byte* mp_seq_extract_slice(long len, byte** seq, mp_bound_slice_t* indexes) => Globals.mp_seq_extract_slice(Data, len, seq, indexes);

        public byte mp_seq_cmp_bytes(long op, byte* data1, long len1, byte* data2, long len2) => Globals.mp_seq_cmp_bytes(Data, op, data1, len1, data2, len2);

        public byte mp_seq_cmp_objs(long op, byte** items1, long len1, byte** items2, long len2) => Globals.mp_seq_cmp_objs(Data, op, items1, len1, items2, len2);

        public byte* mp_seq_index_obj(byte** items, long len, long n_args, byte** args) => Globals.mp_seq_index_obj(Data, items, len, n_args, args);

        public byte* mp_seq_count_obj(byte** items, long len, byte* value) => Globals.mp_seq_count_obj(Data, items, len, value);

        /// <summary>
        /// Writes an error code through errcode and returns a long. flags is a byte.
        /// </summary>
        public long mp_stream_rw(byte* stream, byte* buf_, long size, int* errcode, byte flags) => Globals.mp_stream_rw(Data, stream, buf_, size, errcode, flags);

        public _mp_stream_p_t* mp_get_stream_raise(byte* self_in, int flags) => Globals.mp_get_stream_raise(Data, self_in, flags);

        public byte* mp_stream_write(byte* self_in, byte* buf, long len, byte flags) => Globals.mp_stream_write(Data, self_in, buf, len, flags);

        public void mp_stream_write_adaptor(byte* self, byte* buf, long len) => Globals.mp_stream_write_adaptor(Data, self, buf, len);

        public byte* mp_stream_unbuffered_iter(byte* self) => Globals.mp_stream_unbuffered_iter(Data, self);

        public byte* mp_stream_close(byte* stream) => Globals.mp_stream_close(Data, stream);

        public byte* mp_stream_flush(byte* self) => Globals.mp_stream_flush(Data, self);

        /// <summary>
        /// The alignment is written through palign, and the size is returned as a long.
        /// </summary>
        public long mp_binary_get_size(byte struct_type, byte val_type, long* palign) => Globals.mp_binary_get_size(Data, struct_type, val_type, palign);

        public byte* mp_binary_get_val_array(byte typecode, byte* p, long index) => Globals.mp_binary_get_val_array(Data, typecode, p, index);

        public long mp_binary_get_int(long size, byte is_signed, byte big_endian, byte* src) => Globals.mp_binary_get_int(Data, size, is_signed, big_endian, src);

        public byte* mp_binary_get_val(byte struct_type, byte val_type, byte** ptr) => Globals.mp_binary_get_val(Data, struct_type, val_type, ptr);

        public void mp_binary_set_int(long val_sz, byte big_endian, byte* dest, long val) => Globals.mp_binary_set_int(Data, val_sz, big_endian, dest, val);

        public void mp_binary_set_val(byte struct_type, byte val_type, byte* val_in, byte** ptr) => Globals.mp_binary_set_val(Data, struct_type, val_type, val_in, ptr);

        public void mp_binary_set_val_array(byte typecode, byte* p, long index, byte* val_in) => Globals.mp_binary_set_val_array(Data, typecode, p, index, val_in);

        public void mp_binary_set_val_array_from_int(byte typecode, byte* p, long index, long val) => Globals.mp_binary_set_val_array_from_int(Data, typecode, p, index, val);

        public byte mp_obj_is_package(byte* module) => Globals.mp_obj_is_package(Data, module);

        public byte* mp_builtin___import__(long n_args, byte** args) => Globals.mp_builtin___import__(Data, n_args, args);

        public byte* mp_errno_to_str(byte* errno_val) => Globals.mp_errno_to_str(Data, errno_val);

        public byte* mp_common_errno_to_str(byte* errno_val, byte* buf, long len) => Globals.mp_common_errno_to_str(Data, errno_val, buf, len);

        /// <summary>
        /// Takes a pointer to a pointer, so Globals can update the caller's pointer.
        /// </summary>
        public long exec_small_int(byte** pip) => Globals.exec_small_int(Data, pip);

        public int mp_execute_bytecode(mp_code_state_t* code_state, byte* inject_exc) => Globals.mp_execute_bytecode(Data, code_state, inject_exc);

        /// <summary>
        /// Three related forms: one takes a byte** and can update it, one returns the value from a
        /// plain pointer, and one returns a byte pointer.
        /// </summary>
        public long mp_decode_uint(byte** ptr) => Globals.mp_decode_uint(Data, ptr);

        public long mp_decode_uint_value(byte* ptr) => Globals.mp_decode_uint_value(Data, ptr);

        public byte* mp_decode_uint_skip(byte* ptr) => Globals.mp_decode_uint_skip(Data, ptr);

        /// <summary>
        /// All eleven arguments are forwarded in the same order, so the two mid forms share the
        /// same parameter list exactly.
        /// </summary>
        public void mp_setup_code_state_mid_head(mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** var_pos_kw_args) => Globals.mp_setup_code_state_mid_head(Data, code_state, n_args, n_kw, args, n_state, n_pos_args, n_kwonly_args, n_def_pos_args, scope_flags, kwargs, var_pos_kw_args);

        public void mp_setup_code_state_mid(mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** var_pos_kw_args) => Globals.mp_setup_code_state_mid(Data, code_state, n_args, n_kw, args, n_state, n_pos_args, n_kwonly_args, n_def_pos_args, scope_flags, kwargs, var_pos_kw_args);

        /// <summary>
        /// mp_setup_code_state and mp_setup_code_state_tail take counts and args. The tail form
        /// adds n_state.
        /// </summary>
        public void mp_setup_code_state(mp_code_state_t* code_state, long n_args, long n_kw, byte** args) => Globals.mp_setup_code_state(Data, code_state, n_args, n_kw, args);

        public void mp_setup_code_state_tail(mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state) => Globals.mp_setup_code_state_tail(Data, code_state, n_args, n_kw, args, n_state);

        public byte mp_repl_continue_with_input(byte* input) => Globals.mp_repl_continue_with_input(Data, input);

        /// <summary>
        /// Returns a long and writes a completion pointer through compl_str.
        /// </summary>
        public long mp_repl_autocomplete(byte* str, long len, mp_print_t* print, byte** compl_str) => Globals.mp_repl_autocomplete(Data, str, len, print, compl_str);

        /// <summary>
        /// Returns a byte for the overflow test. The modulo and floor-divide wrappers return longs.
        /// </summary>
        public byte mp_small_int_mul_overflow(long x, long y) => Globals.mp_small_int_mul_overflow(Data, x, y);

        public long mp_small_int_modulo(long dividend, long divisor) => Globals.mp_small_int_modulo(Data, dividend, divisor);

        public long mp_small_int_floor_divide(long num, long denom) => Globals.mp_small_int_floor_divide(Data, num, denom);

        public int mp_frozen_stat(byte* str) => Globals.mp_frozen_stat(Data, str);

        /// <summary>
        /// Writes the data pointer through data and returns an int.
        /// </summary>
        public int mp_find_frozen_module(byte* str, long len, byte** data) => Globals.mp_find_frozen_module(Data, str, len, data);

        /// <summary>
        /// The re1_5 wrappers pass ByteProg and Subject pointers straight through.
        /// </summary>
        public int re1_5_sizecode(byte* re) => Globals.re1_5_sizecode(Data, re);

        public int re1_5_compilecode(ByteProg* prog, byte* re) => Globals.re1_5_compilecode(Data, prog, re);

        public void re1_5_dumpcode(ByteProg* prog) => Globals.re1_5_dumpcode(Data, prog);

        public int re1_5_recursiveloopprog(ByteProg* prog, Subject* input, byte** subp, int nsubp, int is_anchored) => Globals.re1_5_recursiveloopprog(Data, prog, input, subp, nsubp, is_anchored);

        public int _re1_5_classmatch(byte* pc, byte* sp) => Globals._re1_5_classmatch(Data, pc, sp);

        public int _re1_5_namedclassmatch(byte* pc, byte* sp) => Globals._re1_5_namedclassmatch(Data, pc, sp);

        /// <summary>
        /// The binascii wrappers return object pointers built from object inputs.
        /// </summary>
        public byte* mod_binascii_hexlify(long n_args, byte** args) => Globals.mod_binascii_hexlify(Data, n_args, args);

        public byte* mod_binascii_unhexlify(byte* data) => Globals.mod_binascii_unhexlify(Data, data);

        public byte* mod_binascii_a2b_base64(byte* data) => Globals.mod_binascii_a2b_base64(Data, data);

        public byte* mod_binascii_b2a_base64(byte* data) => Globals.mod_binascii_b2a_base64(Data, data);

        /// <summary>
        /// Reads return an int, and writes take an int value.
        /// </summary>
        public int mp_virtual_pin_read(byte* pin) => Globals.mp_virtual_pin_read(Data, pin);

        public void mp_virtual_pin_write(byte* pin, int value) => Globals.mp_virtual_pin_write(Data, pin, value);

        public void abort_() => Globals.abort_(Data);

        /// <summary>
        /// printf and snprintf take an object array where C takes varargs. vprintf and vsnprintf
        /// take a __va_list_tag pointer.
        /// </summary>
        public int printf(byte* fmt, object[] arguments) => Globals.printf(Data, fmt, arguments);

        public int vprintf(byte* fmt, __va_list_tag* ap) => Globals.vprintf(Data, fmt, ap);

        public int putchar(int c) => Globals.putchar(Data, c);

        public int puts(byte* s) => Globals.puts(Data, s);

        public int vsnprintf(byte* str, long size, byte* fmt, __va_list_tag* ap) => Globals.vsnprintf(Data, str, size, fmt, ap);

        public int snprintf(byte* str, long size, byte* fmt, object[] arguments) => Globals.snprintf(Data, str, size, fmt, arguments);

        /// <summary>
        /// Each dotnet_obj_is_* wrapper takes one object pointer and returns a byte answer.
        /// </summary>
        public byte dotnet_obj_is_none(byte* o_in) => Globals.dotnet_obj_is_none(Data, o_in);

        public byte dotnet_obj_is_small_int(byte* o_in) => Globals.dotnet_obj_is_small_int(Data, o_in);

        public byte dotnet_obj_is_int(byte* o_in) => Globals.dotnet_obj_is_int(Data, o_in);

        public byte dotnet_obj_is_str(byte* o_in) => Globals.dotnet_obj_is_str(Data, o_in);

        public byte dotnet_obj_is_bytes(byte* o_in) => Globals.dotnet_obj_is_bytes(Data, o_in);

        public byte dotnet_obj_is_tuple(byte* o_in) => Globals.dotnet_obj_is_tuple(Data, o_in);

        public byte dotnet_obj_is_list(byte* o_in) => Globals.dotnet_obj_is_list(Data, o_in);

        public byte dotnet_obj_is_dict(byte* o_in) => Globals.dotnet_obj_is_dict(Data, o_in);

        public byte dotnet_obj_is_fun(byte* o_in) => Globals.dotnet_obj_is_fun(Data, o_in);

        public byte dotnet_obj_is_exception(byte* o_in) => Globals.dotnet_obj_is_exception(Data, o_in);

        /// <summary>
        /// Takes source bytes and an int input kind, and returns an object pointer.
        /// </summary>
        public byte* do_str(byte* src, int input_kind) => Globals.do_str(Data, src, input_kind);

        /// <summary>
        /// argc and argv are passed unchanged along with Data.
        /// </summary>
        public int main(int argc, byte** argv) => Globals.main(Data, argc, argv);

        /// <summary>
        /// The roots pointer and its count are forwarded as given, and nothing here copies the
        /// array.
        /// </summary>
        public void dotnet_set_roots(byte** roots, long num_roots) => Globals.dotnet_set_roots(Data, roots, num_roots);

        public void gc_collect() => Globals.gc_collect(Data);

        public mp_lexer_t* mp_lexer_new_from_file(byte* filename) => Globals.mp_lexer_new_from_file(Data, filename);

        public int mp_import_stat(byte* path) => Globals.mp_import_stat(Data, path);

        public byte* mp_builtin_open(long n_args, byte** args, mp_map_t* kwargs) => Globals.mp_builtin_open(Data, n_args, args, kwargs);

        public void nlr_jump_fail(byte* val) => Globals.nlr_jump_fail(Data, val);

        public void __fatal_error(byte* msg) => Globals.__fatal_error(Data, msg);

        /// <summary>
        /// mp_hal_stdin_rx_chr returns an int character. The stdout wrappers take pointer and
        /// length pairs, except tx_str, which takes a single pointer.
        /// </summary>
        public int mp_hal_stdin_rx_chr() => Globals.mp_hal_stdin_rx_chr(Data);

        public void mp_hal_stdout_tx_strn(byte* str, long len) => Globals.mp_hal_stdout_tx_strn(Data, str, len);

        public void mp_hal_stdout_tx_strn_cooked(byte* str, long len) => Globals.mp_hal_stdout_tx_strn_cooked(Data, str, len);

        public void mp_hal_stdout_tx_str(byte* str) => Globals.mp_hal_stdout_tx_str(Data, str);

        public int pyexec_raw_repl() => Globals.pyexec_raw_repl(Data);

        public int pyexec_friendly_repl() => Globals.pyexec_friendly_repl(Data);

        /// <summary>
        /// The caller supplies result storage for pyexec_file.
        /// </summary>
        public int pyexec_file(byte* filename, pyexec_result_t* result) => Globals.pyexec_file(Data, filename, result);

        public int pyexec_frozen_module(byte* name) => Globals.pyexec_frozen_module(Data, name);

        public byte* pyb_set_repl_info(byte* o_value) => Globals.pyb_set_repl_info(Data, o_value);

        /// <summary>
        /// The readline wrappers share this Instance's Data.
        /// </summary>
        public void readline_init0() => Globals.readline_init0(Data);

        public int readline_process_char(int c) => Globals.readline_process_char(Data, c);

        public void readline_push_history(byte* line) => Globals.readline_push_history(Data, line);

        public void readline_note_newline(byte* prompt) => Globals.readline_note_newline(Data, prompt);

        public void readline_init(vstr_t* line, byte* prompt) => Globals.readline_init(Data, line, prompt);

        public int readline(vstr_t* line, byte* prompt) => Globals.readline(Data, line, prompt);

        /// <summary>
        /// reset_into_safe_mode and print_safe_mode_message take a reason int.
        /// </summary>
        public int wait_for_safe_mode_reset() => Globals.wait_for_safe_mode_reset(Data);

        public void reset_into_safe_mode(int reason) => Globals.reset_into_safe_mode(Data, reason);

        public void print_safe_mode_message(int reason) => Globals.print_safe_mode_message(Data, reason);

        /// <summary>
        /// The serial wrappers share this Instance's Data. serial_connected, serial_read and
        /// serial_bytes_available return bytes.
        /// </summary>
        public void serial_init() => Globals.serial_init(Data);

        public byte serial_connected() => Globals.serial_connected(Data);

        public byte serial_read() => Globals.serial_read(Data);

        public byte serial_bytes_available() => Globals.serial_bytes_available(Data);

        public void serial_write(byte* text) => Globals.serial_write(Data, text);

        /// <summary>
        /// stack_ok returns a byte. set_next_stack_size takes an int and get_current_stack_size
        /// returns one.
        /// </summary>
        public byte stack_ok() => Globals.stack_ok(Data);

        public void assert_heap_ok() => Globals.assert_heap_ok(Data);

        public void stack_init() => Globals.stack_init(Data);

        public void stack_resize() => Globals.stack_resize(Data);

        public void set_next_stack_size(int size) => Globals.set_next_stack_size(Data, size);

        public int get_current_stack_size() => Globals.get_current_stack_size(Data);

        public void serial_write_compressed(compressed_string_t* compressed) => Globals.serial_write_compressed(Data, compressed);

        /// <summary>
        /// The output buffer comes from the caller, and the return value is a byte pointer.
        /// </summary>
        public byte* decompress(compressed_string_t* compressed, byte* decompressed) => Globals.decompress(Data, compressed, decompressed);

        /// <summary>
        /// Returns a compressed_string_t pointer, the same type that the mp_raise_* wrappers,
        /// serial_write_compressed and decompress accept.
        /// </summary>
        public compressed_string_t* translate(byte* original) => Globals.translate(Data, original);
    }
}
