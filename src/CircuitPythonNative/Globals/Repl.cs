/*
 * Runs a line-at-a-time interactive loop: main sets up the heap and the runtime, then prints a
 * prompt, reads one line from the HAL's stdin, and compiles and runs it in the __main__ namespace.
 * It prints any exception and carries on. The raw and friendly REPL, autocomplete and readline
 * entry points throw NotImplementedException when called.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static byte mp_repl_continue_with_input(GlobalData* data, byte* input) => throw new NotImplementedException();
    public static long mp_repl_autocomplete(GlobalData* data, byte* str, long len, mp_print_t* print, byte** compl_str) => throw new NotImplementedException();
    public static int main(GlobalData* data, int argc, byte** argv)
    {
        // data->main.stack_top is set to the address of the local variable heap, which marks this
        // frame. The collector gets the region from heap to 4194304 elements of heap's type past
        // it.
        var heap = &data->main.heap; data->main.stack_top = (byte*)&heap; gc_init(data, heap, heap + 4194304); mp_init(data);
        vstr_t line; vstr_init(data, &line, 32);
        // Byte 4 (Ctrl-D) ends the session, but a line cut off by it still runs before the loop
        // exits. line.len is reset after every pass, including the empty ones skipped by continue.
        for (var c = 0; c != 4; line.len = 0)
        {
            mp_hal_stdout_tx_str(data, cstr(">>> "u8));
            while ((c = mp_hal_stdin_rx_chr(data)) != 4 && c != '\n') vstr_add_byte(data, &line, (byte)c);
            if (line.len == 0) continue;
            // The globals dictionary also serves as locals, so names bound at the prompt stay
            // visible on later lines. The line is passed with its length, so it needs no
            // terminating zero.
            nlr_buf_t nlr = default; var g = mp_globals_get(data);
            try { nlr_push_tail(data, &nlr); mp_parse_compile_execute(data, mp_lexer_new_from_str_len(data, MP_QSTR__lt_stdin_gt_, line.buf, line.len, 0), MP_PARSE_SINGLE_INPUT, g, g); nlr_pop(data); }
            catch (LongjmpException) { mp_obj_print_exception(data, mp_plat_print(data), nlr.ret_val); }
        }
        mp_deinit(data); return 0;
    }
    public static int pyexec_raw_repl(GlobalData* data) => throw new NotImplementedException();
    public static int pyexec_friendly_repl(GlobalData* data) => throw new NotImplementedException();
    public static byte* pyb_set_repl_info(GlobalData* data, byte* o_value) => throw new NotImplementedException();
    public static void readline_init0(GlobalData* data) => throw new NotImplementedException();
    public static int readline_process_char(GlobalData* data, int c) => throw new NotImplementedException();
    public static void readline_push_history(GlobalData* data, byte* line) => throw new NotImplementedException();
    public static void readline_note_newline(GlobalData* data, byte* prompt) => throw new NotImplementedException();
    public static void readline_init(GlobalData* data, vstr_t* line, byte* prompt) => throw new NotImplementedException();
    public static int readline(GlobalData* data, vstr_t* line, byte* prompt) => throw new NotImplementedException();
}
