// Stand-in for the board reset behind safe mode: the reason is recorded in the instance; the next start reports it.
namespace CircuitPythonNative;
public unsafe partial struct mp_state_ctx_t { public long board_safe_mode_reason; }
public static unsafe partial class Globals {
  public static void board_reset_into_safe_mode(GlobalData* data, int reason) => data->mp_state_ctx.board_safe_mode_reason = reason;
  public static int board_take_safe_mode_reason(GlobalData* data) { var r = (int)data->mp_state_ctx.board_safe_mode_reason; data->mp_state_ctx.board_safe_mode_reason = 0; return r; }
}
