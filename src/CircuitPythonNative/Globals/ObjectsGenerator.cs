using System;
using CircuitPythonNative.AnonymousTypes;
namespace CircuitPythonNative;

public static unsafe partial class Globals {
    static void init_generator(GlobalData* data) {
        var g = &data->objgenerator;
        var type = mp_init_type(data, &g->mp_type_gen_wrap, MP_QSTR_function);
        type->call = &gen_wrap_call; type->print = &fun_bc_print;
        "can't send non-None value to a just-started generator"u8.CopyTo(new Span<byte>(&g->_str, 54));
        "generator ignored GeneratorExit"u8.CopyTo(new Span<byte>(&g->_str_1, 34));
        "generator already executing"u8.CopyTo(new Span<byte>(&g->_str_2, 32));
        "<generator object '%q' at %p>"u8.CopyTo(new Span<byte>(&g->_str_5, 32));
        "generator raised StopIteration"u8.CopyTo(new Span<byte>(&g->_str_9, 43));
        type = mp_init_type(data, &g->mp_type_gen_instance, MP_QSTR_generator);
        type->print = &gen_instance_print; type->getiter = &mp_identity_getiter; type->iternext = &gen_instance_iternext;
        type->locals_dict = mp_init_fixed_dict(data, &g->gen_instance_locals_dict, &g->gen_instance_locals_dict_table, 4);
        g->gen_instance_close_obj.Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_1;
        g->gen_instance_close_obj.Struct1.FunctionPointer0 = &gen_instance_close;
        g->gen_instance_send_obj.Struct0.StructPointer0 = g->gen_instance_pend_throw_obj.Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_2;
        g->gen_instance_send_obj.Struct1.FunctionPointer0 = &gen_instance_send;
        g->gen_instance_pend_throw_obj.Struct1.FunctionPointer0 = &gen_instance_pend_throw;
        g->gen_instance_throw_obj = new Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp { Byte2 = 2, Byte3 = 4 };
        g->gen_instance_throw_obj.Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_var;
        g->gen_instance_throw_obj.Struct5.FunctionPointer0 = &gen_instance_throw;
        long* names = stackalloc long[] { MP_QSTR_close, MP_QSTR_send, MP_QSTR_throw, MP_QSTR_pend_throw };
        byte** objs = stackalloc byte*[] { (byte*)&g->gen_instance_close_obj, (byte*)&g->gen_instance_send_obj, (byte*)&g->gen_instance_throw_obj, (byte*)&g->gen_instance_pend_throw_obj };
        for (int i = 0; i < 4; i++) (&g->gen_instance_locals_dict_table)[i] = new _mp_rom_map_elem_t { key = MP_OBJ_NEW_QSTR(names[i]), value = objs[i] };
    }
    public static byte* mp_obj_new_gen_wrap(GlobalData* data, byte* fun) {
        var o = m_new_obj<mp_obj_gen_wrap_t>(data);
        o->type = &data->objgenerator.mp_type_gen_wrap; o->fun = fun;
        return (byte*)o;
    }
    static byte* gen_wrap_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) => gen_wrap_call_closed(data, self_in, 0, null, n_args, n_kw, args);
    static byte* gen_wrap_call_closed(GlobalData* data, byte* self_in, long n_closed, byte** closed, long n_args, long n_kw, byte** args) {
        var fun = (mp_obj_fun_bc_t*)((mp_obj_gen_wrap_t*)self_in)->fun;
        long n_state, size = vm_frame_size(data, fun, &n_state);
        var gen = (mp_obj_gen_instance_t*)m_malloc0(data, sizeof(mp_obj_gen_instance_t) - sizeof(mp_code_state_t) + size, 0);
        gen->type = &data->objgenerator.mp_type_gen_instance;
        vm_setup_frame(data, &gen->code_state, fun, n_state, n_closed, closed, n_args, n_kw, args);
        return (byte*)gen;
    }
    /// A finished generator returns None; a StopIteration raised inside becomes RuntimeError.
    public static int mp_obj_gen_resume(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) {
        var self = (mp_obj_gen_instance_t*)self_in;
        var cs = &self->code_state;
        var g = &data->objgenerator;
        *ret_val = mp_const_none(data);
        if (cs->ip == null) return MP_VM_RETURN_NORMAL;
        if (self->executing != 0) mp_raise_ValueError(data, translate(data, &g->_str_2));
        if (throw_value == null) { throw_value = self->pend_exc; self->pend_exc = null; }
        if (cs->sp != &cs->state - 1) *cs->sp = send_value;
        else if (throw_value == null && send_value != mp_const_none(data)) mp_raise_TypeError(data, translate(data, &g->_str));
        self->executing = 1;
        int kind = vm_execute_in_globals(data, cs, throw_value);
        self->executing = 0;
        *ret_val = cs->result;
        if (kind != MP_VM_RETURN_YIELD) cs->ip = null;
        if (kind == MP_VM_RETURN_EXCEPTION && mp_obj_is_type(cs->result, &data->objexcept.mp_type_StopIteration))
            *ret_val = mp_obj_new_exception_msg(data, &data->objexcept.mp_type_RuntimeError, translate(data, &g->_str_9));
        return kind;
    }
    static byte* gen_resume_and_raise(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, bool for_next) {
        byte* ret;
        int kind = mp_obj_gen_resume(data, self_in, send_value, throw_value, &ret);
        if (kind == MP_VM_RETURN_YIELD) return ret;
        if (kind == MP_VM_RETURN_NORMAL && for_next) return MP_OBJ_STOP_ITERATION;
        var stop = &data->objexcept.mp_type_StopIteration;
        nlr_jump(data, kind != MP_VM_RETURN_NORMAL ? ret : ret == mp_const_none(data) ? mp_obj_new_exception(data, stop) : mp_obj_new_exception_arg1(data, stop, ret));
        return null;
    }
    static byte* gen_instance_iternext(GlobalData* data, byte* self_in) => gen_resume_and_raise(data, self_in, mp_const_none(data), null, true);
    static byte* gen_instance_send(GlobalData* data, byte* self_in, byte* send_value) => gen_resume_and_raise(data, self_in, send_value, null, false);
    /// throw(type or exception) or throw(type, exception[, traceback]).
    static byte* gen_instance_throw(GlobalData* data, long n_args, byte** args) =>
        gen_resume_and_raise(data, args[0], mp_const_none(data), mp_make_raise_obj(data, args[n_args > 2 && mp_obj_is_exception_instance(data, args[2]) != 0 ? 2 : 1]), false);
    static byte* gen_instance_close(GlobalData* data, byte* self_in) {
        byte* ret;
        var exit = &data->objexcept.mp_type_GeneratorExit;
        int kind = mp_obj_gen_resume(data, self_in, mp_const_none(data), mp_obj_new_exception(data, exit), &ret);
        if (kind == MP_VM_RETURN_YIELD) mp_raise_RuntimeError(data, translate(data, &data->objgenerator._str_1));
        if (kind == MP_VM_RETURN_EXCEPTION && mp_obj_exception_match(data, ret, (byte*)exit) == 0) nlr_jump(data, ret);
        return mp_const_none(data);
    }
    static byte* gen_instance_pend_throw(GlobalData* data, byte* self_in, byte* exc_in) {
        var self = (mp_obj_gen_instance_t*)self_in;
        var prev = self->pend_exc == null ? mp_const_none(data) : self->pend_exc;
        self->pend_exc = exc_in == mp_const_none(data) ? null : exc_in;
        return prev;
    }
    static void gen_instance_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) =>
        mp_printf(data, print, &data->objgenerator._str_5, mp_obj_fun_get_name(data, (byte*)((mp_obj_gen_instance_t*)self_in)->code_state.fun_bc), (IntPtr)self_in);
}
