using System;

namespace CircuitPythonNative;

///The heap's bookkeeping; the root scan of mp_state_ctx skips it, so its pointers into the pool keep nothing alive.
public unsafe struct mp_state_mem_t
{
    public byte* gc_alloc_table_start;
    public long gc_num_blocks;
    public byte* gc_pool_start;
    public byte* gc_pool_end;
    public long gc_lock_depth;
    public long gc_first_free;
    public byte** gc_roots;
    public long gc_num_roots;
    public byte** gc_never_free;
    public long gc_never_free_len;
    public long gc_mark_stack_len;
    public long gc_mark_stack_overflow;
    public fixed long gc_mark_stack[64];
}

public unsafe partial struct mp_state_ctx_t
{
    public mp_state_mem_t mem;
}

/// The heap: a table of one byte per 16-byte block (kind: free, head or tail; mark and finaliser bits), then the blocks.
/// Short-lived allocations come from the low end, long-lived ones from the high end.
public static unsafe partial class Globals
{
    const long BYTES_PER_BLOCK = 16;
    const byte AT_FREE = 0, AT_HEAD = 1, AT_TAIL = 2, AT_KIND = 3, AT_MARK = 4, AT_FINALISER = 8;

    static mp_state_mem_t* gc_state(GlobalData* data) => &data->mp_state_ctx.mem;

    public static void gc_init(GlobalData* data, byte* start, byte* end)
    {
        var mem = &data->mp_state_ctx.mem;
        *mem = default;
        start = (byte*)(((long)start + 15) & ~15L);
        mem->gc_alloc_table_start = start;
        mem->gc_pool_start = (byte*)(((long)(start + (end - start) / (BYTES_PER_BLOCK + 1)) + 15) & ~15L);
        mem->gc_num_blocks = (end - mem->gc_pool_start) / BYTES_PER_BLOCK;
        mem->gc_pool_end = mem->gc_pool_start + mem->gc_num_blocks * BYTES_PER_BLOCK;
        new Span<byte>(start, (int)mem->gc_num_blocks).Clear();
    }

    public static void gc_deinit(GlobalData* data)
    {
        gc_sweep_all(data);
        *gc_state(data) = default;
    }

    public static void gc_lock(GlobalData* data) => gc_state(data)->gc_lock_depth++;
    public static void gc_unlock(GlobalData* data) => gc_state(data)->gc_lock_depth--;
    public static byte gc_is_locked(GlobalData* data) => (byte)(gc_state(data)->gc_lock_depth != 0 ? 1 : 0);

    ///The first block of the allocation that p points into (interior pointers too), or -1.
    static long gc_head_block(GlobalData* data, byte* p)
    {
        var mem = &data->mp_state_ctx.mem;
        if (p < mem->gc_pool_start || p >= mem->gc_pool_end) return -1;
        var block = (p - mem->gc_pool_start) / BYTES_PER_BLOCK;
        var table = mem->gc_alloc_table_start;
        while ((table[block] & AT_KIND) == AT_TAIL) block--;
        return (table[block] & AT_KIND) == AT_HEAD ? block : -1;
    }

    static long gc_block_count(GlobalData* data, long block)
    {
        var mem = &data->mp_state_ctx.mem;
        var n = 1L;
        while (block + n < mem->gc_num_blocks && (mem->gc_alloc_table_start[block + n] & AT_KIND) == AT_TAIL) n++;
        return n;
    }

    static byte* gc_block_pointer(GlobalData* data, long block) => gc_state(data)->gc_pool_start + block * BYTES_PER_BLOCK;

    ///Returns the head block of a live allocation at exactly ptr, or -1.
    static long gc_exact_block(GlobalData* data, byte* ptr)
    {
        var block = gc_head_block(data, ptr);
        return block >= 0 && gc_block_pointer(data, block) == ptr ? block : -1;
    }

    static void gc_mark(GlobalData* data, byte* p)
    {
        var mem = &data->mp_state_ctx.mem;
        var block = gc_head_block(data, p);
        if (block < 0 || (mem->gc_alloc_table_start[block] & AT_MARK) != 0) return;
        mem->gc_alloc_table_start[block] |= AT_MARK;
        if (mem->gc_mark_stack_len < 64) mem->gc_mark_stack[mem->gc_mark_stack_len++] = block;
        else mem->gc_mark_stack_overflow = 1;
    }

    static void gc_scan_words(GlobalData* data, byte** words, long count)
    {
        for (long i = 0; i < count; i++) gc_mark(data, words[i]);
    }

