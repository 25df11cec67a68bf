/*
 * Checks per-instance machinery. A qstr interned in one instance is unknown to another, and a
 * second Dispose does no harm. An nlr jump lands at the newest pushed buffer and surfaces as a
 * LongjmpException. The GC heap allocates, resizes, collects from registered roots and obeys its
 * lock.
 */
using System;
public unsafe class InstanceTests
{
    [Fact]
    public void InstancesAreIsolatedAndDisposeFreesOnce()
    {
        var first = Create(false); using var second = Create(false); var name = Str("only_in_first");
        // The name is 13 bytes long. The first instance finds the id it just interned, while the
        // second returns 0.
        Equal((first.qstr_from_str(name), 0L), (first.qstr_find_strn(name, 13), second.qstr_find_strn(name, 13)));
        first.Dispose(); first.Dispose();
        True(first.Data == null);
    }
    [Fact]
    public void JumpReachesNewestPushedBuffer()
    {
        using var vm = new Instance(); nlr_buf_t outer = default, inner = default;
        vm.nlr_push_tail(&outer);
        // The jump stores its value into inner and unlinks inner, which leaves outer on top.
        try { vm.nlr_push_tail(&inner); vm.nlr_jump((byte*)0x1234); }
        catch (LongjmpException) { Equal((IntPtr)0x1234, (IntPtr)inner.ret_val); }
        True(vm.Data->mp_state_ctx.nlr_top == &outer);
        vm.nlr_pop();
        // With no buffer left after popping outer, jumping throws exactly Exception rather than
        // LongjmpException.
        Throws<Exception>(() => vm.nlr_jump(null));
    }
    [Fact]
    public void HeapAllocatesGrowsShrinksFreesAndCollects()
    {
        using var vm = Create(false, false);
        var p = vm.m_malloc(40, 0); p[0] = 7;
        // A 40-byte request becomes a 48-byte block, 8-byte aligned and inside the instance heap.
        True(p >= &vm.Data->main.heap && ((long)p & 7) == 0 && vm.gc_nbytes(p) == 48);
        var q = vm.m_malloc0(16, 0); var grown = vm.m_realloc(p, 200);
        // Growing to 200 bytes moves the block and keeps its first byte. Shrinking to 32 bytes
        // with the maybe variant stays in place.
        True(grown != p && grown[0] == 7 && vm.m_realloc_maybe(grown, 32, 0) == grown && vm.gc_nbytes(grown) == 32);
        var longLived = vm.gc_make_long_lived(grown);
        gc_info_t info; vm.gc_info(&info);
        True(longLived > q && longLived[0] == 7 && info.used == 48);
        *(byte**)q = vm.m_malloc(16, 0);
        var roots = stackalloc byte*[] { q }; vm.dotnet_set_roots(roots, 1);
        vm.gc_collect();
        // Only q is a root, so the long-lived block is freed and reports 0 bytes. q and the block
        // stored in q's first word survive.
        Equal((0L, 16L, 16L), (vm.gc_nbytes(longLived), vm.gc_nbytes(q), vm.gc_nbytes(*(byte**)q)));
        vm.gc_lock();
        // While the heap is locked, the maybe allocator returns null instead of raising.
        True(vm.m_malloc_maybe(16, 0) == null);
    }
}
