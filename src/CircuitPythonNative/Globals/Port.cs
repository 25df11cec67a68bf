using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public const int PYEXEC_FORCED_EXIT = 0x100, MP_FROZEN_NONE = 0, MP_FROZEN_STR = 1, MP_FROZEN_MPY = 2;
    const int EXEC_FROM_STR = 0, EXEC_FROM_FILE = 1, EXEC_FROM_RAW_CODE = 2, EXEC_RAW_FRAMING = 4;
    static mp_obj_dict_t* main_globals(GlobalData* data) => mp_obj_module_get_globals(data, mp_module_get(data, MP_QSTR___main__));
    static int exec_source(GlobalData* data, byte* source, int kind, int input_kind, pyexec_result_t* result, byte** value)
    {
        nlr_buf_t nlr = default;
        *result = default;
        var framing = (kind & EXEC_RAW_FRAMING) != 0 ? cstr("\u0004"u8) : cstr(""u8);
        try
        {
            nlr_push_tail(data, &nlr);
            var globals = main_globals(data);
            kind &= 3;
            *value = kind == EXEC_FROM_RAW_CODE ? mp_call_function_0(data, mp_make_function_from_raw_code(data, (mp_raw_code_t*)source, null, null))
                : mp_parse_compile_execute(data, kind == EXEC_FROM_FILE ? mp_lexer_new_from_file(data, source)
                    : mp_lexer_new_from_str_len(data, MP_QSTR__lt_stdin_gt_, source, e.strlen(source), 0), input_kind, globals, globals);
            nlr_pop(data);
            serial_write(data, framing);
            serial_write(data, framing);
            return 1;
        }
        catch (LongjmpException)
        {
            var x = *value = nlr.ret_val;
            serial_write(data, framing);
            result->exception_type = (long)mp_obj_get_type(data, x);
            if (mp_obj_exception_match(data, x, (byte*)&data->objexcept.mp_type_SystemExit) != 0)
            {
                var code = mp_obj_exception_get_value(data, x);
                result->return_code = mp_obj_is_small_int(code) ? (int)MP_OBJ_SMALL_INT_VALUE(code) : code == mp_const_none(data) ? 0 : 1;
                return PYEXEC_FORCED_EXIT;
            }
            long n;
            long* values;
            mp_obj_exception_get_traceback(data, x, &n, &values);
            (result->return_code, result->exception_line) = (1, n >= 3 ? values[1] : 0);
            mp_obj_print_exception(data, mp_plat_print(data), x);
            serial_write(data, framing);
            return 0;
        }
    }
    public static byte* do_str(GlobalData* data, byte* src, int input_kind)
    {
        byte* value;
        pyexec_result_t result;
        data->main.stack_top = (byte*)&value;
        return exec_source(data, src, EXEC_FROM_STR, input_kind, &result, &value) != 1 || input_kind == MP_PARSE_EVAL_INPUT ? value : mp_const_none(data);
    }
    public static int pyexec_file(GlobalData* data, byte* filename, pyexec_result_t* result)
    {
        byte* value;
        data->main.stack_top = (byte*)&value;
        return exec_source(data, filename, EXEC_FROM_FILE, MP_PARSE_FILE_INPUT, result, &value);
    }
    public static int pyexec_frozen_module(GlobalData* data, byte* name)
    {
        byte* value;
        pyexec_result_t result;
        data->main.stack_top = (byte*)&value;
        return mp_find_frozen_module(data, name, e.strlen(name), &value) == MP_FROZEN_MPY ? exec_source(data, value, EXEC_FROM_RAW_CODE, 0, &result, &value) : 0;
    }
    public static int mp_find_frozen_module(GlobalData* data, byte* str, long len, byte** data_in)
    {
        var dir = &data->frozenmod._str;
        if (len > 8 && e.memcmp(str, dir, 8) == 0) { str += 8; len -= 8; }
        var i = 0;
        for (var name = &data->_frozen_mpy.mp_frozen_mpy_names; *name != 0; name += e.strlen(name) + 1, i++)
        {
            var n = e.strlen(name);
            if ((n == len || (n == len + 3 && name[len] == '.')) && e.memcmp(name, str, len) == 0)
            {
                *data_in = (byte*)(&data->_frozen_mpy.mp_frozen_mpy_content)[i];
                return MP_FROZEN_MPY;
            }
        }
        return MP_FROZEN_NONE;
    }
    public static int mp_frozen_stat(GlobalData* data, byte* str) => mp_find_frozen_module(data, str, e.strlen(str), &str) == MP_FROZEN_NONE ? 0 : 2;
    /// The frozen test module, compiled once by this project's compiler from a source of two assignments of bytes and two prints
    /// (qstrs 304-306 are its file name, msg and text; they are also the last extra names, so their ids are fixed).
    static void init_frozen(GlobalData* data)
    {
        var f = &data->_frozen_mpy;
        ".frozen/"u8.CopyTo(new Span<byte>(&data->frozenmod._str, 9));
        "abort() called"u8.CopyTo(new Span<byte>(&data->abort_._str, 15));
        "frozentest.py"u8.CopyTo(new Span<byte>(&f->mp_frozen_mpy_names, 48));
        var pool = &f->mp_qstr_frozen_const_pool;
        pool->StructPointer0 = (qstr_pool_t*)&data->qstr.mp_qstr_const_pool;
        pool->Integer1 = MP_QSTR_ports_slash_dotnet_slash_frozen_slash_module_slash_frozentest_dot_py;
        pool->Integer2 = pool->Integer3 = 3;
        for (var i = 0; i < 3; i++)
        {
            var q = (&pool->BytePointerArray4)[i] = i == 0 ? &f->_str : i == 1 ? &f->_str_1 : &f->_str_2;
            q[1] = (byte)System.Text.Encoding.UTF8.GetBytes(qstr_extra_names[pool->Integer1 - qstr_static_names.Length + i], new Span<byte>(q + 2, 41));
            q[0] = (byte)qstr_compute_hash(data, q + 2, q[1]);
        }
        ReadOnlySpan<byte> code = [4, 0, 0, 0, 0, 0, 11, 81, 130, 48, 0, 1, 5, 2, 5, 3, 15, 4, 0, 6, 0, 16, 130, 49, 6, 1, 16, 130, 50, 14, 56, 14, 130, 49,
            26, 129, 46, 66, 0, 0, 64, 1, 0, 31, 14, 56, 14, 130, 50, 26, 129, 46, 66, 0, 0, 6, 2, 26, 129, 46, 66, 0, 0, 64, 2, 0, 31, 1, 68];
        code.CopyTo(new Span<byte>(&f->bytecode_data_circuitpython_ports_dotnet_frozentest__lt_module_gt_, 96));
        var table = (byte**)&f->const_table_data_circuitpython_ports_dotnet_frozentest__lt_module_gt_;
        var strings = &f->const_obj_circuitpython_ports_dotnet_frozentest__lt_module_gt__0;
        for (var i = 0; i < 3; i++)
        {
            var text = i == 0 ? "frozentest: compiled once, frozen"u8 : i == 1 ? "it runs from the frozen bytecode"u8 : "end"u8;
            var at = i == 0 ? &f->_str_3 : i == 1 ? &f->_str_4 : &f->_str_5;
            text.CopyTo(new Span<byte>(at, text.Length));
            strings[i] = new mp_obj_str_t { type = &data->objstr.mp_type_bytes, hash = qstr_compute_hash(data, at, text.Length), len = text.Length, data = at };
            table[i] = (byte*)&strings[i];
        }
        var rc = (mp_raw_code_t*)&f->raw_code_circuitpython_ports_dotnet_frozentest__lt_module_gt_;
        *rc = new mp_raw_code_t { kind = MP_CODE_BYTECODE, fun_data = &f->bytecode_data_circuitpython_ports_dotnet_frozentest__lt_module_gt_, const_table = (long*)table, fun_data_len = code.Length };
        f->mp_frozen_mpy_content = rc;
        init_virtual_pin(data);
    }
}
