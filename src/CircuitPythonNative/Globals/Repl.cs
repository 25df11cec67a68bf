using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public const int CHAR_CTRL_A = 1, CHAR_CTRL_B = 2, CHAR_CTRL_C = 3, CHAR_CTRL_D = 4;
    public static byte mp_repl_continue_with_input(GlobalData* data, byte* input)
    {
        long depth = 0, len = e.strlen(input), first = len, last = 0;
        for (long i = 0; i < len; i++)
        {
            var c = input[i];
            depth += c == '(' || c == '[' || c == '{' ? 1 : c == ')' || c == ']' || c == '}' ? -1 : 0;
            if (c == '\n') (first, last) = (Math.Min(first, i), i + 1);
        }
        var head = new ReadOnlySpan<byte>(input, (int)first).TrimEnd(" \t"u8);
        var block = head.EndsWith(":"u8) && (last == 0 || !new ReadOnlySpan<byte>(input + last, (int)(len - last)).Trim(" \t"u8).IsEmpty);
        return (byte)(len > 0 && (depth > 0 || input[len - 1] == '\\' || block) ? 1 : 0);
    }
    public static long mp_repl_autocomplete(GlobalData* data, byte* str, long len, mp_print_t* print, byte** compl_str)
    {
        var start = str + len;
        while (start > str && (start[-1] == '.' || start[-1] == '_' || char.IsAsciiLetterOrDigit((char)start[-1]))) start--;
        *compl_str = cstr("    "u8);
        if (start == str + len) return start == str ? 4 : 0;
        var main = &main_globals(data)->map;
        mp_map_t* map = main, builtins = &mp_obj_module_get_globals(data, mp_module_get(data, MP_QSTR_builtins))->map;
        for (byte* dot; (dot = e.memchr(start, (byte*)(nint)'.', str + len - start)) != null; start = dot + 1, builtins = null)
        {
            var key = MP_OBJ_NEW_QSTR(qstr_from_strn(data, start, dot - start));
            var element = mp_map_lookup(data, map, key, MP_MAP_LOOKUP);
            if (element == null && map == main) element = mp_map_lookup(data, builtins, key, MP_MAP_LOOKUP);
            if (element == null) return 0;
            var type = mp_obj_get_type(data, element->value);
            var dict = type == &data->objmodule.mp_type_module ? mp_obj_module_get_globals(data, element->value)
                : (type == &data->objtype.mp_type_type ? (_mp_obj_type_t*)element->value : type)->locals_dict;
            if (dict == null) return 0;
            map = &dict->map;
        }
        var prefix = str + len - start;
        byte* match;
        long match_len, count = autocomplete_scan(data, map, builtins, start, prefix, null, &match, &match_len);
        if (count == 0) return 0;
        *compl_str = match + prefix;
        if (count == 1 || match_len > prefix) return match_len - prefix;
        autocomplete_scan(data, map, builtins, start, prefix, print, &match, &match_len);
        mp_print_str(data, print, cstr("\n"u8));
        return -1;
    }
    static long autocomplete_scan(GlobalData* data, mp_map_t* map, mp_map_t* builtins, byte* start, long prefix, mp_print_t* print, byte** match, long* match_len)
    {
        long count = 0;
        *match = null;
        for (var m = map; m != null; m = m == map ? builtins : null)
            for (long i = 0, n = 0; i < m->alloc; i++)
            {
                var key = m->table[i].key;
                var name = mp_obj_is_qstr(key) ? qstr_data(data, MP_OBJ_QSTR_VALUE(key), &n) : null;
                if (name == null || n < prefix || e.memcmp(name, start, prefix) != 0) continue;
                if (count++ == 0) { *match = name; *match_len = n; }
                for (var k = prefix; k < *match_len; k++) if (k >= n || name[k] != (*match)[k]) *match_len = k;
                if (print != null) mp_printf(data, print, cstr("\n%s"u8), (IntPtr)name);
            }
        return count;
    }
    public static void readline_init0(GlobalData* data) => new Span<long>(data->mp_state_ctx.readline_hist, 8).Clear();
    public static void readline_init(GlobalData* data, vstr_t* line, byte* prompt)
    {
        data->mp_state_ctx.readline_line = line; data->mp_state_ctx.readline_escape = 0; data->mp_state_ctx.readline_hist_cur = -1;
        readline_note_newline(data, prompt);
        mp_hal_stdout_tx_str(data, prompt);
    }
    public static void readline_note_newline(GlobalData* data, byte* prompt)
    {
        var s = &data->mp_state_ctx;
        s->readline_prompt = prompt; s->readline_orig_len = s->readline_line->len; s->readline_cursor = s->readline_line->len;
    }
    public static int readline_process_char(GlobalData* data, int c)
    {
        var s = &data->mp_state_ctx;
        var line = s->readline_line;
        long orig = s->readline_orig_len, cursor = s->readline_cursor;
        if (s->readline_escape != 0)
        {
            s->readline_escape = s->readline_escape == 1 && c == '[' ? 2 : 0;
            var next = s->readline_hist_cur + (c == 'A' ? 1 : -1);
            if (s->readline_escape != 0 || c < 'A' || c > 'D') return -1;
            if (c <= 'B' && next >= -1 && next < 8 && (next < 0 || s->readline_hist[next] != 0))
            {
                (line->len, s->readline_hist_cur) = (orig, next);
                if (next >= 0) vstr_add_str(data, line, (byte*)s->readline_hist[next]);
                s->readline_cursor = line->len;
            }
            else if (c > 'B') s->readline_cursor = Math.Clamp(cursor + (c == 'C' ? 1 : -1), orig, line->len);
        }
        else if (c == '\r' || c == '\n')
        {
            mp_hal_stdout_tx_str(data, cstr("\r\n"u8));
            return 0;
        }
        else if (c == CHAR_CTRL_B || c == CHAR_CTRL_C || c == CHAR_CTRL_D || (c == CHAR_CTRL_A && line->len == orig)) return c;
        else if (c == 27) s->readline_escape = 1;
        else if ((c == 8 || c == 127) && cursor > orig)
        {
            vstr_cut_out_bytes(data, line, cursor - 1, 1);
            s->readline_cursor--;
        }
        else if (c == 9)
        {
            byte* completion;
            var n = mp_repl_autocomplete(data, line->buf + orig, cursor - orig, mp_plat_print(data), &completion);
            for (long i = 0; i < n; i++) vstr_ins_byte(data, line, s->readline_cursor++, completion[i]);
        }
        else if (c >= 32 && c != 127)
        {
            vstr_ins_byte(data, line, s->readline_cursor++, (byte)c);
            if (cursor == line->len - 1)
            {
                mp_hal_stdout_tx_strn(data, line->buf + cursor, 1);
                return -1;
            }
        }
        else return -1;
        if (s->readline_escape == 0)
        {
            mp_printf(data, mp_plat_print(data), cstr("\r%s"u8), (IntPtr)s->readline_prompt);
            mp_hal_stdout_tx_strn(data, line->buf + orig, line->len - orig);
            mp_printf(data, mp_plat_print(data), cstr("\x1b[K\r\x1b[%dC"u8), e.strlen(s->readline_prompt) + s->readline_cursor - orig);
        }
        return -1;
    }
    public static void readline_push_history(GlobalData* data, byte* line)
    {
        var hist = data->mp_state_ctx.readline_hist;
        var len = e.strlen(line) + 1;
        if (len == 1 || (hist[0] != 0 && e.strcmp((byte*)hist[0], line) == 0)) return;
        new Span<long>(hist, 7).CopyTo(new Span<long>(hist + 1, 7));
        Buffer.MemoryCopy(line, (byte*)(hist[0] = (long)m_malloc(data, len, 0)), len, len);
    }
    public static int readline(GlobalData* data, vstr_t* line, byte* prompt)
    {
        readline_init(data, line, prompt);
        int ret;
        while ((ret = readline_process_char(data, mp_hal_stdin_rx_chr(data))) < 0) { }
        return ret;
    }
    public static byte* pyb_set_repl_info(GlobalData* data, byte* o_value)
    {
        data->mp_state_ctx.repl_display_debugging_info = mp_obj_get_int(data, o_value);
        return mp_const_none(data);
    }
    static void repl_banner(GlobalData* data) => mp_hal_stdout_tx_str(data, cstr("Python-language interpreter 3.4.0 on .NET; Ctrl-D exits, Ctrl-A: raw prompt\r\n"u8));
    static int repl_exec(GlobalData* data, vstr_t* line, int kind, int input_kind)
    {
        var started = Environment.TickCount64;
        byte* value;
        pyexec_result_t result;
        var ret = exec_source(data, vstr_null_terminated_str(data, line), kind, input_kind, &result, &value);
        if (data->mp_state_ctx.repl_display_debugging_info != 0) mp_printf(data, mp_plat_print(data), cstr("took %d ms\n"u8), Environment.TickCount64 - started);
        return ret & PYEXEC_FORCED_EXIT;
    }
    public static int pyexec_raw_repl(GlobalData* data)
    {
        vstr_t line;
        vstr_init(data, &line, 32);
        mp_hal_stdout_tx_str(data, cstr("raw REPL; CTRL-B to exit\r\n"u8));
        while (true)
        {
            mp_hal_stdout_tx_str(data, cstr(">"u8));
            for (int c; (c = mp_hal_stdin_rx_chr(data)) != CHAR_CTRL_D;)
            {
                if (c == CHAR_CTRL_B) return serial_newline(data, 0);
                if (c == CHAR_CTRL_C) line.len = 0;
                else if (c != CHAR_CTRL_A) vstr_add_byte(data, &line, (byte)c);
            }
            if (line.len == 0) return serial_newline(data, PYEXEC_FORCED_EXIT);
            mp_hal_stdout_tx_str(data, cstr("OK"u8));
            if (repl_exec(data, &line, EXEC_FROM_STR | EXEC_RAW_FRAMING, MP_PARSE_FILE_INPUT) != 0) return PYEXEC_FORCED_EXIT;
            line.len = 0;
        }
    }
    static int serial_newline(GlobalData* data, int ret)
    {
        mp_hal_stdout_tx_str(data, cstr("\r\n"u8));
        return ret;
    }
    public static int pyexec_friendly_repl(GlobalData* data)
    {
        vstr_t line;
        vstr_init(data, &line, 32);
        repl_banner(data);
        while (true)
        {
            line.len = 0;
            var ret = readline(data, &line, cstr(">>> "u8));
            if (ret == CHAR_CTRL_A && pyexec_raw_repl(data) != 0) return PYEXEC_FORCED_EXIT;
            if (ret == CHAR_CTRL_D && line.len == 0) return serial_newline(data, PYEXEC_FORCED_EXIT);
            if (ret == CHAR_CTRL_A || ret == CHAR_CTRL_B) repl_banner(data);
            if (ret == CHAR_CTRL_A || ret == CHAR_CTRL_B || line.len == 0) continue;
            readline_push_history(data, vstr_null_terminated_str(data, &line));
            while (ret == 0 && mp_repl_continue_with_input(data, vstr_null_terminated_str(data, &line)) != 0)
            {
                vstr_add_byte(data, &line, (byte)'\n');
                ret = readline(data, &line, cstr("... "u8));
            }
            if (ret != 0) serial_newline(data, 0);
            if (ret != CHAR_CTRL_C && repl_exec(data, &line, EXEC_FROM_STR, MP_PARSE_SINGLE_INPUT) != 0) return PYEXEC_FORCED_EXIT;
        }
    }
    public static int main(GlobalData* data, int argc, byte** argv)
    {
        var heap = &data->main.heap;
        data->main.stack_top = (byte*)&heap;
        gc_init(data, heap, heap + 4194304);
        mp_init(data);
        stack_init(data);
        var s = &data->mp_state_ctx;
        mp_obj_list_init(data, &s->mp_sys_path_obj, 0);
        mp_obj_list_init(data, &s->mp_sys_argv_obj, 0);
        for (var i = 1; i < argc; i++) mp_obj_list_append(data, (byte*)&s->mp_sys_argv_obj, mp_obj_new_str(data, argv[i], e.strlen(argv[i])));
        readline_init0(data);
        print_safe_mode_message(data, wait_for_safe_mode_reset(data));
        pyexec_result_t result = default;
        if (argc > 1) pyexec_file(data, argv[1], &result);
        else
        {
            serial_init(data);
            pyexec_friendly_repl(data);
        }
        mp_deinit(data);
        return result.return_code;
    }
}
