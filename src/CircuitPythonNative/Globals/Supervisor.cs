namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public const int NO_SAFE_MODE = 0, BROWNOUT = 1, HARD_CRASH = 2, USER_SAFE_MODE = 3, HEAP_OVERWRITTEN = 4, MICROPY_NLR_JUMP_FAIL = 5, MICROPY_FATAL_ERROR = 6, STACK_OVERFLOW = 7;
  public static void abort_(GlobalData* data) => __fatal_error(data, &data->abort_._str);
  public static void __fatal_error(GlobalData* data, byte* msg) {
    serial_write(data, cstr("\r\nFATAL ERROR: "u8)); serial_write(data, msg); serial_write(data, cstr("\r\n"u8)); reset_into_safe_mode(data, MICROPY_FATAL_ERROR); e.abort();
  }
  public static int wait_for_safe_mode_reset(GlobalData* data) => board_take_safe_mode_reason(data);
  public static void reset_into_safe_mode(GlobalData* data, int reason) => board_reset_into_safe_mode(data, reason);
  public static void print_safe_mode_message(GlobalData* data, int reason) {
    if (reason == NO_SAFE_MODE) return;
    serial_write_compressed(data, MP_ERROR_TEXT(data, "\nYou are in safe mode because:\n"u8));
    serial_write_compressed(data, reason == USER_SAFE_MODE ? MP_ERROR_TEXT(data, "You requested starting safe mode."u8) : reason == BROWNOUT ? MP_ERROR_TEXT(data, "The power dipped."u8)
      : reason == HEAP_OVERWRITTEN || reason == STACK_OVERFLOW ? MP_ERROR_TEXT(data, "The heap or the stack was corrupted."u8) : MP_ERROR_TEXT(data, "The interpreter ended with a fatal error."u8));
    serial_write(data, cstr("\r\n"u8));
  }
  /// A pipe gives raw bytes, which the prompt echoes.
  public static void serial_init(GlobalData* data) => data->mp_state_ctx.serial_echo = System.Console.IsInputRedirected ? 1 : 0;
  public static byte serial_connected(GlobalData* data) => 1;
  public static byte serial_read(GlobalData* data) => (byte)mp_hal_stdin_rx_chr(data);
  public static byte serial_bytes_available(GlobalData* data) => 1;
  public static void serial_write(GlobalData* data, byte* text) => mp_hal_stdout_tx_strn(data, text, e.strlen(text));
  public static byte stack_ok(GlobalData* data) => (byte)(mp_stack_usage(data) < get_current_stack_size(data) ? 1 : 0);
  public static void assert_heap_ok(GlobalData* data) { if (stack_ok(data) == 0) reset_into_safe_mode(data, STACK_OVERFLOW); }
  public static void stack_init(GlobalData* data) { if (data->mp_state_ctx.next_stack_size == 0) set_next_stack_size(data, 1 << 20); stack_resize(data); }
  public static void stack_resize(GlobalData* data) => data->mp_state_ctx.stack_size = data->mp_state_ctx.next_stack_size;
  public static void set_next_stack_size(GlobalData* data, int size) => data->mp_state_ctx.next_stack_size = size;
  public static int get_current_stack_size(GlobalData* data) => (int)data->mp_state_ctx.stack_size;
}
