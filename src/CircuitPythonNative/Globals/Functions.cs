/*
 * Sets up the builtin function, bytecode function, closure, cell and generator types, and runs
 * calls on them. A builtin call works out its arity from which builtin type the object has, checks
 * the argument count, then calls through a typed function pointer. A bytecode call unwraps a
 * closure and a generator wrapper and sizes a code state from the bytecode header. It then copies
 * in the closed-over values and either runs the code or, for a generator, returns the
 * heap-allocated state as a generator instance. Closures and cells are small heap objects holding
 * values the bytecode reads.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public static void init_vm(GlobalData* data) {
    var f = &data->objfun; var g = &data->objgenerator;
    // The types from mp_type_fun_builtin_0 up to and including mp_type_fun_bc are consecutive
    // fields, so stepping the pointer visits each one, and fun_builtin_call depends on this layout
    // to recover the arity. The loop also gives mp_type_fun_bc the builtin call, which the
    // statement below must overwrite.
    for (var t = &f->mp_type_fun_builtin_0; t <= &f->mp_type_fun_bc; t++) mp_init_type(data, t, MP_QSTR_function)->call = &fun_builtin_call;
    mp_init_type(data, &data->objcell.mp_type_cell, MP_QSTR_cell);
    // Bytecode functions, closures and generator wrappers share one call and print path, because
    // fun_bc_call and mp_obj_fun_get_name unwrap the latter two.
    foreach (var t in new[] { &f->mp_type_fun_bc, mp_init_type(data, &data->objclosure.closure_type, MP_QSTR_closure), mp_init_type(data, &g->mp_type_gen_wrap, MP_QSTR_function) }) { t->call = &fun_bc_call; t->print = &fun_bc_print; }
    store_static_str(&g->_str, "can't send non-None value to a just-started generator"u8);
    store_static_str(&g->_str_5, "<generator object '%q' at %p>"u8); store_static_str(&g->_str_1, "generator ignored GeneratorExit"u8);
    store_static_str(&g->_str_2, "generator already executing"u8); store_static_str(&g->_str_9, "can't pend throw to just-started generator"u8);
    var c = mp_init_type(data, &g->mp_type_gen_instance, MP_QSTR_generator);
    c->print = &gen_instance_print; c->getiter = &mp_identity_getiter; c->iternext = &gen_instance_iternext;
    // The fixed dict is sized for exactly the four entries e[0] to e[3] written below.
    c->locals_dict = mp_init_fixed_dict(data, &g->gen_instance_locals_dict, &g->gen_instance_locals_dict_table, 4); var e = &g->gen_instance_locals_dict_table;
    e[0] = entry(MP_QSTR_close, fun_fixed(data, &g->gen_instance_close_obj, 1, (delegate*<GlobalData*, byte*, byte*>)&gen_instance_close));
    e[1] = entry(MP_QSTR_send, fun2(data, &g->gen_instance_send_obj, &gen_instance_send));
    e[2] = entry(MP_QSTR_throw, fun_var(data, &g->gen_instance_throw_obj, 2, 4, (delegate*<GlobalData*, long, byte**, byte*>)&gen_instance_throw));
    e[3] = entry(MP_QSTR_pend_throw, fun2(data, &g->gen_instance_pend_throw_obj, &gen_instance_pend_throw));
  }
  static byte* fun_builtin_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) {
    // n is the offset of the object's type from mp_type_fun_builtin_0. Values 0 to 3 are fixed
    // arities, whose object keeps its function pointer at offset 8. Value 4 is the variable kind,
    // which keeps the pointer at offset 16 and flag bytes at 8, 9 and 10.
    long n = ((mp_obj_base_t*)self_in)->type - &data->objfun.mp_type_fun_builtin_0; bool v = n == 4; mp_map_t kw;
    void* f = *(void**)(self_in + (v ? 16 : 8));
    // Fixed arity n allows exactly n positional arguments and no keywords. A variable object gives
    // its minimum in byte 9 and its maximum in byte 10, where 255 means no limit, and in byte 8
    // whether keywords are allowed.
    mp_arg_check_num_kw_array(data, n_args, n_kw, v ? self_in[9] : n, !v ? n : self_in[10] == 255 ? long.MaxValue : self_in[10], v ? self_in[8] : (byte)0);
    // Keyword arguments follow the positionals in args as key/value pairs, so the map is laid over
    // that memory in place.
    if (v) mp_map_init_fixed_table(data, &kw, n_kw, args + n_args);
    // A variable function that takes keywords also gets the map; otherwise it gets only the count
    // and the argument array.
    return n switch {
      0 => ((delegate*<GlobalData*, byte*>)f)(data),
      1 => ((delegate*<GlobalData*, byte*, byte*>)f)(data, args[0]),
      2 => ((delegate*<GlobalData*, byte*, byte*, byte*>)f)(data, args[0], args[1]),
      3 => ((delegate*<GlobalData*, byte*, byte*, byte*, byte*>)f)(data, args[0], args[1], args[2]),
      _ when self_in[8] != 0 => ((delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)f)(data, n_args, args, &kw),
      _ => ((delegate*<GlobalData*, long, byte**, byte*>)f)(data, n_args, args),
    };
  }
  /// <summary>
  /// Records the globals current at creation, together with the code, constant table and default
  /// arguments.
  /// </summary>
  public static byte* mp_obj_new_fun_bc(GlobalData* data, byte* def_args_in, byte* def_kw_args, byte* code, long* const_table) =>
    new_object(data, new mp_obj_fun_bc_t { type = &data->objfun.mp_type_fun_bc, globals = mp_globals_get(data), bytecode = code, const_table = const_table, def_args = def_args_in, def_kw_args = def_kw_args });
  /// <summary>
  /// Wrappers keep the wrapped function in their second pointer-sized field, so nested closures and
  /// generator wrappers are peeled off down to a bytecode function, named from its code info; any
  /// other function reports the name function.
  /// </summary>
  public static long mp_obj_fun_get_name(GlobalData* data, byte* fun_in) {
    while (mp_obj_is_type(fun_in, &data->objclosure.closure_type) || mp_obj_is_type(fun_in, &data->objgenerator.mp_type_gen_wrap)) fun_in = ((byte**)fun_in)[1];
    return mp_obj_is_type(fun_in, &data->objfun.mp_type_fun_bc) ? mp_obj_code_get_name(data, vm_code_info(data, ((mp_obj_fun_bc_t*)fun_in)->bytecode)) : MP_QSTR_function;
  }
  static void fun_bc_print(GlobalData* data, mp_print_t* print, byte* o, int kind) =>
    mp_printf(data, print, cstr("<%q %q at %p>"u8), (long)((mp_obj_base_t*)o)->type->name, mp_obj_fun_get_name(data, o), (long)o);
  static byte* fun_bc_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) {
    // A closure supplies its closed-over count and is replaced by the function it wraps, which may
    // itself be a generator wrapper.
    var c = (mp_obj_closure_t*)self_in; long n_closed = 0;
    if (c->type == &data->objclosure.closure_type) { n_closed = c->n_closed; self_in = c->fun; }
    bool gen = mp_obj_is_type(self_in, &data->objgenerator.mp_type_gen_wrap);
    var fun = (mp_obj_fun_bc_t*)(gen ? ((byte**)self_in)[1] : self_in);
    // The header begins with the state slot count and the exception stack depth; the code state
    // already holds one slot, hence n_state - 1 extra words. For example, n_state 5 and depth 2
    // give the header size plus 32 bytes plus two exception entries.
    byte* ip = fun->bytecode; long n_state = mp_decode_uint(data, &ip), size = sizeof(mp_code_state_t) + (n_state - 1) * 8 + mp_decode_uint(data, &ip) * sizeof(mp_exc_stack_t);
    // Generator state is handed back to the caller, so it cannot live in this frame. That state,
    // and any frame above 1024 bytes, goes to zeroed heap memory with 16 extra bytes so the block
    // can serve as a generator instance; otherwise stack memory is used.
    byte* g = gen || size > 1024 ? m_malloc0(data, size + 16, 0) : null, frame = stackalloc byte[g == null ? (int)size : 0];
    var cs = g != null ? &((mp_obj_gen_instance_t*)g)->code_state : (mp_code_state_t*)frame;
    cs->fun_bc = fun; mp_setup_code_state_tail(data, cs, n_args, n_kw, args, n_state);
    // ip now points past the two decoded counts. Closed values fill slots counting down from the
    // top of the state, below ip[1] plus ip[2] slots and one slot for each of the two low bits of
    // ip[0]. For example, n_state 10, ip[1] 2, ip[2] 0 and ip[0] 1 put the first in slot 6 and the
    // next in slot 5.
    for (long i = 0; i < n_closed; i++) (&cs->state)[n_state - 1 - ip[1] - ip[2] - (ip[0] & 1) - (ip[0] >> 1 & 1) - i] = (&c->closed)[i];
    // A generator is returned unstarted: writing the type pointer turns the heap block into a
    // generator instance.
    if (gen) { *(void**)g = &data->objgenerator.mp_type_gen_instance; return g; }
    // Any return other than normal leaves an exception in result, which is raised by a non-local
    // jump.
    if (mp_execute_bytecode(data, cs, null) != MP_VM_RETURN_NORMAL) nlr_jump(data, cs->result);
    return cs->result;
  }
  public static byte* mp_make_function_from_raw_code(GlobalData* data, mp_raw_code_t* rc, byte* def_args, byte* def_kw_args) {
    var fun = mp_obj_new_fun_bc(data, def_args, def_kw_args, rc->fun_data, rc->const_table);
    // Code flagged as a generator is wrapped, so calling it yields a generator instance instead of
    // running the body.
    return (rc->scope_flags & MP_SCOPE_FLAG_GENERATOR) != 0 ? mp_obj_new_gen_wrap(data, fun) : fun;
  }
  public static byte* mp_make_closure_from_raw_code(GlobalData* data, mp_raw_code_t* rc, long n_closed_over, byte** args) {
    // The low byte counts closed values, and any higher bits mean two default objects lead args.
    // For example, 0x103 gives def_args args[0], def_kw_args args[1] and three closed values from
    // args[2].
    long d = n_closed_over >> 8 << 1, n = n_closed_over & 0xff;
    var f = mp_make_function_from_raw_code(data, rc, d != 0 ? args[0] : null, d != 0 ? args[1] : null);
    return n != 0 ? mp_obj_new_closure(data, f, n, args + d) : f;
  }
  public static byte* mp_obj_new_closure(GlobalData* data, byte* fun, long n_closed_over, byte** closed) {
    // The struct already has room for one closed value, so n values need n - 1 extra words.
    var o = (mp_obj_closure_t*)m_malloc(data, sizeof(mp_obj_closure_t) + (n_closed_over - 1) * 8, 0);
    o->type = &data->objclosure.closure_type; o->fun = fun; o->n_closed = n_closed_over;
    for (long i = 0; i < n_closed_over; i++) (&o->closed)[i] = closed[i];
    return (byte*)o;
  }
  /// <summary>
  /// A cell boxes one object, which mp_obj_cell_get reads and mp_obj_cell_set replaces in place.
  /// </summary>
  public static byte* mp_obj_new_cell(GlobalData* data, byte* obj) => new_object(data, new mp_obj_cell_t { type = &data->objcell.mp_type_cell, obj = obj });
  public static byte* mp_obj_cell_get(GlobalData* data, byte* self_in) => ((mp_obj_cell_t*)self_in)->obj;
  public static void mp_obj_cell_set(GlobalData* data, byte* self_in, byte* obj) => ((mp_obj_cell_t*)self_in)->obj = obj;
}