    static void gc_scan_block(GlobalData* data, long block) =>
        gc_scan_words(data, (byte**)gc_block_pointer(data, block), gc_block_count(data, block) * BYTES_PER_BLOCK / 8);

    ///Marks all that the blocks on the mark stack reach; after an overflow, the marked blocks are scanned again.
    static void gc_drain(GlobalData* data)
    {
        var mem = &data->mp_state_ctx.mem;
        do
        {
            while (mem->gc_mark_stack_len > 0) gc_scan_block(data, mem->gc_mark_stack[--mem->gc_mark_stack_len]);
            if (mem->gc_mark_stack_overflow == 0) return;
            mem->gc_mark_stack_overflow = 0;
            for (long block = 0; block < mem->gc_num_blocks; block++)
            {
                if ((mem->gc_alloc_table_start[block] & (AT_KIND | AT_MARK)) != (AT_HEAD | AT_MARK)) continue;
                gc_scan_block(data, block);
                while (mem->gc_mark_stack_len > 0) gc_scan_block(data, mem->gc_mark_stack[--mem->gc_mark_stack_len]);
            }
        } while (true);
    }

    public static void gc_collect_start(GlobalData* data)
    {
        var mem = &data->mp_state_ctx.mem;
        mem->gc_lock_depth++;
        mem->gc_mark_stack_len = mem->gc_mark_stack_overflow = 0;
        byte* state = (byte*)&data->mp_state_ctx, mem_start = (byte*)mem, mem_end = mem_start + sizeof(mp_state_mem_t);
        gc_scan_words(data, (byte**)state, (mem_start - state) / 8);
        gc_scan_words(data, (byte**)mem_end, (state + sizeof(mp_state_ctx_t) - mem_end) / 8);
        gc_scan_words(data, mem->gc_roots, mem->gc_num_roots);
        gc_mark(data, (byte*)mem->gc_never_free);
        gc_scan_words(data, mem->gc_never_free, mem->gc_never_free_len);
        gc_drain(data);
    }

    public static void gc_collect_root(GlobalData* data, byte** ptrs, long len)
    {
        gc_scan_words(data, ptrs, len);
        gc_drain(data);
    }

    public static void gc_collect_ptr(GlobalData* data, byte* ptr)
    {
        gc_mark(data, ptr);
        gc_drain(data);
    }

    ///Frees every unmarked allocation, running its finaliser, and clears the marks.
    static void gc_sweep(GlobalData* data)
    {
        var mem = &data->mp_state_ctx.mem;
        var table = mem->gc_alloc_table_start;
        var freeing = false;
        for (long block = 0; block < mem->gc_num_blocks; block++)
        {
            var kind = table[block] & AT_KIND;
            if (kind == AT_TAIL && freeing) table[block] = AT_FREE;
            if (kind != AT_HEAD) continue;
            freeing = (table[block] & AT_MARK) == 0;
            if (!freeing) { table[block] &= unchecked((byte)~AT_MARK); continue; }
            if ((table[block] & AT_FINALISER) != 0) gc_run_finaliser(data, gc_block_pointer(data, block));
            table[block] = AT_FREE;
            mem->gc_first_free = Math.Min(mem->gc_first_free, block);
        }
    }

    ///Calls the object's __del__ method, if its type has one; what it raises is dropped.
    static void gc_run_finaliser(GlobalData* data, byte* obj)
    {
        if (((mp_obj_base_t*)obj)->type == null) return;
        var dest = stackalloc byte*[2];
        nlr_buf_t nlr = default;
        try
        {
            nlr_push_tail(data, &nlr);
            mp_load_method_maybe(data, obj, MP_QSTR___del__, dest);
            if (dest[0] != null) mp_call_method_n_kw(data, 0, 0, dest);
            nlr_pop(data);
        }
        catch (LongjmpException) { }
    }

    public static void gc_collect_end(GlobalData* data)
    {
        gc_sweep(data);
        gc_state(data)->gc_lock_depth--;
    }

    public static void gc_sweep_all(GlobalData* data)
    {
        gc_state(data)->gc_lock_depth++;
        gc_sweep(data);
        gc_state(data)->gc_lock_depth--;
    }

    ///A collection whose roots are the state, the registered roots and the native stack from here up to main.stack_top.
    public static void gc_collect(GlobalData* data)
    {
        byte* here = null;
        var top = data->main.stack_top;
        var bottom = (byte*)((long)&here & ~7L);
        gc_collect_start(data);
        if (top > bottom) gc_collect_root(data, (byte**)bottom, (top - bottom) / 8);
        gc_collect_end(data);
    }

