/*
 * Implements a conservative mark-and-sweep heap over one caller-supplied memory range. A table of
 * one status byte per 16-byte block sits at the front of the range, and the block pool follows it.
 * gc_alloc looks for a run of free table entries, scanning upward from gc_first_free or, for
 * long-lived data, downward from the top. When no run fits and main.stack_top is set, it collects
 * and tries once more. Collection marks what is reachable from mp_state_ctx, the registered roots
 * and the stack, then sweeps unmarked allocations, running __del__ where the finaliser bit is set.
 * gc_lock_depth is raised during collection, so allocation, free and realloc return null or do
 * nothing until it drops.
 */
using System.Collections.Generic;
namespace CircuitPythonNative;
/// No field points into the pool (it ends at gc_pool_end) but gc_never_free: the whole state is a root.
public unsafe struct mp_state_mem_t
{
    /// <summary>
    /// gc_first_free is a search hint: no free block lies below it, so forward searches can start
    /// there. gc_never_free and gc_never_free_len form a heap-held list that gc_never_free grows by
    /// one slot per call.
    /// </summary>
    public byte* gc_alloc_table_start, gc_pool_end; public long gc_num_blocks, gc_lock_depth, gc_first_free; public byte** gc_roots, gc_never_free; public long gc_num_roots, gc_never_free_len;
}
public unsafe partial struct mp_state_ctx_t { public mp_state_mem_t mem; }
public static unsafe partial class Globals
{
    /// <summary>
    /// Table byte values: the low two bits give the kind. A head may also carry the mark bit (set
    /// only during collection) and the finaliser bit. Tails are always stored as exactly AT_TAIL,
    /// which the == AT_TAIL tests rely on.
    /// </summary>
    const byte AT_FREE = 0, AT_HEAD = 1, AT_TAIL = 2, AT_KIND = 3, AT_MARK = 4, AT_FINALISER = 8;
    static mp_state_mem_t* gc_state(GlobalData* data) => &data->mp_state_ctx.mem;
    /// <summary>
    /// The NUL-separated pieces are the format strings that gc_dump_info and gc_dump_alloc_table
    /// print, in order, as _str through _str_6.
    /// </summary>
    static void init_memory(GlobalData* data) => store_static_str(&data->gc._str, "GC: total: %u, used: %u, free: %u\n\0 No. of 1-blocks: %u, 2-blocks: %u, max blk sz: %u, max free sz: %u\n\0GC memory layout; from %p:\0\n       (%u lines all free)\0\n%05x: \0%c\0\n"u8);
    public static void gc_init(GlobalData* data, byte* start, byte* end)
    {
        // Each block costs 17 bytes (16 of pool plus one table byte), so the table takes a
        // seventeenth of the range and the pool starts at the next 16-byte boundary. Example: a
        // 1700-byte range at 0x1000 gives 100 table bytes, so the pool starts at 0x1070.
        var m = gc_state(data); *m = default; m->gc_alloc_table_start = start; var pool = (byte*)((long)(start + (end - start) / 17) + 15 & ~15L);
        // Only the pool's end is stored, and block addresses are computed back from it. Continuing
        // the example, (1700 - 112) / 16 = 99 blocks, so the 99-byte table fits below the pool.
        m->gc_pool_end = pool + (m->gc_num_blocks = (end - pool) / 16) * 16; new Span<byte>(start, (int)m->gc_num_blocks).Clear();
    }
    /// <summary>
    /// Sweeping with nothing marked frees every allocation and runs its finaliser before the state
    /// is wiped.
    /// </summary>
    public static void gc_deinit(GlobalData* data) { gc_sweep_all(data); *gc_state(data) = default; }
    public static void gc_lock(GlobalData* data) => gc_state(data)->gc_lock_depth++;
    public static void gc_unlock(GlobalData* data) => gc_state(data)->gc_lock_depth--;
    public static byte gc_is_locked(GlobalData* data) => (byte)(gc_state(data)->gc_lock_depth != 0 ? 1 : 0);
    static byte* gc_block_pointer(GlobalData* data, long block) => gc_state(data)->gc_pool_end + (block - gc_state(data)->gc_num_blocks) * 16;
    static long gc_head_block(GlobalData* data, byte* p)
    {
        var t = gc_state(data)->gc_alloc_table_start; var s = gc_block_pointer(data, 0); if (p < s || p >= gc_state(data)->gc_pool_end) return -1;
        // Interior pointers resolve too: the walk back over tails finds the owning head. A pointer
        // into a free block, or outside the pool, gives -1.
        var b = (p - s) / 16; while (t[b] == AT_TAIL) b--; return t[b] == AT_FREE ? -1 : b;
    }
    static long gc_exact_block(GlobalData* data, byte* p) { var b = gc_head_block(data, p); return gc_block_pointer(data, b) == p ? b : -1; }
    static long gc_block_count(GlobalData* data, long block)
    {
        // Size in blocks: the head plus every AT_TAIL entry after it, stopping at the end of the
        // table.
        var m = gc_state(data); long n = 1; while (block + n < m->gc_num_blocks && m->gc_alloc_table_start[block + n] == AT_TAIL) n++; return n;
    }
    /// <summary>
    /// Marks with an explicit stack instead of recursion. Each word that lands anywhere in an
    /// unmarked allocation marks its head and queues it. Each popped block is then rescanned as 2 *
    /// blocks pointer-sized words. Any word that merely looks like a pool address keeps that
    /// allocation alive.
    /// </summary>
    public static void gc_collect_root(GlobalData* data, byte** ptrs, long len)
    {
        var t = gc_state(data)->gc_alloc_table_start; var pending = new Stack<long>();
        for (long b; ; ptrs = (byte**)gc_block_pointer(data, b), len = gc_block_count(data, b) * 2)
        {
            for (long i = 0; i < len; i++) if ((b = gc_head_block(data, ptrs[i])) >= 0 && (t[b] & AT_MARK) == 0) { t[b] |= AT_MARK; pending.Push(b); }
            if (!pending.TryPop(out b)) return;
        }
    }
    public static void gc_collect_start(GlobalData* data)
    {
        // Raising gc_lock_depth first keeps gc_alloc from running during marking; gc_collect_end
        // lowers it again. mp_state_ctx is scanned word by word, then the registered roots.
        var m = gc_state(data); m->gc_lock_depth++; gc_collect_root(data, (byte**)&data->mp_state_ctx, sizeof(mp_state_ctx_t) / 8); gc_collect_root(data, m->gc_roots, m->gc_num_roots);
    }
    public static void gc_collect_ptr(GlobalData* data, byte* ptr) => gc_collect_root(data, &ptr, 1);
    public static void gc_collect_end(GlobalData* data)
    {
        var m = gc_state(data); var t = m->gc_alloc_table_start; var freeing = false;
        // freeing holds the verdict of the last head seen. An unmarked head sets it, so the head
        // and the tails after it are cleared to AT_FREE, after its finaliser runs if flagged. A
        // marked head only loses its mark bit for the next cycle, and its tails are skipped. Free
        // entries stay as they are.
        for (long b = 0; b < m->gc_num_blocks; b++)
            if ((t[b] & AT_KIND) == AT_HEAD && !(freeing = (t[b] & AT_MARK) == 0)) t[b] ^= AT_MARK;
            else if (freeing && t[b] != AT_FREE) { if ((t[b] & AT_FINALISER) != 0) gc_run_finaliser(data, gc_block_pointer(data, b)); t[b] = AT_FREE; }
        // Blocks anywhere may have just been freed, so the next forward search restarts from the
        // bottom.
        m->gc_lock_depth--; m->gc_first_free = 0;
    }
    static void gc_run_finaliser(GlobalData* data, byte* obj)
    {
        // A zeroed object with a null type has nothing to look up, so it is skipped.
        var dest = stackalloc byte*[2]; nlr_buf_t nlr = default; if (((mp_obj_base_t*)obj)->type == null) return;
        // An exception from __del__ lands in the catch and is dropped. nlr_jump has already
        // unlinked this buffer, so only the normal path calls nlr_pop.
        try { nlr_push_tail(data, &nlr); mp_load_method_maybe(data, obj, MP_QSTR___del__, dest); if (dest[0] != null) mp_call_method_n_kw(data, 0, 0, dest); nlr_pop(data); }
        catch (LongjmpException) { }
    }
    /// <summary>
    /// Nothing is marked, so every allocation is swept. This increment matches the decrement in
    /// gc_collect_end, keeping the heap locked while finalisers run.
    /// </summary>
    public static void gc_sweep_all(GlobalData* data) { gc_state(data)->gc_lock_depth++; gc_collect_end(data); }
    public static void gc_collect(GlobalData* data)
    {
        // The address of a local marks the current stack depth, and every word between it and
        // main.stack_top is treated as a possible pointer. If the top is not above that point, the
        // stack is not scanned.
        byte* here = null, top = data->main.stack_top, bottom = (byte*)&here;
        gc_collect_start(data); if (top > bottom) gc_collect_root(data, (byte**)bottom, (top - bottom) / 8); gc_collect_end(data);
    }
    /// <summary>
    /// Only the pointer is kept, so the caller's array must stay valid for later collections.
    /// </summary>
    public static void dotnet_set_roots(GlobalData* data, byte** roots, long num_roots) { var m = gc_state(data); m->gc_roots = roots; m->gc_num_roots = num_roots; }
    static long gc_find_free(GlobalData* data, long n, bool long_lived)
    {
        // Short-lived searches go upward and return the start of the first run of n free blocks.
        // Long-lived searches go downward, so their run ends at b. Used blocks met at
        // gc_first_free advance it. Example: forward, n = 3, table H T F F H F F F, hint 0: the
        // hint moves to 2, the run 2..3 breaks at 4, and 5..7 returns 5.
        var m = gc_state(data); long run = 0, step = long_lived ? -1 : 1;
        for (var b = long_lived ? m->gc_num_blocks - 1 : m->gc_first_free; b >= 0 && b < m->gc_num_blocks; b += step)
            if ((run = m->gc_alloc_table_start[b] == AT_FREE ? run + 1 : 0) == n) return long_lived ? b : b - n + 1;
            else if (run == 0 && b == m->gc_first_free) m->gc_first_free++;
        return -1;
    }
    public static byte* gc_alloc(GlobalData* data, long n_bytes, byte has_finaliser, byte long_lived)
    {
        var m = gc_state(data); var t = m->gc_alloc_table_start;
        // Sizes round up to whole 16-byte blocks with a minimum of one: 0 bytes gives 1 block and
        // 40 bytes gives 3. A locked heap returns null without searching.
        if (m->gc_lock_depth != 0) return null; long n = Math.Max(1, (n_bytes + 15) / 16), b = gc_find_free(data, n, long_lived != 0);
        // A collection is tried only when a stack top is known, because gc_collect scans the stack
        // from it.
        if (b < 0 && data->main.stack_top != null) { gc_collect(data); b = gc_find_free(data, n, long_lived != 0); }
        if (b < 0) return null;
        t[b] = (byte)(AT_HEAD | (has_finaliser != 0 ? AT_FINALISER : 0)); for (long i = 1; i < n; i++) t[b + i] = AT_TAIL;
        // Fresh memory is always zeroed, which m_malloc0 relies on.
        var p = gc_block_pointer(data, b); new Span<byte>(p, (int)(n * 16)).Clear(); return p;
    }
    public static void gc_free(GlobalData* data, byte* ptr)
    {
        // Only an exact head pointer is freed. Interior, foreign or null pointers, and any call
        // while locked, are ignored.
        var m = gc_state(data); var b = gc_exact_block(data, ptr); if (m->gc_lock_depth != 0 || b < 0) return;
        // Only the table entries are cleared; the memory keeps its contents. gc_first_free moves
        // down so the space can be found again.
        new Span<byte>(m->gc_alloc_table_start + b, (int)gc_block_count(data, b)).Clear(); m->gc_first_free = Math.Min(m->gc_first_free, b);
    }
    /// <summary>
    /// Gives the rounded block size, not the size requested: a 40-byte request reports 48.
    /// </summary>
    public static long gc_nbytes(GlobalData* data, byte* ptr) { var b = gc_exact_block(data, ptr); return b < 0 ? 0 : gc_block_count(data, b) * 16; }
    public static byte gc_has_finaliser(GlobalData* data, byte* ptr) { var b = gc_head_block(data, ptr); return (byte)(b >= 0 && (gc_state(data)->gc_alloc_table_start[b] & AT_FINALISER) != 0 ? 1 : 0); }
    public static byte* gc_make_long_lived(GlobalData* data, byte* old_ptr)
    {
        // A pointer that is not a heap head, such as a static object, has size 0 and comes back
        // unchanged. Otherwise the copy is taken from the top of the pool.
        var n = gc_nbytes(data, old_ptr); var p = n == 0 ? null : gc_alloc(data, n, gc_has_finaliser(data, old_ptr), 1);
        // If no copy fits, or it lands below the original, the copy is released and the original
        // kept. Callers must store the returned pointer, because on success the old block is
        // freed.
        if (p == null || p < old_ptr) { gc_free(data, p); return old_ptr; }
        Buffer.MemoryCopy(old_ptr, p, n, n); gc_free(data, old_ptr); return p;
    }
    public static byte* gc_realloc(GlobalData* data, byte* ptr_in, long n_bytes, byte allow_move)
    {
        // A null pointer allocates fresh memory, and a zero size frees ptr_in and returns null.
        if (ptr_in == null || n_bytes == 0) { gc_free(data, ptr_in); return ptr_in == null ? gc_alloc(data, n_bytes, 0, 0) : null; }
        var m = gc_state(data); var t = m->gc_alloc_table_start; var b = gc_exact_block(data, ptr_in); if (m->gc_lock_depth != 0 || b < 0) return null;
        // f counts the existing blocks plus free blocks directly after them, stopping once need is
        // reached.
        long have = gc_block_count(data, b), need = (n_bytes + 15) / 16, f = have;
        while (f < need && b + f < m->gc_num_blocks && t[b + f] == AT_FREE) f++;
        if (f >= need)
        {
            // One loop handles both directions. Growing from 2 to 4 blocks marks entries 2..3 as
            // tails, and shrinking from 4 to 2 marks 2..3 free. Only added blocks are zeroed, so
            // nothing is zeroed when shrinking.
            for (var i = Math.Min(have, need); i < f; i++) t[b + i] = i < need ? AT_TAIL : AT_FREE;
            new Span<byte>(ptr_in + have * 16, (int)(f - have) * 16).Clear(); m->gc_first_free = Math.Min(m->gc_first_free, b + need);
            return ptr_in;
        }
        // Otherwise the data moves to a new short-lived block that keeps the finaliser flag. need
        // exceeds have on this path, so all have * 16 old bytes fit. With allow_move 0 the result
        // is null and the old block is untouched.
        var p = allow_move == 0 ? null : gc_alloc(data, n_bytes, gc_has_finaliser(data, ptr_in), 0);
        if (p != null) { Buffer.MemoryCopy(ptr_in, p, n_bytes, have * 16); gc_free(data, ptr_in); }
        return p;
    }
    public static byte gc_never_free(GlobalData* data, byte* ptr)
    {
        // The list is regrown through gc_realloc on every call. On failure 0 is returned and the
        // list is left as it was.
        var m = gc_state(data); var l = (byte**)gc_realloc(data, (byte*)m->gc_never_free, (m->gc_never_free_len + 1) * 8, 1); if (l == null) return 0;
        l[m->gc_never_free_len++] = ptr; m->gc_never_free = l; return 1;
    }
    public static void gc_info(GlobalData* data, gc_info_t* info)
    {
        var t = gc_state(data)->gc_alloc_table_start; *info = default; info->total = gc_state(data)->gc_num_blocks * 16;
        // Walks allocations by their block count and free blocks one at a time. max_free is the
        // longest free run and max_block the largest allocation, both in blocks; used and total
        // are in bytes. num_1block is indexed by n - 1, so 2-block allocations go to the next
        // counter, which gc_dump_info prints as num_2block.
        for (long b = 0, n, run = 0; b < info->total / 16; b += n)
            if (t[b] == AT_FREE) { n = 1; info->max_free = Math.Max(info->max_free, ++run); }
            else { n = gc_block_count(data, b); run = 0; info->used += n * 16; info->max_block = Math.Max(info->max_block, n); if (n < 3) (&info->num_1block)[n - 1]++; }
        info->free = info->total - info->used;
    }
    public static void gc_dump_info(GlobalData* data)
    {
        gc_info_t i; gc_info(data, &i); printf(data, &data->gc._str, i.total, i.used, i.free);
        printf(data, &data->gc._str_1, i.num_1block, i.num_2block, i.max_block, i.max_free);
    }
    public static void gc_dump_alloc_table(GlobalData* data)
    {
        var m = gc_state(data); var t = m->gc_alloc_table_start; printf(data, &data->gc._str_2, (nint)gc_block_pointer(data, 0));
        for (long b = 0; b < m->gc_num_blocks; b++)
        {
            if (b % 64 == 0)
            {
                // At the start of each 64-block line, f counts consecutive fully free lines.
                long f = 0; while (b + (f + 1) * 64 <= m->gc_num_blocks && new Span<byte>(t + b + f * 64, 64).IndexOfAnyExcept(AT_FREE) < 0) f++;
                // Two or more free lines are summarised in one message and skipped, and the loop's
                // increment puts b on the next line start.
                if (f > 1) { printf(data, &data->gc._str_3, f); b += f * 64 - 1; continue; }
                printf(data, &data->gc._str_4, b * 16);
            }
            // Prints . for free, h for head and = for tail, with the mark and finaliser bits
            // masked off.
            printf(data, &data->gc._str_5, ".h="[t[b] & AT_KIND]);
        }
        printf(data, &data->gc._str_6);
    }
    public static byte* m_malloc_maybe(GlobalData* data, long num_bytes, byte long_lived) => gc_alloc(data, num_bytes, 0, long_lived);
    public static byte* m_malloc(GlobalData* data, long num_bytes, byte long_lived) { var p = gc_alloc(data, num_bytes, 0, long_lived); if (p == null) m_malloc_fail(data, num_bytes); return p; }
    /// <summary>
    /// Same as m_malloc, because gc_alloc zeroes every allocation.
    /// </summary>
    public static byte* m_malloc0(GlobalData* data, long num_bytes, byte long_lived) => m_malloc(data, num_bytes, long_lived);
    public static byte* m_realloc_maybe(GlobalData* data, byte* ptr, long new_num_bytes, byte allow_move) => gc_realloc(data, ptr, new_num_bytes, allow_move);
    /// <summary>
    /// A null result from a zero size means the memory was freed, so MemoryError is raised only for
    /// nonzero sizes.
    /// </summary>
    public static byte* m_realloc(GlobalData* data, byte* ptr, long new_num_bytes) { var p = gc_realloc(data, ptr, new_num_bytes, 1); if (p == null && new_num_bytes != 0) m_malloc_fail(data, new_num_bytes); return p; }
    public static void m_free(GlobalData* data, byte* ptr) => gc_free(data, ptr);
    /// <summary>
    /// gc_alloc fails without trying while the heap is locked, so that case gets its own message.
    /// </summary>
    public static void m_malloc_fail(GlobalData* data, long num_bytes) => mp_raise_msg_varg(data, &data->objexcept.mp_type_MemoryError,
        MP_ERROR_TEXT(data, gc_is_locked(data) != 0 ? "memory allocation failed, heap is locked"u8 : "memory allocation failed, allocating %u bytes"u8), num_bytes);
    /// <summary>
    /// Moves obj and what it refers to toward the top of the pool, following references for up to
    /// max_depth levels. Values that are not heap objects, such as small ints, qstrs and null, come
    /// back unchanged. A type object first has its locals dict moved, then is itself copied by the
    /// final gc_make_long_lived fallback.
    /// </summary>
    public static byte* make_obj_long_lived(GlobalData* data, byte* obj, byte max_depth)
    {
        if (max_depth == 0 || !mp_obj_is_obj(obj)) return obj;
        var t = ((mp_obj_base_t*)obj)->type; var y = (_mp_obj_type_t*)obj;
        if (t == &data->objtype.mp_type_type) y->locals_dict = make_dict_long_lived(data, y->locals_dict, max_depth);
        return t == &data->objfun.mp_type_fun_bc ? (byte*)make_fun_bc_long_lived(data, (mp_obj_fun_bc_t*)obj, max_depth)
            : t == &data->objdict.mp_type_dict ? (byte*)make_dict_long_lived(data, (mp_obj_dict_t*)obj, max_depth)
            : t == &data->objproperty.mp_type_property ? (byte*)make_property_long_lived(data, (mp_obj_property_t*)obj, max_depth)
            : t == &data->objstr.mp_type_str || t == &data->objstr.mp_type_bytes ? (byte*)make_str_long_lived(data, (mp_obj_str_t*)obj) : gc_make_long_lived(data, obj);
    }
    public static mp_obj_fun_bc_t* make_fun_bc_long_lived(GlobalData* data, mp_obj_fun_bc_t* fun_bc, byte max_depth)
    {
        // max_depth is reduced before the globals dict is processed, so a depth of 1 moves the
        // function but leaves its globals where they are.
        if (max_depth-- == 0) return fun_bc; fun_bc->globals = make_dict_long_lived(data, fun_bc->globals, max_depth); return (mp_obj_fun_bc_t*)gc_make_long_lived(data, (byte*)fun_bc);
    }
    public static mp_obj_dict_t* make_dict_long_lived(GlobalData* data, mp_obj_dict_t* dict, byte max_depth)
    {
        // Fixed dicts are left as they are. Values are processed before the table and the dict,
        // and keys are not visited.
        if (max_depth-- == 0 || dict == null || dict->map.is_fixed != 0) return dict;
        for (long i = 0; i < dict->map.used; i++) dict->map.table[i].value = make_obj_long_lived(data, dict->map.table[i].value, max_depth);
        // The moved table pointer is stored in the dict before the dict itself is copied, so the
        // copy carries it.
        dict->map.table = (mp_map_elem_t*)gc_make_long_lived(data, (byte*)dict->map.table); return (mp_obj_dict_t*)gc_make_long_lived(data, (byte*)dict);
    }
    public static mp_obj_property_t* make_property_long_lived(GlobalData* data, mp_obj_property_t* prop, byte max_depth)
    {
        if (max_depth-- == 0) return prop;
        // Walks the consecutive slots from getter through deleter, so those fields must stay
        // adjacent and in that order.
        for (var f = &prop->getter; f <= &prop->deleter; f++) *f = make_obj_long_lived(data, *f, max_depth);
        return (mp_obj_property_t*)gc_make_long_lived(data, (byte*)prop);
    }
    /// <summary>
    /// The data buffer is moved first, so the copied object carries the updated pointer; no depth
    /// is consumed.
    /// </summary>
    public static mp_obj_str_t* make_str_long_lived(GlobalData* data, mp_obj_str_t* str) { str->data = gc_make_long_lived(data, str->data); return (mp_obj_str_t*)gc_make_long_lived(data, (byte*)str); }
}
