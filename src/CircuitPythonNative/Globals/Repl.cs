using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public const int CHAR_CTRL_A = 1, CHAR_CTRL_B = 2, CHAR_CTRL_C = 3, CHAR_CTRL_D = 4;
  /// Open brackets, a trailing backslash, or a block (first line ends in ':') until a blank line.
  public static byte mp_repl_continue_with_input(GlobalData* data, byte* input) {
    long depth = 0, len = e.strlen(input), first = len, last = 0;
    for (long i = 0, quote = 0, c; i < len; i++) {
      if ((c = input[i]) == quote || (quote == 0 && (c == '\'' || c == '"'))) quote = c == quote ? 0 : c;
      else if (quote != 0) i += c == '\\' ? 1 : 0;
      else depth += "([{"u8.IndexOf((byte)c) >= 0 ? 1 : ")]}"u8.IndexOf((byte)c) >= 0 ? -1 : 0;
      if (c == '\n') { first = Math.Min(first, i); last = i + 1; }
    }
    var block = new ReadOnlySpan<byte>(input, (int)first).TrimEnd(" "u8).EndsWith(":"u8) && (last == 0 || !new ReadOnlySpan<byte>(input + last, (int)(len - last)).Trim(" "u8).IsEmpty);
    return (byte)(len > 0 && (depth > 0 || input[len - 1] == '\\' || block) ? 1 : 0);
  }
  public static long mp_repl_autocomplete(GlobalData* data, byte* str, long len, mp_print_t* print, byte** compl_str) {
    var start = str + len;
    while (start > str && unichar_isident(data, start[-1]) != 0) start--;
    *compl_str = cstr("    "u8);
    if (start == str + len) return start == str ? 4 : 0;
    long prefix = str + len - start, count = 0, n = 0, found = 0;
    for (var pass = 0; pass < 2 && count != 1; pass++)
      for (var k = 0; k < 2; k++) {
        var m = &mp_obj_module_get_globals(data, mp_module_get(data, k == 0 ? MP_QSTR___main__ : MP_QSTR_builtins))->map;
        for (long i = 0; i < m->alloc; i++) {
          var name = mp_obj_is_qstr(m->table[i].key) ? qstr_data(data, MP_OBJ_QSTR_VALUE(m->table[i].key), &n) : null;
          if (name == null || n < prefix || e.memcmp(name, start, prefix) != 0) continue;
          if (pass == 1) mp_printf(data, print, cstr("\n%s"u8), (IntPtr)name);
          else if (count++ == 0) { *compl_str = name + prefix; found = n - prefix; }
        }
      }
    if (count < 2) return found;
    mp_print_str(data, print, cstr("\n"u8)); return -1;
  }
  public static void readline_init0(GlobalData* data) => new Span<long>(data->mp_state_ctx.readline_hist, 8).Clear();
  public static void readline_init(GlobalData* data, vstr_t* line, byte* prompt) {
    var s = &data->mp_state_ctx; s->readline_line = line; s->readline_escape = 0; s->readline_hist_cur = -1;
    readline_note_newline(data, prompt); mp_hal_stdout_tx_str(data, prompt);
  }
  public static void readline_note_newline(GlobalData* data, byte* prompt) { var s = &data->mp_state_ctx; s->readline_prompt = prompt; s->readline_orig_len = s->readline_line->len; }
  /// -1: go on; 0: Enter; else the control key. ESC [ A/B walk the history.
  public static int readline_process_char(GlobalData* data, int c) {
    var s = &data->mp_state_ctx; var line = s->readline_line;
    long orig = s->readline_orig_len, len = line->len, next = s->readline_hist_cur + (c == 'A' ? 1 : -1), n = c >= 32 && c != 127 ? 1 : 0; var ch = (byte)c; var add = &ch;
    if (s->readline_escape != 0) {
      s->readline_escape = s->readline_escape == 1 && c == '[' ? 2 : 0;
      if (s->readline_escape != 0 || (c != 'A' && c != 'B') || next < -1 || next > 7 || (next >= 0 && s->readline_hist[next] == 0)) return -1;
      line->len = orig; s->readline_hist_cur = next;
      if (next >= 0) vstr_add_str(data, line, (byte*)s->readline_hist[next]);
      if (s->serial_echo != 0) mp_printf(data, mp_plat_print(data), cstr("\r%s%s\u001b[K"u8), (IntPtr)s->readline_prompt, (IntPtr)vstr_null_terminated_str(data, line) + orig);
      return -1;
    }
    if (c == '\r' || c == '\n') return serial_newline(data, 0);
    if (c == CHAR_CTRL_B || c == CHAR_CTRL_C || c == CHAR_CTRL_D || (c == CHAR_CTRL_A && len == orig)) return c;
    s->readline_escape = c == 27 ? 1 : 0;
    if ((c == 8 || c == 127) && len > orig && line->len-- > 0 && s->serial_echo != 0) mp_hal_stdout_tx_str(data, cstr("\b \b"u8));
    if (c == 9 && (n = mp_repl_autocomplete(data, line->buf + orig, len - orig, mp_plat_print(data), &add)) < 0)
      mp_printf(data, mp_plat_print(data), cstr("%s%s"u8), (IntPtr)s->readline_prompt, (IntPtr)vstr_null_terminated_str(data, line) + orig);
    vstr_add_strn(data, line, add, n = Math.Max(n, 0));
    if (s->serial_echo != 0) mp_hal_stdout_tx_strn(data, line->buf + len, n);
    return -1;
  }
  public static void readline_push_history(GlobalData* data, byte* line) {
    var h = data->mp_state_ctx.readline_hist; var len = e.strlen(line) + 1;
    if (len == 1 || (h[0] != 0 && e.strcmp((byte*)h[0], line) == 0)) return;
    new Span<long>(h, 7).CopyTo(new Span<long>(h + 1, 7)); Buffer.MemoryCopy(line, (byte*)(h[0] = (long)m_malloc(data, len, 0)), len, len);
  }
  public static int readline(GlobalData* data, vstr_t* line, byte* prompt) {
    int r;
    for (readline_init(data, line, prompt); (r = readline_process_char(data, mp_hal_stdin_rx_chr(data))) < 0;) { }
    return r;
  }
  public static byte* pyb_set_repl_info(GlobalData* data, byte* o_value) { data->mp_state_ctx.repl_display_debugging_info = mp_obj_get_int(data, o_value); return mp_const_none(data); }
  static int serial_newline(GlobalData* data, int r) { if (data->mp_state_ctx.serial_echo != 0) mp_hal_stdout_tx_str(data, cstr("\r\n"u8)); return r; }
  static int repl_exec(GlobalData* data, vstr_t* line, int input_kind, bool raw) {
    var t = Environment.TickCount64; byte* v; pyexec_result_t r; var ret = exec_source(data, vstr_null_terminated_str(data, line), 0, input_kind, &r, &v, raw);
    if (data->mp_state_ctx.repl_display_debugging_info != 0) mp_printf(data, mp_plat_print(data), cstr("took %d ms\n"u8), Environment.TickCount64 - t);
    return ret & PYEXEC_FORCED_EXIT;
  }
  /// Raw prompt: source until Ctrl-D, then OK, output, Ctrl-D, error, Ctrl-D.
  public static int pyexec_raw_repl(GlobalData* data) {
    vstr_t line; vstr_init(data, &line, 32); mp_hal_stdout_tx_str(data, cstr("raw REPL; CTRL-B to exit\r\n"u8));
    for (int c = 0; ; line.len = 0) {
      for (mp_hal_stdout_tx_str(data, cstr(">"u8)); (c = mp_hal_stdin_rx_chr(data)) != CHAR_CTRL_D && c != CHAR_CTRL_B;)
        if (c == CHAR_CTRL_C) line.len = 0;
        else if (c != CHAR_CTRL_A) vstr_add_byte(data, &line, (byte)c);
      if (c == CHAR_CTRL_B || line.len == 0) { mp_hal_stdout_tx_str(data, cstr("\r\n"u8)); return c == CHAR_CTRL_B ? 0 : PYEXEC_FORCED_EXIT; }
      mp_hal_stdout_tx_str(data, cstr("OK"u8));
      if (repl_exec(data, &line, MP_PARSE_FILE_INPUT, true) != 0) return PYEXEC_FORCED_EXIT;
    }
  }
  public static int pyexec_friendly_repl(GlobalData* data) {
    vstr_t line; vstr_init(data, &line, 32);
    for (var r = CHAR_CTRL_B; ; line.len = 0) {
      if (r == CHAR_CTRL_A && pyexec_raw_repl(data) != 0) return PYEXEC_FORCED_EXIT;
      if (r == CHAR_CTRL_A || r == CHAR_CTRL_B) mp_hal_stdout_tx_str(data, cstr("Python-language interpreter 3.4.0 on .NET; Ctrl-D exits, Ctrl-A: raw prompt\r\n"u8));
      r = readline(data, &line, cstr(">>> "u8));
      if (r == CHAR_CTRL_D && line.len == 0) return serial_newline(data, PYEXEC_FORCED_EXIT);
      if (r == CHAR_CTRL_A || r == CHAR_CTRL_B || line.len == 0) continue;
      readline_push_history(data, vstr_null_terminated_str(data, &line));
      while (r == 0 && mp_repl_continue_with_input(data, vstr_null_terminated_str(data, &line)) != 0) { vstr_add_byte(data, &line, (byte)'\n'); r = readline(data, &line, cstr("... "u8)); }
      if (r != 0) serial_newline(data, 0);
      if (r != CHAR_CTRL_C && repl_exec(data, &line, MP_PARSE_SINGLE_INPUT, false) != 0) return PYEXEC_FORCED_EXIT;
      r = 0;
    }
  }
  public static int main(GlobalData* data, int argc, byte** argv) {
    var heap = &data->main.heap; data->main.stack_top = (byte*)&heap; gc_init(data, heap, heap + 4194304); mp_init(data); stack_init(data);
    var s = &data->mp_state_ctx; mp_obj_list_init(data, &s->mp_sys_path_obj, 0); mp_obj_list_init(data, &s->mp_sys_argv_obj, 0);
    for (var i = 1; i < argc; i++) mp_obj_list_append(data, (byte*)&s->mp_sys_argv_obj, mp_obj_new_str(data, argv[i], e.strlen(argv[i])));
    readline_init0(data); serial_init(data); print_safe_mode_message(data, wait_for_safe_mode_reset(data)); pyexec_result_t r = default;
    if (argc > 1) pyexec_file(data, argv[1], &r); else pyexec_friendly_repl(data);
    mp_deinit(data); return r.return_code;
  }
}