    public static void dotnet_set_roots(GlobalData* data, byte** roots, long num_roots)
    {
        gc_state(data)->gc_roots = roots;
        gc_state(data)->gc_num_roots = num_roots;
    }

    ///The first block of a run of n free blocks, searched from the low end or (long-lived) from the high end; -1 if none.
    static long gc_find_free(GlobalData* data, long n, bool long_lived)
    {
        var mem = &data->mp_state_ctx.mem;
        long run = 0, step = long_lived ? -1 : 1;
        for (var block = long_lived ? mem->gc_num_blocks - 1 : mem->gc_first_free; block >= 0 && block < mem->gc_num_blocks; block += step)
        {
            run = mem->gc_alloc_table_start[block] == AT_FREE ? run + 1 : 0;
            if (run == n) return long_lived ? block : block - n + 1;
        }
        return -1;
    }

    ///Allocates zeroed blocks; when the heap is full and a stack top is known, collects once and tries again.
    public static byte* gc_alloc(GlobalData* data, long n_bytes, byte has_finaliser, byte long_lived)
    {
        var mem = &data->mp_state_ctx.mem;
        if (mem->gc_lock_depth != 0 || mem->gc_pool_start == null) return null;
        var n = Math.Max(1, (n_bytes + BYTES_PER_BLOCK - 1) / BYTES_PER_BLOCK);
        var block = gc_find_free(data, n, long_lived != 0);
        if (block < 0 && data->main.stack_top != null)
        {
            gc_collect(data);
            block = gc_find_free(data, n, long_lived != 0);
        }
        if (block < 0) return null;
        var table = mem->gc_alloc_table_start;
        table[block] = (byte)(AT_HEAD | (has_finaliser != 0 ? AT_FINALISER : 0));
        for (long i = 1; i < n; i++) table[block + i] = AT_TAIL;
        if (long_lived == 0 && block == mem->gc_first_free) mem->gc_first_free = block + n;
        var p = gc_block_pointer(data, block);
        new Span<byte>(p, (int)(n * BYTES_PER_BLOCK)).Clear();
        return p;
    }

    public static void gc_free(GlobalData* data, byte* ptr)
    {
        var mem = &data->mp_state_ctx.mem;
        var block = gc_exact_block(data, ptr);
        if (mem->gc_lock_depth != 0 || block < 0) return;
        new Span<byte>(mem->gc_alloc_table_start + block, (int)gc_block_count(data, block)).Clear();
        mem->gc_first_free = Math.Min(mem->gc_first_free, block);
    }

    public static long gc_nbytes(GlobalData* data, byte* ptr)
    {
        var block = gc_exact_block(data, ptr);
        return block < 0 ? 0 : gc_block_count(data, block) * BYTES_PER_BLOCK;
    }

    public static byte gc_has_finaliser(GlobalData* data, byte* ptr)
    {
        var block = gc_head_block(data, ptr);
        return (byte)(block >= 0 && (gc_state(data)->gc_alloc_table_start[block] & AT_FINALISER) != 0 ? 1 : 0);
    }

    ///Moves an allocation to a long-lived block at the high end, unless that would move it down; returns where it is.
    public static byte* gc_make_long_lived(GlobalData* data, byte* old_ptr)
    {
        var n_bytes = gc_nbytes(data, old_ptr);
        if (n_bytes == 0) return old_ptr;
        var new_ptr = gc_alloc(data, n_bytes, gc_has_finaliser(data, old_ptr), 1);
        if (new_ptr == null) return old_ptr;
        if (new_ptr < old_ptr) { gc_free(data, new_ptr); return old_ptr; }
        Buffer.MemoryCopy(old_ptr, new_ptr, n_bytes, n_bytes);
        gc_free(data, old_ptr);
        return new_ptr;
    }

