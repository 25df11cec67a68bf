using System;
namespace CircuitPythonNative;
/// Ops: CHAR c, ANY, CLASS/NCLASS n lo hi.., NAMED c, BOL, EOL, MATCH, JMP/SPLIT (next first)/RSPLIT (target first) off16, SAVE n.
public static unsafe partial class Globals {
  const byte RE_CHAR = 1, RE_ANY = 2, RE_CLASS = 3, RE_NCLASS = 4, RE_NAMED = 5, RE_BOL = 6, RE_EOL = 7, RE_MATCH = 8, RE_JMP = 9, RE_SPLIT = 10, RE_RSPLIT = 11, RE_SAVE = 12;
  public static int re1_5_sizecode(GlobalData* data, byte* re) {
    ByteProg prog; var code = (byte*)m_malloc(data, 6 * e.strlen(re) + 8, 0); var n = re_compile(data, code, re, &prog); m_free(data, code); return n;
  }
  public static int re1_5_compilecode(GlobalData* data, ByteProg* prog, byte* re) => (prog->bytelen = re_compile(data, &prog->insts, re, prog)) < 0 ? 1 : 0;
  static int re_compile(GlobalData* data, byte* code, byte* re, ByteProg* prog) {
    prog->len = prog->sub = 0; var pc = re_alt(data, code, &re, re_op(data, code, 0, RE_SAVE, 0), prog);
    if (pc < 0 || *re != 0) return -1;
    pc = re_op(data, code, re_op(data, code, pc, RE_SAVE, 1), RE_MATCH, -1);
    for (var i = 0; i < pc; i += re_size(data, code + i)) prog->len++;
    return pc;
  }
  static int re_op(GlobalData* data, byte* code, int pc, byte op, int arg) { code[pc] = op; if (arg >= 0) code[pc + 1] = (byte)arg; return pc + (arg < 0 ? 1 : 2); }
  static void re_jump(GlobalData* data, byte* code, int at, byte op, int target) { code[at] = op; *(short*)(code + at + 1) = (short)(target - at - 3); }
  static int re_insert(GlobalData* data, byte* code, int at, int pc) { Buffer.MemoryCopy(code + at, code + at + 3, pc - at, pc - at); return pc + 3; }
  static int re_alt(GlobalData* data, byte* code, byte** re, int pc, ByteProg* prog) {
    var start = pc;
    for (pc = re_seq(data, code, re, pc, prog); pc >= 0 && **re == '|';) {
      (*re)++; var j = re_insert(data, code, start, pc); re_jump(data, code, start, RE_SPLIT, j + 3); re_jump(data, code, j, RE_JMP, pc = re_seq(data, code, re, j + 3, prog));
    }
    return pc;
  }
  static int re_seq(GlobalData* data, byte* code, byte** re, int pc, ByteProg* prog) {
    while (pc >= 0 && **re != 0 && **re != '|' && **re != ')') {
      int atom = pc, c = *(*re)++, g = 2 * ++prog->sub;
      if (c != '(') prog->sub--;
      else if ((pc = re_alt(data, code, re, re_op(data, code, pc, RE_SAVE, g), prog)) < 0 || *(*re)++ != ')') return -1;
      else pc = re_op(data, code, pc, RE_SAVE, g + 1);
      if (c == '[') pc = re_class(data, code, re, pc);
      else if (c == '*' || c == '+' || c == '?') return -1;
      else if (c == '.' || c == '^' || c == '$') pc = re_op(data, code, pc, c == '.' ? RE_ANY : c == '^' ? RE_BOL : RE_EOL, -1);
      else if (c != '(') pc = re_op(data, code, pc, c == '\\' && "dDwWsS"u8.IndexOf(**re) >= 0 ? RE_NAMED : RE_CHAR, c == '\\' ? *(*re)++ : c);
      var q = **re;
      if (pc < 0 || (q != '*' && q != '+' && q != '?')) continue;
      var lazy = *++(*re) == '?';
      if (lazy) (*re)++;
      if (q == '+') re_jump(data, code, pc, lazy ? RE_SPLIT : RE_RSPLIT, atom);
      else {
        pc = re_insert(data, code, atom, pc);
        if (q == '*') re_jump(data, code, pc, RE_JMP, atom);
        re_jump(data, code, atom, lazy ? RE_RSPLIT : RE_SPLIT, pc + (q == '*' ? 3 : 0));
      }
      if (q != '?') pc += 3;
    }
    return pc;
  }
  static int re_class(GlobalData* data, byte* code, byte** re, int pc) {
    int start = pc, pairs = 0; var neg = **re == '^';
    if (neg) (*re)++;
    for (pc += 2; pairs == 0 || **re != ']'; pairs++, pc += 2) {
      if ((code[pc] = *(*re)++) == 0) return -1;
      if (code[pc] == '\\') code[pc] = *(*re)++;
      code[pc + 1] = (*re)[0] == '-' && (*re)[1] != ']' && (*re)[1] != 0 ? (*re += 2)[-1] : code[pc];
    }
    (*re)++; code[start] = neg ? RE_NCLASS : RE_CLASS; code[start + 1] = (byte)pairs; return pc;
  }
  static int re_size(GlobalData* data, byte* pc) => *pc == RE_CLASS || *pc == RE_NCLASS ? 2 + 2 * pc[1] : *pc >= RE_JMP && *pc <= RE_RSPLIT ? 3 : *pc == RE_CHAR || *pc == RE_NAMED || *pc == RE_SAVE ? 2 : 1;
  public static void re1_5_dumpcode(GlobalData* data, ByteProg* prog) {
    var p = mp_plat_print(data);
    for (var pc = &prog->insts; pc < &prog->insts + prog->bytelen; pc += re_size(data, pc)) {
      mp_printf(data, p, cstr("%d:"u8), (int)(pc - &prog->insts));
      for (var i = 0; i < re_size(data, pc); i++) mp_printf(data, p, cstr(" %d"u8), (int)pc[i]);
      mp_print_str(data, p, cstr("\n"u8));
    }
    mp_printf(data, p, cstr("Bytes: %d, insts: %d\n"u8), prog->bytelen, prog->len);
  }
  public static int re1_5_recursiveloopprog(GlobalData* data, ByteProg* prog, Subject* input, byte** subp, int nsubp, int is_anchored) {
    for (var sp = input->begin; sp <= input->end; sp++) {
      for (var i = 0; i < nsubp; i++) subp[i] = null;
      if (re_run(data, &prog->insts, sp, input, subp, nsubp) || is_anchored != 0) return subp[0] != null ? 1 : 0;
    }
    return 0;
  }
  static bool re_run(GlobalData* data, byte* pc, byte* sp, Subject* input, byte** subp, int nsubp) {
    while (true) {
      var op = *pc; var target = pc + 3 + *(short*)(pc + 1);
      if ((op <= RE_NAMED && (sp >= input->end || (op == RE_CHAR && *sp != pc[1]) || (op == RE_ANY && *sp == '\n')
        || (op >= RE_CLASS && op <= RE_NCLASS && _re1_5_classmatch(data, pc, sp) == 0) || (op == RE_NAMED && _re1_5_namedclassmatch(data, pc, sp) == 0)))
        || (op == RE_BOL && sp != input->begin) || (op == RE_EOL && sp != input->end)) return false;
      if (op == RE_MATCH) return true;
      if (op == RE_SPLIT || op == RE_RSPLIT) {
        if (re_run(data, op == RE_SPLIT ? pc + 3 : target, sp, input, subp, nsubp)) return true;
        pc = op == RE_SPLIT ? target : pc + 3; continue;
      }
      if (op == RE_SAVE && pc[1] < nsubp) {
        var old = subp[pc[1]]; subp[pc[1]] = sp;
        if (re_run(data, pc + 2, sp, input, subp, nsubp)) return true;
        subp[pc[1]] = old; return false;
      }
      sp += op <= RE_NAMED ? 1 : 0; pc = op == RE_JMP ? target : pc + re_size(data, pc);
    }
  }
  public static int _re1_5_classmatch(GlobalData* data, byte* pc, byte* sp) {
    var found = false;
    for (var i = 0; i < pc[1]; i++) found |= *sp >= pc[2 + 2 * i] && *sp <= pc[3 + 2 * i];
    return found != (*pc == RE_NCLASS) ? 1 : 0;
  }
  /// d w s; upper case negates.
  public static int _re1_5_namedclassmatch(GlobalData* data, byte* pc, byte* sp) {
    int l = pc[1] | 32; return ((l == 'd' ? unichar_isdigit(data, *sp) : l == 'w' ? unichar_isident(data, *sp) : unichar_isspace(data, *sp)) != 0) != (pc[1] < 'a') ? 1 : 0;
  }
  static byte* re_compile_fun(GlobalData* data, long n_args, byte** args) {
    var re = mp_obj_str_get_str(data, args[0]); var size = re1_5_sizecode(data, re);
    if (size < 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "error in regex"u8));
    var o = (mp_obj_re_t*)m_malloc(data, sizeof(mp_obj_re_t) + size, 0); o->type = &data->modre.re_type; re1_5_compilecode(data, &o->re, re); return (byte*)o;
  }
  static byte* re_exec(GlobalData* data, byte* pattern, byte* text, int anchored) {
    var self = (mp_obj_re_t*)(mp_obj_is_type(pattern, &data->modre.re_type) ? pattern : re_compile_fun(data, 1, &pattern)); long len, n = 2 * (self->re.sub + 1);
    Subject s; s.end = (s.begin = mp_obj_str_get_data(data, text, &len)) + len; var m = (mp_obj_match_t*)m_malloc(data, sizeof(mp_obj_match_t) + 8 * n, 0);
    m->type = &data->modre.match_type; m->str = text; m->num_matches = n / 2;
    return re1_5_recursiveloopprog(data, &self->re, &s, &m->caps, (int)n, anchored) == 0 ? mp_const_none(data) : (byte*)m;
  }
  static byte* re_match(GlobalData* data, byte* pattern, byte* text) => re_exec(data, pattern, text, 1);
  static byte* re_search(GlobalData* data, byte* pattern, byte* text) => re_exec(data, pattern, text, 0);
  static byte* match_group(GlobalData* data, long n_args, byte** args) {
    var self = (mp_obj_match_t*)args[0]; var i = n_args > 1 ? mp_obj_get_int(data, args[1]) : 0;
    if (i < 0 || i >= self->num_matches) mp_raise_IndexError(data, MP_ERROR_TEXT(data, "no such group"u8));
    var span = &self->caps + 2 * i; return span[0] == null ? mp_const_none(data) : mp_obj_new_str_of_type(data, mp_obj_get_type(data, self->str), span[0], span[1] - span[0]);
  }
  static void init_re(GlobalData* data) {
    var re = &data->modre;
    init_module(data, &re->mp_module_re, MP_QSTR_re, funv(data, MP_QSTR_compile, &re->mod_re_compile_obj, 1, 2, &re_compile_fun),
      fun2(data, MP_QSTR_match, &re->re_match_obj, &re_match), fun2(data, MP_QSTR_search, &re->re_search_obj, &re_search));
    mp_init_type(data, &re->re_type, MP_QSTR_re)->locals_dict = fill_table(data, &re->re_locals_dict, &re->re_locals_dict_table, entry(MP_QSTR_match, &re->re_match_obj), entry(MP_QSTR_search, &re->re_search_obj));
    mp_init_type(data, &re->match_type, MP_QSTR_match)->locals_dict = fill_table(data, &re->match_locals_dict, &re->match_locals_dict_table, funv(data, MP_QSTR_group, &re->match_group_obj, 1, 2, &match_group));
  }
}
