namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public static byte* mp_obj_new_gen_wrap(GlobalData* data, byte* fun) {
    var o = m_new_obj<mp_obj_gen_wrap_t>(data); o->type = &data->objgenerator.mp_type_gen_wrap; o->fun = fun; return (byte*)o;
  }
  public static int mp_obj_gen_resume(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) {
    var g = (mp_obj_gen_instance_t*)self_in; var cs = &g->code_state;
    *ret_val = mp_const_none(data);
    if (cs->ip == null) return MP_VM_RETURN_NORMAL;
    if (cs->sp != &cs->state - 1) *cs->sp = send_value;
    else if (send_value != *ret_val) mp_raise_TypeError(data, translate(data, &data->objgenerator._str));
    int kind = mp_execute_bytecode(data, cs, null);
    *ret_val = cs->result; if (kind != MP_VM_RETURN_YIELD) cs->ip = null; return kind;
  }
  static byte* gen_resume_and_raise(GlobalData* data, byte* self_in, byte* send_value, bool iter) {
    byte* ret;
    int kind = mp_obj_gen_resume(data, self_in, send_value, null, &ret);
    if (kind == MP_VM_RETURN_YIELD) return ret;
    if (kind == MP_VM_RETURN_NORMAL && iter) return MP_OBJ_STOP_ITERATION;
    nlr_jump(data, kind != MP_VM_RETURN_NORMAL ? ret : mp_obj_new_exception_args(data, &data->objexcept.mp_type_StopIteration, ret == mp_const_none(data) ? 0 : 1, &ret));
    return null;
  }
  static byte* gen_instance_iternext(GlobalData* data, byte* self_in) => gen_resume_and_raise(data, self_in, mp_const_none(data), true);
  static byte* gen_instance_send(GlobalData* data, byte* self_in, byte* send_value) => gen_resume_and_raise(data, self_in, send_value, false);
  static void gen_instance_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) =>
    mp_printf(data, print, &data->objgenerator._str_5, mp_obj_fun_get_name(data, (byte*)((mp_obj_gen_instance_t*)self_in)->code_state.fun_bc), (long)self_in);
}