    ///Shrinks or grows in place when it can; otherwise moves (if allowed), or returns null.
    public static byte* gc_realloc(GlobalData* data, byte* ptr_in, long n_bytes, byte allow_move)
    {
        if (ptr_in == null) return gc_alloc(data, n_bytes, 0, 0);
        if (n_bytes == 0) { gc_free(data, ptr_in); return null; }
        var mem = &data->mp_state_ctx.mem;
        var block = gc_exact_block(data, ptr_in);
        if (mem->gc_lock_depth != 0 || block < 0) return null;
        var table = mem->gc_alloc_table_start;
        long have = gc_block_count(data, block), need = (n_bytes + BYTES_PER_BLOCK - 1) / BYTES_PER_BLOCK, free_after = 0;
        if (need <= have)
        {
            new Span<byte>(table + block + need, (int)(have - need)).Clear();
            mem->gc_first_free = Math.Min(mem->gc_first_free, block + need);
            return ptr_in;
        }
        while (block + have + free_after < mem->gc_num_blocks && free_after < need - have && table[block + have + free_after] == AT_FREE) free_after++;
        if (free_after == need - have)
        {
            for (var i = have; i < need; i++) table[block + i] = AT_TAIL;
            new Span<byte>(ptr_in + have * BYTES_PER_BLOCK, (int)((need - have) * BYTES_PER_BLOCK)).Clear();
            if (mem->gc_first_free >= block + have && mem->gc_first_free < block + need) mem->gc_first_free = block + need;
            return ptr_in;
        }
        if (allow_move == 0) return null;
        var ptr_out = gc_alloc(data, n_bytes, (byte)((table[block] & AT_FINALISER) != 0 ? 1 : 0), 0);
        if (ptr_out == null) return null;
        Buffer.MemoryCopy(ptr_in, ptr_out, n_bytes, have * BYTES_PER_BLOCK);
        gc_free(data, ptr_in);
        return ptr_out;
    }

    ///Keeps an allocation alive for good through the never-free list; 1 when it was added.
    public static byte gc_never_free(GlobalData* data, byte* ptr)
    {
        var mem = &data->mp_state_ctx.mem;
        var list = (byte**)gc_realloc(data, (byte*)mem->gc_never_free, (mem->gc_never_free_len + 1) * 8, 1);
        if (list == null) return 0;
        list[mem->gc_never_free_len++] = ptr;
        mem->gc_never_free = list;
        return 1;
    }

    public static void gc_info(GlobalData* data, gc_info_t* info)
    {
        var mem = &data->mp_state_ctx.mem;
        *info = default;
        info->total = mem->gc_num_blocks * BYTES_PER_BLOCK;
        long run = 0, len = 0;
        for (long block = 0; block <= mem->gc_num_blocks; block++)
        {
            var kind = block < mem->gc_num_blocks ? mem->gc_alloc_table_start[block] & AT_KIND : AT_FREE;
            if (kind == AT_TAIL) { len++; continue; }
            info->num_1block += len == 1 ? 1 : 0;
            info->num_2block += len == 2 ? 1 : 0;
            info->max_block = Math.Max(info->max_block, len);
            info->used += len;
            len = kind == AT_HEAD ? 1 : 0;
            run = kind == AT_FREE && block < mem->gc_num_blocks ? run + 1 : 0;
            info->max_free = Math.Max(info->max_free, run);
            info->free += run > 0 ? 1 : 0;
        }
        info->used *= BYTES_PER_BLOCK;
        info->free *= BYTES_PER_BLOCK;
    }

    public static void gc_dump_info(GlobalData* data)
    {
        gc_info_t info;
        gc_info(data, &info);
        mp_printf(data, mp_plat_print(data), &data->gc._str, info.total, info.used, info.free);
        mp_printf(data, mp_plat_print(data), &data->gc._str_1, info.num_1block, info.num_2block, info.max_block, info.max_free);
    }

    ///A character a block, 64 to a line: '.' free, 'h' head, '=' tail; runs of free lines are counted.
    public static void gc_dump_alloc_table(GlobalData* data)
    {
        var mem = &data->mp_state_ctx.mem;
        var print = mp_plat_print(data);
        mp_printf(data, print, &data->gc._str_2, (IntPtr)mem->gc_pool_start);
        for (long block = 0; block < mem->gc_num_blocks; block++)
        {
            if (block % 64 == 0)
            {
                var free_lines = 0L;
                while (block + (free_lines + 1) * 64 <= mem->gc_num_blocks
                    && new Span<byte>(mem->gc_alloc_table_start + block + free_lines * 64, 64).IndexOfAnyExcept((byte)0) < 0) free_lines++;
                if (free_lines > 1) { mp_printf(data, print, &data->gc._str_3, free_lines); block += free_lines * 64 - 1; continue; }
                mp_printf(data, print, &data->gc._str_4, block * BYTES_PER_BLOCK);
            }
            var kind = mem->gc_alloc_table_start[block] & AT_KIND;
            mp_printf(data, print, &data->gc._str_5, kind == AT_FREE ? '.' : kind == AT_HEAD ? 'h' : '=');
        }
        mp_printf(data, print, &data->gc._str_6);
    }

    public static byte* m_malloc_maybe(GlobalData* data, long num_bytes, byte long_lived) => gc_alloc(data, num_bytes, 0, long_lived);

    public static byte* m_malloc(GlobalData* data, long num_bytes, byte long_lived)
    {
        var p = gc_alloc(data, num_bytes, 0, long_lived);
        if (p == null) m_malloc_fail(data, num_bytes);
        return p;
    }

