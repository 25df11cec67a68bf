using System;

namespace CircuitPythonNative;

public static unsafe partial class Globals
{
    public static byte mp_repl_continue_with_input(GlobalData* data, byte* input) => throw new NotImplementedException();
    public static long mp_repl_autocomplete(GlobalData* data, byte* str, long len, mp_print_t* print, byte** compl_str) => throw new NotImplementedException();
    public static int main(GlobalData* data, int argc, byte** argv) => throw new NotImplementedException();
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
