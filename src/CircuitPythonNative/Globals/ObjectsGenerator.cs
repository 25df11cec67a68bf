using System;
namespace CircuitPythonNative;

public static unsafe partial class Globals {
    static void init_generator(GlobalData* data) {
        var g = &data->objgenerator;
        var type = mp_init_type(data, &g->mp_type_gen_wrap, MP_QSTR_function);
        type->call = &gen_wrap_call; type->print = &fun_bc_print;
        "can't send non-None value to a just-started generator"u8.CopyTo(new Span<byte>(&g->_str, 54));
        "generator ignored GeneratorExit"u8.CopyTo(new Span<byte>(&g->_str_1, 34));
        "<generator object '%q' at %p>"u8.CopyTo(new Span<byte>(&g->_str_5, 32));
        type = mp_init_type(data, &g->mp_type_gen_instance, MP_QSTR_generator);
        type->print = &gen_instance_print; type->getiter = &mp_identity_getiter; type->iternext = &gen_instance_iternext;
        type->locals_dict = mp_init_fixed_dict(data, &g->gen_instance_locals_dict, &g->gen_instance_locals_dict_table, 4);
        var t = (byte**)&g->gen_instance_locals_dict_table;
        vm_method(data, t, MP_QSTR_close, &g->gen_instance_close_obj, 1, (delegate*<GlobalData*, byte*, byte*>)&gen_instance_close);
        vm_method(data, t + 2, MP_QSTR_send, &g->gen_instance_send_obj, 2, (delegate*<GlobalData*, byte*, byte*, byte*>)&gen_instance_send);
        vm_method(data, t + 4, MP_QSTR_throw, &g->gen_instance_throw_obj, 4, (delegate*<GlobalData*, long, byte**, byte*>)&gen_instance_throw);
        vm_method(data, t + 6, MP_QSTR_pend_throw, &g->gen_instance_pend_throw_obj, 2, (delegate*<GlobalData*, byte*, byte*, byte*>)&gen_instance_pend_throw);
        g->gen_instance_throw_obj.Byte2 = 2; g->gen_instance_throw_obj.Byte3 = 4;
    }
    /// A built-in method object of type mp_type_fun_builtin_<kind> (4: var, routine at 16) and its locals entry.
    static void vm_method(GlobalData* data, byte** entry, long name, void* obj, int kind, void* fun) {
        ((void**)obj)[0] = &data->objfun.mp_type_fun_builtin_0 + kind;
        ((void**)obj)[kind / 4 + 1] = fun;
        entry[0] = MP_OBJ_NEW_QSTR(name); entry[1] = (byte*)obj;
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
    public static int mp_obj_gen_resume(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) {
        var self = (mp_obj_gen_instance_t*)self_in;
        var cs = &self->code_state;
        *ret_val = mp_const_none(data);
        if (cs->ip == null) return MP_VM_RETURN_NORMAL;
        if (throw_value == null) { throw_value = self->pend_exc; self->pend_exc = null; }
        if (cs->sp != &cs->state - 1) *cs->sp = send_value;
        else if (throw_value == null && send_value != *ret_val) mp_raise_TypeError(data, translate(data, &data->objgenerator._str));
        int kind = vm_execute_in_globals(data, cs, throw_value);
        *ret_val = cs->result;
        if (kind != MP_VM_RETURN_YIELD) cs->ip = null;
        return kind;
    }
    /// for_next: iternext, which ends with MP_OBJ_STOP_ITERATION instead of raising StopIteration.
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
