using System;
using CircuitPythonNative;
using Xunit;

public unsafe class InstanceTests
{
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
        instance.nlr_pop();
        Assert.True(instance.Data->mp_state_ctx.nlr_top == null);
    }
}
