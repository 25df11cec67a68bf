namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    const byte RE_CHAR = 1, RE_ANY = 2, RE_CLASS = 3, RE_NCLASS = 4, RE_NAMED = 5, RE_BOL = 6, RE_EOL = 7, RE_MATCH = 8, RE_JMP = 9, RE_SPLIT = 10, RE_RSPLIT = 11, RE_SAVE = 12;
    public static int re1_5_sizecode(GlobalData* data, byte* re)
    {
        ByteProg prog;
        return re_compile(null, re, &prog);
    }
    public static int re1_5_compilecode(GlobalData* data, ByteProg* prog, byte* re) => (prog->bytelen = re_compile(&prog->insts, re, prog)) < 0 ? 1 : 0;
    static int re_compile(byte* code, byte* re, ByteProg* prog)
    {
        prog->len = prog->sub = 0;
        var pc = re_alt(code, &re, re_op(code, 0, RE_SAVE, 0, prog), prog);
        return pc < 0 || *re != 0 ? -1 : re_op(code, re_op(code, pc, RE_SAVE, 1, prog), RE_MATCH, -1, prog);
    }
    static int re_op(byte* code, int pc, byte op, int arg, ByteProg* prog)
    {
        prog->len++;
        if (code != null) (code[pc], code[pc + 1]) = (op, arg < 0 ? code[pc + 1] : (byte)arg);
        return pc + (arg < 0 ? 1 : 2);
    }
    static void re_jump(byte* code, int at, byte op, int target)
    {
        if (code != null) (code[at], *(short*)(code + at + 1)) = (op, (short)(target - at - 3));
    }
    static int re_insert(byte* code, int at, int pc, ByteProg* prog)
    {
        prog->len++;
        if (code != null) System.Buffer.MemoryCopy(code + at, code + at + 3, pc - at, pc - at);
        return pc + 3;
    }
    static int re_alt(byte* code, byte** re, int pc, ByteProg* prog)
    {
        var start = pc;
        for (pc = re_seq(code, re, pc, prog); pc >= 0 && **re == '|'; prog->len++)
        {
            (*re)++;
            var jump = re_insert(code, start, pc, prog);
            re_jump(code, start, RE_SPLIT, jump + 3);
            pc = re_seq(code, re, jump + 3, prog);
            re_jump(code, jump, RE_JMP, pc);
        }
        return pc;
    }
    static int re_seq(byte* code, byte** re, int pc, ByteProg* prog)
    {
        while (pc >= 0 && **re != 0 && **re != '|' && **re != ')')
        {
            int atom = pc, c = *(*re)++, group = 0;
            if (c == '(')
            {
                if ((*re)[0] == '?' && (*re)[1] == ':') *re += 2;
                else pc = re_op(code, pc, RE_SAVE, 2 * (group = ++prog->sub), prog);
                if ((pc = re_alt(code, re, pc, prog)) < 0 || *(*re)++ != ')') return -1;
                if (group > 0) pc = re_op(code, pc, RE_SAVE, 2 * group + 1, prog);
            }
            else if (c == '[') pc = re_class(code, re, pc, prog);
            else if (c == '\\' && **re != 0 && e.strchr(cstr("dDwWsS"u8), **re) != null) pc = re_op(code, pc, RE_NAMED, *(*re)++, prog);
            else if (c == '*' || c == '+' || c == '?') return -1;
            else pc = c == '.' ? re_op(code, pc, RE_ANY, -1, prog) : c == '^' ? re_op(code, pc, RE_BOL, -1, prog)
                : c == '$' ? re_op(code, pc, RE_EOL, -1, prog) : re_op(code, pc, RE_CHAR, c == '\\' ? re_escape(*(*re)++) : c, prog);
            var q = **re;
            if (pc < 0 || (q != '*' && q != '+' && q != '?')) continue;
            var lazy = *++(*re) == '?';
            if (lazy) (*re)++;
            if (q == '+') re_jump(code, pc, lazy ? RE_SPLIT : RE_RSPLIT, atom);
            else
            {
                pc = re_insert(code, atom, pc, prog);
                if (q == '*') re_jump(code, pc, RE_JMP, atom);
                re_jump(code, atom, lazy ? RE_RSPLIT : RE_SPLIT, pc + (q == '*' ? 3 : 0));
            }
            if (q != '?') (pc, prog->len) = (pc + 3, prog->len + 1);
        }
        return pc;
    }
    static byte re_escape(byte c) => c == 'n' ? (byte)'\n' : c == 't' ? (byte)'\t' : c == 'r' ? (byte)'\r' : c;
    static int re_class(byte* code, byte** re, int pc, ByteProg* prog)
    {
        int start = pc, pairs = 0;
        var negated = **re == '^';
        if (negated) (*re)++;
        for (pc += 2; pairs == 0 || **re != ']'; pairs++, pc += 2)
        {
            byte low = *(*re)++, high = 0;
            var named = low == '\\' ? **re == 'd' ? "09"u8 : **re == 'w' ? "09AZ__az"u8 : **re == 's' ? "\t\r  "u8 : default : default;
            if (low == 0) return -1;
            if (named.Length > 0)
            {
                (*re)++;
                if (code != null) named.CopyTo(new System.Span<byte>(code + pc, named.Length));
                (pc, pairs) = (pc + named.Length - 2, pairs + named.Length / 2 - 1);
                continue;
            }
            if (low == '\\') low = re_escape(*(*re)++);
            high = (*re)[0] == '-' && (*re)[1] != ']' && (*re)[1] != 0 ? (*re += 2)[-1] : low;
            if (code != null) (code[pc], code[pc + 1]) = (low, high);
        }
        (*re)++;
        if (code != null) (code[start], code[start + 1]) = (negated ? RE_NCLASS : RE_CLASS, (byte)pairs);
        prog->len++;
        return pc;
    }
    static int re_size(byte* pc) => *pc == RE_CLASS || *pc == RE_NCLASS ? 2 + 2 * pc[1] : *pc >= RE_JMP && *pc <= RE_RSPLIT ? 3 : *pc == RE_CHAR || *pc == RE_NAMED || *pc == RE_SAVE ? 2 : 1;
    public static void re1_5_dumpcode(GlobalData* data, ByteProg* prog)
    {
        var print = mp_plat_print(data);
        for (var pc = &prog->insts; pc < &prog->insts + prog->bytelen; pc += re_size(pc))
        {
            mp_printf(data, print, cstr("%d: %d"u8), (int)(pc - &prog->insts), (int)*pc);
            for (var i = 1; i < re_size(pc); i++) mp_printf(data, print, cstr(" %d"u8), (int)pc[i]);
            mp_print_str(data, print, cstr("\n"u8));
        }
        mp_printf(data, print, cstr("Bytes: %d, insts: %d\n"u8), prog->bytelen, prog->len);
    }
    public static int re1_5_recursiveloopprog(GlobalData* data, ByteProg* prog, Subject* input, byte** subp, int nsubp, int is_anchored)
    {
        for (var sp = input->begin; sp <= input->end; sp++)
        {
            for (var i = 0; i < nsubp; i++) subp[i] = null;
            if (re_run(data, &prog->insts, sp, input, subp, nsubp) || is_anchored != 0) return subp[0] != null ? 1 : 0;
        }
        return 0;
    }
    static bool re_run(GlobalData* data, byte* pc, byte* sp, Subject* input, byte** subp, int nsubp)
    {
        while (true)
        {
            var op = *pc;
            if (op <= RE_NAMED && (sp >= input->end || (op == RE_CHAR && *sp != pc[1]) || (op == RE_ANY && *sp == '\n')
                || (op >= RE_CLASS && op <= RE_NCLASS && _re1_5_classmatch(data, pc, sp) == 0) || (op == RE_NAMED && _re1_5_namedclassmatch(data, pc, sp) == 0)))
                return false;
            if ((op == RE_BOL && sp != input->begin) || (op == RE_EOL && sp != input->end)) return false;
            if (op == RE_MATCH) return true;
            var target = pc + 3 + *(short*)(pc + 1);
            if (op == RE_SPLIT || op == RE_RSPLIT)
            {
                if (re_run(data, op == RE_SPLIT ? pc + 3 : target, sp, input, subp, nsubp)) return true;
                pc = op == RE_SPLIT ? target : pc + 3;
                continue;
            }
            if (op == RE_SAVE && pc[1] < nsubp)
            {
                var old = subp[pc[1]];
                subp[pc[1]] = sp;
                if (re_run(data, pc + 2, sp, input, subp, nsubp)) return true;
                subp[pc[1]] = old;
                return false;
            }
            sp += op <= RE_NAMED ? 1 : 0;
            pc = op == RE_JMP ? target : pc + re_size(pc);
        }
    }
    public static int _re1_5_classmatch(GlobalData* data, byte* pc, byte* sp)
    {
        var found = false;
        for (var i = 0; i < pc[1]; i++) found |= *sp >= pc[2 + 2 * i] && *sp <= pc[3 + 2 * i];
        return found != (*pc == RE_NCLASS) ? 1 : 0;
    }
    public static int _re1_5_namedclassmatch(GlobalData* data, byte* pc, byte* sp)
    {
        int c = *sp, l = pc[1] | 32;
        bool digit = c >= '0' && c <= '9', found = l == 'd' ? digit : l == 'w' ? digit || c == '_' || ((c | 32) >= 'a' && (c | 32) <= 'z') : c == ' ' || (c >= '\t' && c <= '\r');
        return found != (pc[1] < 'a') ? 1 : 0;
    }
    static byte* re_compile_fun(GlobalData* data, long n_args, byte** args)
    {
        var re = mp_obj_str_get_str(data, args[0]);
        var size = re1_5_sizecode(data, re);
        if (size < 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "error in regex"u8));
        var o = (mp_obj_re_t*)m_malloc(data, sizeof(mp_obj_re_t) + size, 0);
        o->type = &data->modre.re_type;
        re1_5_compilecode(data, &o->re, re);
        return (byte*)o;
    }
    static byte* re_exec(GlobalData* data, byte* pattern, byte* text, int anchored)
    {
        var self = (mp_obj_re_t*)(mp_obj_is_type(pattern, &data->modre.re_type) ? pattern : re_compile_fun(data, 1, &pattern));
        long len, n = 2 * (self->re.sub + 1);
        Subject subject;
        subject.end = (subject.begin = mp_obj_str_get_data(data, text, &len)) + len;
        var m = (mp_obj_match_t*)m_malloc(data, sizeof(mp_obj_match_t) + 8 * n, 0);
        m->type = &data->modre.match_type; m->str = text; m->num_matches = n / 2;
        return re1_5_recursiveloopprog(data, &self->re, &subject, &m->caps, (int)n, anchored) == 0 ? mp_const_none(data) : (byte*)m;
    }
    static byte* re_match(GlobalData* data, byte* pattern, byte* text) => re_exec(data, pattern, text, 1);
    static byte* re_search(GlobalData* data, byte* pattern, byte* text) => re_exec(data, pattern, text, 0);
    static byte* match_group(GlobalData* data, long n_args, byte** args)
    {
        var self = (mp_obj_match_t*)args[0];
        var i = n_args > 1 ? mp_obj_get_int(data, args[1]) : 0;
        if (i < 0 || i >= self->num_matches) mp_raise_IndexError(data, MP_ERROR_TEXT(data, "no such group"u8));
        var span = &self->caps + 2 * i;
        return span[0] == null ? mp_const_none(data) : mp_obj_new_str_of_type(data, mp_obj_get_type(data, self->str), span[0], span[1] - span[0]);
    }
    static void init_re(GlobalData* data)
    {
        var re = &data->modre;
        init_module(data, &re->mp_module_re, MP_QSTR_re, entry(MP_QSTR_compile, funv(data, &re->mod_re_compile_obj, 1, 2, &re_compile_fun)),
            entry(MP_QSTR_match, fun2(data, &re->re_match_obj, &re_match)), entry(MP_QSTR_search, fun2(data, &re->re_search_obj, &re_search)));
        mp_init_type(data, &re->re_type, MP_QSTR_re)->locals_dict = fill_table(data, &re->re_locals_dict, &re->re_locals_dict_table,
            entry(MP_QSTR_match, &re->re_match_obj), entry(MP_QSTR_search, &re->re_search_obj));
        mp_init_type(data, &re->match_type, MP_QSTR_match)->locals_dict = fill_table(data, &re->match_locals_dict, &re->match_locals_dict_table,
            entry(MP_QSTR_group, funv(data, &re->match_group_obj, 1, 2, &match_group)));
    }
}
