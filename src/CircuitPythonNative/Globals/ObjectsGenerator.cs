/*
 * Runs generator instances on top of mp_execute_bytecode and maps the outcome onto next, send,
 * throw and close. pend_exc is shared state: it holds MP_OBJ_SENTINEL while the bytecode runs, so
 * re-entry is refused, and otherwise holds an exception that pend_throw queued for the next
 * resume. A generator is finished once its code_state.ip is null, and after that every resume
 * returns normally with None.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public static byte* mp_obj_new_gen_wrap(GlobalData* data, byte* fun) => new_object(data, new mp_obj_gen_wrap_t { type = &data->objgenerator.mp_type_gen_wrap, fun = fun });
  public static int mp_obj_gen_resume(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) {
    var g = (mp_obj_gen_instance_t*)self_in; var cs = &g->code_state;
    *ret_val = mp_const_none(data);
    if (cs->ip == null) return MP_VM_RETURN_NORMAL;
    if (g->pend_exc == MP_OBJ_SENTINEL) mp_raise_ValueError(data, translate(data, &data->objgenerator._str_2));
    if (throw_value == null) throw_value = g->pend_exc;
    // A stack pointer just below state means nothing has been pushed yet, so there is no slot for
    // a sent value. In that case only None may be sent, unless an exception is being thrown in.
    if (cs->sp != &cs->state - 1) *cs->sp = send_value;
    else if (throw_value == null && send_value != *ret_val) mp_raise_TypeError(data, translate(data, &data->objgenerator._str));
    // The sentinel is set only for the duration of the run and cleared after it, so a queued
    // exception is consumed by one resume. Any result other than a yield then ends the generator
    // for good by clearing ip.
    g->pend_exc = MP_OBJ_SENTINEL; int kind = mp_execute_bytecode(data, cs, throw_value); g->pend_exc = null;
    *ret_val = cs->result; if (kind != MP_VM_RETURN_YIELD) cs->ip = null; return kind;
  }
  /// how: 0 next, 1 send or throw, 2 close (a yield is an error; GeneratorExit or a return end it quietly).
  static byte* gen_resume_and_raise(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, int how) {
    byte* ret; int kind = mp_obj_gen_resume(data, self_in, send_value, throw_value, &ret);
    if (how == 2 && kind == MP_VM_RETURN_YIELD) mp_raise_RuntimeError(data, translate(data, &data->objgenerator._str_1));
    if (how == 2 && (kind == MP_VM_RETURN_NORMAL || is_exc(data, ret, &data->objexcept.mp_type_GeneratorExit))) return mp_const_none(data);
    if (kind == MP_VM_RETURN_YIELD) return ret;
    // For how 0 (next), a plain return becomes the MP_OBJ_STOP_ITERATION marker without raising.
    if (kind == MP_VM_RETURN_NORMAL && how == 0) return MP_OBJ_STOP_ITERATION;
    // Exceptions are re-raised, which for close means any exception but GeneratorExit. A return
    // under send or throw raises StopIteration carrying the return value unless it is None, so a
    // return of 5 raises StopIteration(5).
    return nlr_raise(data, kind != MP_VM_RETURN_NORMAL ? ret : mp_obj_new_exception_args(data, &data->objexcept.mp_type_StopIteration, ret == mp_const_none(data) ? 0 : 1, &ret));
  }
  static byte* gen_instance_iternext(GlobalData* data, byte* self_in) => gen_resume_and_raise(data, self_in, mp_const_none(data), null, 0);
  static byte* gen_instance_send(GlobalData* data, byte* self_in, byte* send_value) => gen_resume_and_raise(data, self_in, send_value, null, 1);
  /// <summary>
  /// args[1] is the exception or its type. A third argument that is an exception instance is used
  /// in its place.
  /// </summary>
  static byte* gen_instance_throw(GlobalData* data, long n_args, byte** args) =>
    gen_resume_and_raise(data, args[0], mp_const_none(data), mp_make_raise_obj(data, args[n_args > 2 && mp_obj_is_exception_instance(data, args[2]) != 0 ? 2 : 1]), 1);
  static byte* gen_instance_close(GlobalData* data, byte* self_in) => gen_resume_and_raise(data, self_in, mp_const_none(data), mp_obj_new_exception(data, &data->objexcept.mp_type_GeneratorExit), 2);
  static byte* gen_instance_pend_throw(GlobalData* data, byte* self_in, byte* exc_in) {
    var g = (mp_obj_gen_instance_t*)self_in; byte* prev = g->pend_exc, none = mp_const_none(data);
    // A generator whose stack is still empty cannot take a queued exception and raises TypeError.
    if (g->code_state.sp == &g->code_state.state - 1) mp_raise_TypeError(data, translate(data, &data->objgenerator._str_9));
    // Passing None clears the queue. The previously queued exception, or None, is returned.
    g->pend_exc = exc_in == none ? null : exc_in; return prev == null ? none : prev;
  }
  static void gen_instance_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind) =>
    mp_printf(data, print, &data->objgenerator._str_5, mp_obj_fun_get_name(data, (byte*)((mp_obj_gen_instance_t*)self_in)->code_state.fun_bc), (long)self_in);
}