    public static byte* m_malloc0(GlobalData* data, long num_bytes, byte long_lived) => m_malloc(data, num_bytes, long_lived);
    public static byte* m_realloc_maybe(GlobalData* data, byte* ptr, long new_num_bytes, byte allow_move) => gc_realloc(data, ptr, new_num_bytes, allow_move);

    public static byte* m_realloc(GlobalData* data, byte* ptr, long new_num_bytes)
    {
        var p = gc_realloc(data, ptr, new_num_bytes, 1);
        if (p == null && new_num_bytes != 0) m_malloc_fail(data, new_num_bytes);
        return p;
    }

    public static void m_free(GlobalData* data, byte* ptr) => gc_free(data, ptr);

    public static void m_malloc_fail(GlobalData* data, long num_bytes)
    {
        if (gc_is_locked(data) != 0) mp_raise_msg(data, &data->objexcept.mp_type_MemoryError, MP_ERROR_TEXT(data, "memory allocation failed, heap is locked"u8));
        mp_raise_msg_varg(data, &data->objexcept.mp_type_MemoryError, MP_ERROR_TEXT(data, "memory allocation failed, allocating %u bytes"u8), num_bytes);
    }

    ///The make_*_long_lived routines move an object, and what it holds down to max_depth levels, into long-lived blocks.
    public static byte* make_obj_long_lived(GlobalData* data, byte* obj, byte max_depth)
    {
        if (max_depth == 0 || !mp_obj_is_obj(obj)) return obj;
        var type = ((mp_obj_base_t*)obj)->type;
        if (type == &data->objfun.mp_type_fun_bc) return (byte*)make_fun_bc_long_lived(data, (mp_obj_fun_bc_t*)obj, max_depth);
        if (type == &data->objdict.mp_type_dict) return (byte*)make_dict_long_lived(data, (mp_obj_dict_t*)obj, max_depth);
        if (type == &data->objproperty.mp_type_property) return (byte*)make_property_long_lived(data, (mp_obj_property_t*)obj, max_depth);
        if (type == &data->objstr.mp_type_str || type == &data->objstr.mp_type_bytes) return (byte*)make_str_long_lived(data, (mp_obj_str_t*)obj);
        if (type == &data->objtype.mp_type_type && ((_mp_obj_type_t*)obj)->locals_dict != null)
            ((_mp_obj_type_t*)obj)->locals_dict = make_dict_long_lived(data, ((_mp_obj_type_t*)obj)->locals_dict, max_depth);
        return gc_make_long_lived(data, obj);
    }

    public static mp_obj_fun_bc_t* make_fun_bc_long_lived(GlobalData* data, mp_obj_fun_bc_t* fun_bc, byte max_depth)
    {
        if (max_depth == 0) return fun_bc;
        fun_bc->globals = make_dict_long_lived(data, fun_bc->globals, (byte)(max_depth - 1));
        return (mp_obj_fun_bc_t*)gc_make_long_lived(data, (byte*)fun_bc);
    }

    public static mp_obj_dict_t* make_dict_long_lived(GlobalData* data, mp_obj_dict_t* dict, byte max_depth)
    {
        if (max_depth == 0 || dict == null || dict->map.is_fixed != 0) return dict;
        for (long i = 0; i < dict->map.alloc; i++)
        {
            var elem = &dict->map.table[i];
            if (elem->key != null && elem->key != MP_OBJ_SENTINEL) elem->value = make_obj_long_lived(data, elem->value, (byte)(max_depth - 1));
        }
        dict->map.table = (mp_map_elem_t*)gc_make_long_lived(data, (byte*)dict->map.table);
        return (mp_obj_dict_t*)gc_make_long_lived(data, (byte*)dict);
    }

    public static mp_obj_property_t* make_property_long_lived(GlobalData* data, mp_obj_property_t* prop, byte max_depth)
    {
        if (max_depth == 0) return prop;
        prop->getter = make_obj_long_lived(data, prop->getter, (byte)(max_depth - 1));
        prop->setter = make_obj_long_lived(data, prop->setter, (byte)(max_depth - 1));
        prop->deleter = make_obj_long_lived(data, prop->deleter, (byte)(max_depth - 1));
        return (mp_obj_property_t*)gc_make_long_lived(data, (byte*)prop);
    }

    public static mp_obj_str_t* make_str_long_lived(GlobalData* data, mp_obj_str_t* str)
    {
        str->data = gc_make_long_lived(data, str->data);
        return (mp_obj_str_t*)gc_make_long_lived(data, (byte*)str);
    }
}
