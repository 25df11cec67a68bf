using System;
using System.Runtime.InteropServices;
using CircuitPythonNative;
using Xunit;

public unsafe class InstanceTests
{
    [Fact]
    public void InstancesAreIsolatedAndDisposeFreesOnce()
    {
        var first = TestInstance.Create(runtime: false);
        using var second = TestInstance.Create(runtime: false);
        first.qstr_init();
        second.qstr_init();
        var name = TestInstance.Str("only_in_first");
        var q = first.qstr_from_str(name);
        Assert.Equal(q, first.qstr_find_strn(name, 13));
        Assert.Equal(0, second.qstr_find_strn(name, 13));
        first.Dispose();
        first.Dispose();
        Assert.True(first.Data == null);
    }

    [Fact]
    public void JumpReachesNewestPushedBuffer()
    {
        using var instance = new Instance();
        nlr_buf_t outer = default, inner = default;
        instance.nlr_push_tail(&outer);
        try
        {
            instance.nlr_push_tail(&inner);
            instance.nlr_jump((byte*)0x1234);
        }
        catch (LongjmpException)
        {
            Assert.Equal((IntPtr)0x1234, (IntPtr)inner.ret_val);
        }
        Assert.True(instance.Data->mp_state_ctx.nlr_top == &outer);
        instance.nlr_pop();
        Assert.True(instance.Data->mp_state_ctx.nlr_top == null);
    }

    [Fact]
    public void HeapAllocatesGrowsShrinksAndFrees()
    {
        using var instance = TestInstance.Create(runtime: false);
        var heap = &instance.Data->main.heap;
        var p = instance.m_malloc(40, 0);
        Assert.True(p >= heap && p < heap + 4194304 && ((long)p & 7) == 0);
        Assert.Equal(48, instance.gc_nbytes(p));
        p[0] = 7;
        var q = instance.m_malloc0(16, 0);
        Assert.Equal(0, q[15]);
        var grown = instance.m_realloc(p, 200);
        Assert.True(grown != p && grown[0] == 7);
        Assert.Equal(208, instance.gc_nbytes(grown));
        Assert.True(instance.m_realloc_maybe(grown, 32, 0) == grown);
        Assert.Equal(32, instance.gc_nbytes(grown));
        var longLived = instance.gc_make_long_lived(grown);
        Assert.True(longLived > q && longLived[0] == 7);
        gc_info_t info;
        instance.gc_info(&info);
        Assert.Equal(32 + 16, info.used);
        instance.m_free(q);
        Assert.Equal(0, instance.gc_nbytes(q));
    }

    [Fact]
    public void CollectionFreesUnreachableAndKeepsRoots()
    {
        using var instance = TestInstance.Create(runtime: false);
        var unreachable = instance.m_malloc(16, 0);
        var held = instance.m_malloc(16, 0);
        var child = instance.m_malloc(16, 0);
        *(byte**)held = child;
        var roots = (byte**)Marshal.AllocHGlobal(8);
        roots[0] = held;
        instance.dotnet_set_roots(roots, 1);
        instance.gc_collect();
        Assert.Equal(0, instance.gc_nbytes(unreachable));
        Assert.Equal(16, instance.gc_nbytes(held));
        Assert.Equal(16, instance.gc_nbytes(child));
        Marshal.FreeHGlobal((IntPtr)roots);
    }

    [Fact]
    public void LockedHeapRefusesAllocation()
    {
        using var instance = TestInstance.Create(runtime: false);
        instance.gc_lock();
        Assert.Equal(1, instance.gc_is_locked());
        Assert.True(instance.m_malloc_maybe(16, 0) == null);
        instance.gc_unlock();
        Assert.True(instance.m_malloc_maybe(16, 0) != null);
    }
}
