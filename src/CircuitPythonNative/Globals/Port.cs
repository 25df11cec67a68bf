using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public const int PYEXEC_FORCED_EXIT = 0x100, MP_FROZEN_NONE = 0, MP_FROZEN_STR = 1, MP_FROZEN_MPY = 2;
  static mp_obj_dict_t* main_globals(GlobalData* data) => mp_obj_module_get_globals(data, mp_module_get(data, MP_QSTR___main__));
  /// kind: 0 source, 1 file, 2 raw code; raw: Ctrl-D after output and error.
  static int exec_source(GlobalData* data, byte* src, int kind, int input_kind, pyexec_result_t* r, byte** value, bool raw = false) {
    nlr_buf_t nlr = default; var g = main_globals(data); var end = cstr(raw ? "\u0004"u8 : ""u8); *r = default;
    try {
      nlr_push_tail(data, &nlr);
      *value = kind == 2 ? mp_call_function_0(data, mp_make_function_from_raw_code(data, (mp_raw_code_t*)src, null, null))
        : mp_parse_compile_execute(data, kind == 1 ? mp_lexer_new_from_file(data, src) : mp_lexer_new_from_str_len(data, MP_QSTR__lt_stdin_gt_, src, e.strlen(src), 0), input_kind, g, g);
      nlr_pop(data); serial_write(data, end); serial_write(data, end); return 1;
    } catch (LongjmpException) {
      var x = *value = nlr.ret_val; serial_write(data, end); r->exception_type = (long)mp_obj_get_type(data, x);
      if (mp_obj_exception_match(data, x, (byte*)&data->objexcept.mp_type_SystemExit) != 0) {
        var c = mp_obj_exception_get_value(data, x);
        r->return_code = mp_obj_is_small_int(c) ? (int)MP_OBJ_SMALL_INT_VALUE(c) : c == mp_const_none(data) ? 0 : 1; return PYEXEC_FORCED_EXIT;
      }
      long n; long* t; mp_obj_exception_get_traceback(data, x, &n, &t); r->return_code = 1; r->exception_line = n >= 3 ? t[1] : 0;
      mp_obj_print_exception(data, mp_plat_print(data), x); serial_write(data, end); return 0;
    }
  }
  public static byte* do_str(GlobalData* data, byte* src, int input_kind) {
    byte* v; pyexec_result_t r; data->main.stack_top = (byte*)&v;
    return exec_source(data, src, 0, input_kind, &r, &v) != 1 || input_kind == MP_PARSE_EVAL_INPUT ? v : mp_const_none(data);
  }
  public static int pyexec_file(GlobalData* data, byte* filename, pyexec_result_t* result) {
    byte* v; data->main.stack_top = (byte*)&v; return exec_source(data, filename, 1, MP_PARSE_FILE_INPUT, result, &v);
  }
  public static int pyexec_frozen_module(GlobalData* data, byte* name) {
    byte* v; pyexec_result_t r; data->main.stack_top = (byte*)&v;
    return mp_find_frozen_module(data, name, e.strlen(name), &v) == MP_FROZEN_MPY ? exec_source(data, v, 2, 0, &r, &v) : 0;
  }
  public static int mp_find_frozen_module(GlobalData* data, byte* str, long len, byte** data_in) {
    if (len > 8 && e.memcmp(str, &data->frozenmod._str, 8) == 0) { str += 8; len -= 8; }
    var f = &data->_frozen_mpy; var n = e.strlen(&f->mp_frozen_mpy_names);
    if ((n != len && (n != len + 3 || (&f->mp_frozen_mpy_names)[len] != '.')) || e.memcmp(&f->mp_frozen_mpy_names, str, len) != 0) return MP_FROZEN_NONE;
    *data_in = (byte*)f->mp_frozen_mpy_content; return MP_FROZEN_MPY;
  }
  public static int mp_frozen_stat(GlobalData* data, byte* str) => mp_find_frozen_module(data, str, e.strlen(str), &str) == MP_FROZEN_NONE ? 0 : 2;
  /// The frozen test module as compiled once by this compiler; its qstrs are the last extra names (fixed ids).
  static void init_frozen(GlobalData* data) {
    var f = &data->_frozen_mpy; ".frozen/"u8.CopyTo(new Span<byte>(&data->frozenmod._str, 9)); "abort() called"u8.CopyTo(new Span<byte>(&data->abort_._str, 15));
    "frozentest.py"u8.CopyTo(new Span<byte>(&f->mp_frozen_mpy_names, 48)); var pool = &f->mp_qstr_frozen_const_pool;
    pool->StructPointer0 = (qstr_pool_t*)&data->qstr.mp_qstr_const_pool;
    pool->Integer1 = MP_QSTR_ports_slash_dotnet_slash_frozen_slash_module_slash_frozentest_dot_py; pool->Integer2 = pool->Integer3 = 3;
    byte*[] at = [&f->_str, &f->_str_1, &f->_str_2, &f->_str_3, &f->_str_4, &f->_str_5];
    for (var i = 0; i < 3; i++) {
      var q = (&pool->BytePointerArray4)[i] = at[i];
      q[1] = (byte)System.Text.Encoding.UTF8.GetBytes(qstr_extra_names[pool->Integer1 - qstr_static_names.Length + i], new Span<byte>(q + 2, 41));
      q[0] = (byte)qstr_compute_hash(data, q + 2, q[1]);
    }
    ReadOnlySpan<byte> code = [4, 0, 0, 0, 0, 0, 11, 81, 130, 48, 0, 1, 5, 2, 5, 3, 15, 4, 0, 6, 0, 16, 130, 49, 6, 1, 16, 130, 50, 14, 56, 14, 130, 49,
      26, 129, 46, 66, 0, 0, 64, 1, 0, 31, 14, 56, 14, 130, 50, 26, 129, 46, 66, 0, 0, 6, 2, 26, 129, 46, 66, 0, 0, 64, 2, 0, 31, 1, 68];
    var bc = &f->bytecode_data_circuitpython_ports_dotnet_frozentest__lt_module_gt_; code.CopyTo(new Span<byte>(bc, 96));
    var table = (byte**)&f->const_table_data_circuitpython_ports_dotnet_frozentest__lt_module_gt_; var strs = &f->const_obj_circuitpython_ports_dotnet_frozentest__lt_module_gt__0;
    table[0] = init_str(data, strs, at[3], "frozentest: compiled once, frozen"u8, true);
    table[1] = init_str(data, strs + 1, at[4], "it runs from the frozen bytecode"u8, true); table[2] = init_str(data, strs + 2, at[5], "end"u8, true);
    var rc = f->mp_frozen_mpy_content = (mp_raw_code_t*)&f->raw_code_circuitpython_ports_dotnet_frozentest__lt_module_gt_;
    *rc = new mp_raw_code_t { kind = MP_CODE_BYTECODE, fun_data = bc, const_table = (long*)table, fun_data_len = code.Length }; init_virtual_pin(data);
  }
}
