using System;
using System.Runtime.InteropServices;
using CircuitPythonNative;
using Xunit;
using static Xunit.Assert;

public unsafe class InstanceTests
{
    [Fact]
    public void InstancesAreIsolatedAndDisposeFreesOnce()
    {
        var first = TestInstance.Create(runtime: false);
        using var second = TestInstance.Create(runtime: false);
        first.qstr_init(); second.qstr_init();
        var name = TestInstance.Str("only_in_first");
        Equal(first.qstr_from_str(name), first.qstr_find_strn(name, 13));
        Equal(0, second.qstr_find_strn(name, 13));
        first.Dispose(); first.Dispose();
        True(first.Data == null);
    }

    [Fact]
    public void JumpReachesNewestPushedBuffer()
    {
        using var instance = new Instance();
        nlr_buf_t outer = default, inner = default;
        instance.nlr_push_tail(&outer);
        try { instance.nlr_push_tail(&inner); instance.nlr_jump((byte*)0x1234); }
        catch (LongjmpException) { Equal((IntPtr)0x1234, (IntPtr)inner.ret_val); }
        True(instance.Data->mp_state_ctx.nlr_top == &outer);
        instance.nlr_pop();
        Throws<Exception>(() => instance.nlr_jump(null));
    }

    [Fact]
    public void HeapAllocatesGrowsShrinksFreesAndCollects()
    {
        using var instance = TestInstance.Create(runtime: false);
        var p = instance.m_malloc(40, 0); p[0] = 7;
        True(p >= &instance.Data->main.heap && ((long)p & 7) == 0 && instance.gc_nbytes(p) == 48);
        var q = instance.m_malloc0(16, 0);
        var grown = instance.m_realloc(p, 200);
        True(grown != p && grown[0] == 7 && instance.m_realloc_maybe(grown, 32, 0) == grown && instance.gc_nbytes(grown) == 32);
        var longLived = instance.gc_make_long_lived(grown);
        gc_info_t info; instance.gc_info(&info);
        True(longLived > q && longLived[0] == 7 && info.used == 48);
        *(byte**)q = instance.m_malloc(16, 0);
        var roots = (byte**)Marshal.AllocHGlobal(8); roots[0] = q;
        instance.dotnet_set_roots(roots, 1);
        instance.gc_collect();
        Equal((0L, 16L, 16L), (instance.gc_nbytes(longLived), instance.gc_nbytes(q), instance.gc_nbytes(*(byte**)q)));
        instance.gc_lock();
        True(instance.m_malloc_maybe(16, 0) == null);
    }
}
