/*
 * Keeps a chain of nlr_buf_t handlers headed by mp_state_ctx.nlr_top. nlr_push_tail links one in
 * and returns 0, and nlr_pop unlinks it. nlr_jump stores the value in the newest buffer, unlinks
 * it, then unwinds with libc.longjmp; with no handler it prints a fatal message and aborts.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static int nlr_push_tail(GlobalData* data, nlr_buf_t* nlr) { nlr->prev = data->mp_state_ctx.nlr_top; nlr->ret_val = null; data->mp_state_ctx.nlr_top = nlr; return 0; }
    public static void nlr_pop(GlobalData* data) => data->mp_state_ctx.nlr_top = data->mp_state_ctx.nlr_top->prev;
    public static void nlr_jump(GlobalData* data, byte* val)
    {
        if (data->mp_state_ctx.nlr_top == null) nlr_jump_fail(data, val);
        data->mp_state_ctx.nlr_top->ret_val = val; nlr_pop(data); libc.longjmp(null, 1);
    }
    public static void nlr_jump_fail(GlobalData* data, byte* val) { mp_hal_stdout_tx_str(data, cstr("FATAL: uncaught exception\n"u8)); libc.abort(); }
}
