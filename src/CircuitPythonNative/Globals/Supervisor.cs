/*
 * Declares the supervisor hooks: abort and fatal-error handling, safe-mode reset and reporting by
 * reason code, the serial console (init, connection state, reading, bytes available, writing),
 * heap and stack checks, and stack sizing. Each throws NotImplementedException when called. That
 * is a .NET exception, not the LongjmpException that the interpreter's handlers catch.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static void abort_(GlobalData* data) => throw new NotImplementedException();
    public static void __fatal_error(GlobalData* data, byte* msg) => throw new NotImplementedException();
    public static int wait_for_safe_mode_reset(GlobalData* data) => throw new NotImplementedException();
    public static void reset_into_safe_mode(GlobalData* data, int reason) => throw new NotImplementedException();
    public static void print_safe_mode_message(GlobalData* data, int reason) => throw new NotImplementedException();
    public static void serial_init(GlobalData* data) => throw new NotImplementedException();
    public static byte serial_connected(GlobalData* data) => throw new NotImplementedException();
    public static byte serial_read(GlobalData* data) => throw new NotImplementedException();
    public static byte serial_bytes_available(GlobalData* data) => throw new NotImplementedException();
    public static void serial_write(GlobalData* data, byte* text) => throw new NotImplementedException();
    public static byte stack_ok(GlobalData* data) => throw new NotImplementedException();
    public static void assert_heap_ok(GlobalData* data) => throw new NotImplementedException();
    public static void stack_init(GlobalData* data) => throw new NotImplementedException();
    public static void stack_resize(GlobalData* data) => throw new NotImplementedException();
    public static void set_next_stack_size(GlobalData* data, int size) => throw new NotImplementedException();
    public static int get_current_stack_size(GlobalData* data) => throw new NotImplementedException();
}
