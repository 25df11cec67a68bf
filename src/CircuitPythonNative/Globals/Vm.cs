/*
 * Runs compiled bytecode. mp_setup_code_state lays out a frame in mp_code_state_t from the
 * bytecode prefix. It binds positional, keyword, default and star arguments into local slots and
 * wraps cell variables. mp_execute_bytecode then drives vm_run, catches each raised exception,
 * sends it to the innermost free handler on the exception stack, and re-enters vm_run until the
 * code returns, yields or lets the exception escape. vm_unwind carries jumps out of try and with
 * blocks through their finally handlers.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public const int MP_VM_RETURN_NORMAL = 0, MP_VM_RETURN_YIELD = 1, MP_VM_RETURN_EXCEPTION = 2;
  /// <summary>
  /// Unsigned values use seven bits per byte, most significant group first, with the high bit set
  /// on every byte but the last. 0x81 0x00 decodes to 128, and *ptr is left just past the last
  /// byte.
  /// </summary>
  public static long mp_decode_uint(GlobalData* data, byte** ptr) { long v = 0; byte b; do v = v << 7 | (b = *(*ptr)++) & 0x7f; while (b > 127); return v; }
  public static long mp_decode_uint_value(GlobalData* data, byte* ptr) => mp_decode_uint(data, &ptr);
  public static byte* mp_decode_uint_skip(GlobalData* data, byte* ptr) { while (*ptr++ > 127) { } return ptr; }
  /// <summary>
  /// Zigzag form: the low bit is the sign, so 4 decodes to 2 and 3 decodes to -2.
  /// </summary>
  public static long exec_small_int(GlobalData* data, byte** pip) { long u = mp_decode_uint(data, pip); return u >>> 1 ^ -(u & 1); }
  static byte* vm_code_info(GlobalData* data, byte* bytecode) => mp_decode_uint_skip(data, mp_decode_uint_skip(data, bytecode)) + 4;
  public static long mp_obj_code_get_name(GlobalData* data, byte* code_info) => mp_decode_uint_value(data, mp_decode_uint_skip(data, code_info));
  public static void mp_setup_code_state(GlobalData* data, mp_code_state_t* cs, long n_args, long n_kw, byte** args) =>
    mp_setup_code_state_tail(data, cs, n_args, n_kw, args, mp_decode_uint_value(data, cs->fun_bc->bytecode));
  public static void mp_setup_code_state_tail(GlobalData* data, mp_code_state_t* cs, long n_args, long n_kw, byte** args, long n_state) {
    // c points at the four signature bytes: c[0] is the scope flags, c[1] the positional count,
    // c[2] the keyword-only count and c[3] the default count, as the call below passes them.
    byte* c = vm_code_info(data, cs->fun_bc->bytecode) - 4; byte** s = &cs->state;
    for (long i = 0; i < n_state; ) s[i++] = null;
    // The value stack starts empty at s - 1 and grows upward. Locals are read downward from the
    // last state slot as fastn[-i]. The exception stack follows the state and also starts empty.
    // Zeroing the state first lets null mark an unbound parameter later.
    cs->n_state = n_state; cs->sp = s - 1; cs->exc_sp = (cs->exc_stack = (mp_exc_stack_t*)(s + n_state)) - 1;
    mp_setup_code_state_mid(data, cs, n_args, n_kw, args, n_state, c[1], c[2], c[3], c[0], args + n_args, s + n_state - 1);
  }
  public static void mp_setup_code_state_mid_head(GlobalData* data, mp_code_state_t* cs, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** fastn) {
    long np = n_pos_args + n_kwonly_args, i = 0;
    if (n_args > n_pos_args && (scope_flags & MP_SCOPE_FLAG_VARARGS) == 0) type_error(data, "function takes %d positional arguments but %d were given"u8, n_pos_args, n_args);
    for (; i < n_args && i < n_pos_args; i++) fastn[-i] = args[i];
    // *args takes the slot after the named parameters and holds the leftovers, which is empty when
    // there are none. The ** dictionary takes the next slot.
    if ((scope_flags & MP_SCOPE_FLAG_VARARGS) != 0) fastn[-np++] = mp_obj_new_tuple(data, n_args - i, args + i);
    if ((scope_flags & MP_SCOPE_FLAG_VARKEYWORDS) != 0) fastn[-np] = mp_obj_new_dict(data, 0);
  }
  public static void mp_setup_code_state_mid(GlobalData* data, mp_code_state_t* cs, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** fastn) {
    mp_setup_code_state_mid_head(data, cs, n_args, n_kw, args, n_state, n_pos_args, n_kwonly_args, n_def_pos_args, scope_flags, kwargs, fastn);
    var f = cs->fun_bc;
    long np = n_pos_args + n_kwonly_args, n_def = 0, i, q;
    // ip walks the code info: its size gives code, the start of the bytecode proper, and skipping
    // the next two values gives nm, the list of argument names.
    byte* ip = vm_code_info(data, f->bytecode), dict = (scope_flags & MP_SCOPE_FLAG_VARKEYWORDS) != 0 ? fastn[-np - (scope_flags & MP_SCOPE_FLAG_VARARGS)] : null,
      code = mp_decode_uint(data, &ip) + ip, nm = mp_decode_uint_skip(data, mp_decode_uint_skip(data, ip));
    for (; n_kw-- > 0; kwargs += 2) {
      q = mp_obj_str_get_qstr(data, *kwargs); ip = nm;
      for (i = 0; i < np && mp_decode_uint(data, &ip) != q; i++) { }
      // A name whose slot is already filled raises TypeError, even with a ** dictionary. A name
      // matching no parameter goes into that dictionary, or raises TypeError when there is none.
      if (i < np && fastn[-i] == null) fastn[-i] = kwargs[1];
      else if (i == np && dict != null) mp_obj_dict_store(data, dict, MP_OBJ_NEW_QSTR(q), kwargs[1]);
      else type_error(data, "unexpected keyword argument '%q'"u8, q);
    }
    byte** def = null;
    if (f->def_args != null) mp_obj_tuple_get(data, f->def_args, &n_def, &def);
    for (i = q = 0, ip = nm; i < np; i++) {
      // j indexes the default tuple, which covers the last n_def positionals. With 3 positionals
      // and 2 defaults, parameter 0 has none (j = -1), parameter 1 uses def[0] and parameter 2
      // uses def[1]. Keyword-only parameters take their default from def_kw_args by name, and q
      // counts those left unbound.
      long name = mp_decode_uint(data, &ip), j = i - n_pos_args + n_def;
      if (fastn[-i] == null && (fastn[-i] = i >= n_pos_args ? f->def_kw_args != null ? dict_lookup(data, (mp_obj_dict_t*)f->def_kw_args, name) : null : j >= 0 ? def[j] : null) == null) q++;
    }
    if (q != 0) type_error(data, "function missing %d required arguments"u8, q);
    // The bytecode begins with a count followed by the local indices of cell variables. Each
    // listed local is wrapped in a cell holding its current value, so captured arguments keep
    // their bound values.
    for (long n = mp_decode_uint(data, &code); n-- > 0; ) { i = mp_decode_uint(data, &code); fastn[-i] = mp_obj_new_cell(data, fastn[-i]); }
    cs->ip = code;
  }
  static void vm_add_traceback(GlobalData* data, mp_code_state_t* cs, byte* exc) {
    // block and file are the two values after the code-info size. The n argument names are skipped
    // to reach the line table, and code is moved past the cell list so offsets line up with
    // cs->ip.
    byte* info = vm_code_info(data, cs->fun_bc->bytecode), ip = info, end = mp_decode_uint(data, &ip) + ip, code = end;
    long n = info[-3] + info[-2], line = 0, at = 0, block = mp_decode_uint(data, &ip), file = mp_decode_uint(data, &ip);
    while (n-- > 0) ip = mp_decode_uint_skip(data, ip);
    for (n = mp_decode_uint(data, &code); n-- > 0; ) code = mp_decode_uint_skip(data, code);
    for (long l; ip < end && (at += mp_decode_uint(data, &ip)) <= cs->ip - code; line = l) l = mp_decode_uint(data, &ip);
    mp_obj_exception_add_traceback(data, exc, file, line, block);
  }
  static byte* vm_unwind(GlobalData* data, mp_code_state_t* cs, byte*** sp, long u, byte* dest) {
    // u counts two per exception-stack entry to leave, plus a low bit for one value popped at the
    // end. except entries are just dropped. Any other entry gets a small int holding the
    // destination offset shifted left 8 together with the remaining count, and control enters its
    // handler, whose END_FINALLY resumes the unwind. Example: u = 5 through an except and then a
    // finally resumes with u = 1, pops one value and jumps.
    while (u > 1) {
      var e = cs->exc_sp--; *sp = e->val_sp; u -= 2;
      if (e->kind == MP_BC_SETUP_EXCEPT) continue;
      *++*sp = MP_OBJ_NEW_SMALL_INT((dest - cs->fun_bc->bytecode) << 8 | u);
      return e->handler;
    }
    *sp -= u; return dest;
  }
  public static int mp_execute_bytecode(GlobalData* data, mp_code_state_t* cs, byte* inject_exc) {
    var old = mp_globals_get(data); int kind = -1;
    for (mp_globals_set(data, cs->fun_bc->globals); kind < 0; ) {
      nlr_buf_t nlr = default; byte reraise = 0;
      try { nlr_push_tail(data, &nlr); kind = vm_run(data, cs, inject_exc, &reraise); nlr_pop(data); }
      catch (LongjmpException) {
        byte* x = nlr.ret_val; var e = cs->exc_sp; inject_exc = null;
        // Re-raises skip the traceback entry, so the same frame is not recorded twice. inject_exc
        // was cleared above so that a re-entered vm_run does not raise it again.
        if (reraise == 0) vm_add_traceback(data, cs, x);
        while (e >= cs->exc_stack && e->exc != null) e--;
        // Entries whose exc is set belong to handlers already running, so an exception raised
        // inside one goes further out. With no entry left, the exception ends the run in
        // cs->result.
        if ((cs->exc_sp = e) < cs->exc_stack) { cs->result = x; kind = MP_VM_RETURN_EXCEPTION; continue; }
        *(cs->sp = e->val_sp + 1) = x; cs->ip = e->handler;
        // The exception now sits just above the entry's saved stack level, and the handler runs
        // next. An except entry keeps it for a bare raise, while a finally entry is popped.
        if (e->kind == MP_BC_SETUP_EXCEPT) e->exc = x; else cs->exc_sp--;
      }
    }
    mp_globals_set(data, old); return kind;
  }
  /// inject_exc is raised at the paused instruction, or thrown into the iterator of a paused yield from.
  static int vm_run(GlobalData* data, mp_code_state_t* cs, byte* inject_exc, byte* reraise) {
    mp_stack_check(data);
    // An injected exception is raised at once, except at a paused YIELD_FROM, where it is thrown
    // into the inner iterator instead.
    if (inject_exc != null && *cs->ip != MP_BC_YIELD_FROM) nlr_jump(data, inject_exc);
    long arg = 0, n, m;
    byte** fastn = &cs->state + cs->n_state - 1, t = stackalloc byte*[5], sp = cs->sp, slot;
    byte* ip = cs->ip, none = mp_const_none(data), top = null, dest = null;
    for (byte op; ; ) { // masks: ops with a uint argument, ops with an offset
      // cs->ip keeps the current opcode's address, which tracebacks and the YIELD_FROM resume
      // check read.
      if ((((op = *(cs->ip = ip++)) < 64 ? 0xff7e00800c7fff60UL : 0x32fUL) >> op & 1) != 0) arg = mp_decode_uint(data, &ip);
      if ((0x107fc00000000UL >> op & 1) != 0) { dest = ip + 2 + *(short*)ip; ip += 2; }
      // A case written as <= X takes every opcode up to X that no earlier case matched, so these
      // cases depend on both the opcode numbering and their textual order.
      switch (op) {
      case <= MP_BC_LOAD_CONST_ELLIPSIS: *++sp = op == MP_BC_LOAD_CONST_NONE ? none : op == MP_BC_LOAD_CONST_ELLIPSIS ? (byte*)&data->objsingleton.mp_const_ellipsis_obj : mp_obj_new_bool(data, op == MP_BC_LOAD_CONST_TRUE); break;
      case MP_BC_LOAD_CONST_SMALL_INT: *++sp = MP_OBJ_NEW_SMALL_INT(exec_small_int(data, &ip)); break;
      case MP_BC_LOAD_CONST_STRING: *++sp = MP_OBJ_NEW_QSTR(arg); break;
      case MP_BC_LOAD_CONST_OBJ: *++sp = (byte*)cs->fun_bc->const_table[arg]; break;
      case MP_BC_LOAD_NULL: *++sp = null; break;
      case <= MP_BC_DELETE_DEREF:
        // Odd opcodes act through a cell object. (op - LOAD_FAST) >> 1 selects load (0), store (1)
        // or delete (2), and loading or deleting an unbound slot raises NameError.
        slot = (op & 1) != 0 ? &((mp_obj_cell_t*)fastn[-arg])->obj : fastn - arg; n = (op - MP_BC_LOAD_FAST) >> 1;
        if (n == 1) *slot = *sp--;
        else if (*slot == null) raise_msg(data, &data->objexcept.mp_type_NameError, "local variable referenced before assignment"u8);
        else if (n == 0) *++sp = *slot; else *slot = null; break;
      case MP_BC_LOAD_NAME: *++sp = mp_load_name(data, arg); break;
      case MP_BC_LOAD_GLOBAL: *++sp = mp_load_global(data, arg); break;
      case MP_BC_STORE_NAME: mp_store_name(data, arg, *sp--); break;
      case MP_BC_STORE_GLOBAL: mp_store_global(data, arg, *sp--); break;
      case MP_BC_DELETE_NAME: mp_delete_name(data, arg); break;
      case MP_BC_DELETE_GLOBAL: mp_delete_global(data, arg); break;
      case MP_BC_LOAD_ATTR: *sp = mp_load_attr(data, *sp, arg); break;
      case MP_BC_STORE_ATTR: mp_store_attr(data, *sp, arg, sp[-1]); sp -= 2; break;
      case MP_BC_DELETE_ATTR: mp_store_attr(data, *sp--, arg, null); break;
      // sp is lowered before the operands are read, so *sp is the object and sp[1] the index.
      // MP_OBJ_SENTINEL as the value selects a load and null selects a delete.
      case MP_BC_LOAD_SUBSCR: *--sp = mp_obj_subscr(data, *sp, sp[1], MP_OBJ_SENTINEL); break;
      case MP_BC_STORE_SUBSCR: mp_obj_subscr(data, sp[-1], *sp, sp[-2]); sp -= 3; break;
      case MP_BC_DELETE_SUBSCR: mp_obj_subscr(data, sp[-1], *sp, null); sp -= 2; break;
      case MP_BC_LOAD_METHOD: mp_load_method(data, *sp, arg, sp++); break;
      case MP_BC_LOAD_SUPER_METHOD: mp_load_super_method(data, arg, sp - 1); break;
      case MP_BC_LOAD_BUILD_CLASS: *++sp = mp_load_build_class(data); break;
      case MP_BC_DUP_TOP: *++sp = sp[-1]; break;
      case MP_BC_DUP_TOP_TWO: *++sp = sp[-2]; *++sp = sp[-2]; break;
      case MP_BC_POP_TOP: sp--; break;
      case MP_BC_ROT_TWO: top = *sp; *sp = sp[-1]; sp[-1] = top; break;
      case MP_BC_ROT_THREE: top = *sp; *sp = sp[-1]; sp[-1] = sp[-2]; sp[-2] = top; break;
      case MP_BC_JUMP: ip = dest; mp_handle_pending(data); break;
      case <= MP_BC_JUMP_IF_TRUE_OR_POP:
        // Every form pops when it falls through, but when jumping only the POP_JUMP forms pop; the
        // OR_POP forms keep the value.
        if (mp_obj_is_true(data, *sp) == (op & 1)) sp--; else { ip = dest; if (op <= MP_BC_POP_JUMP_IF_TRUE) sp--; } break;
      case MP_BC_UNWIND_JUMP: mp_handle_pending(data); ip = vm_unwind(data, cs, &sp, arg, dest); break;
      case <= MP_BC_SETUP_FINALLY:
        // For with, __exit__ and its self replace the manager before the block is recorded, so
        // they lie below the saved stack level. The result of __enter__ is pushed afterwards.
        if (op == MP_BC_SETUP_WITH) mp_load_method(data, top = *sp, MP_QSTR___exit__, sp++);
        *++cs->exc_sp = new mp_exc_stack_t { handler = dest, val_sp = sp, kind = op };
        if (op == MP_BC_SETUP_WITH) { mp_load_method(data, top, MP_QSTR___enter__, t); *++sp = mp_call_method_n_kw(data, 0, 0, t); } break;
      case MP_BC_WITH_CLEANUP:
        // top is None on normal exit, a small int while unwinding, or an exception. Only an
        // exception is passed to __exit__, as type and value, and a true result replaces it with
        // None so END_FINALLY swallows it.
        top = *sp; bool x = top != none && !mp_obj_is_small_int(top);
        t[0] = sp[-2]; t[1] = sp[-1]; t[2] = x ? (byte*)mp_obj_get_type(data, top) : none; t[3] = x ? top : none; t[4] = none;
        *(sp -= 2) = mp_obj_is_true(data, mp_call_method_n_kw(data, 3, 0, t)) != 0 && x ? none : top; break;
      case MP_BC_POP_BLOCK: case MP_BC_POP_EXCEPT: cs->exc_sp--; break;
      case MP_BC_END_FINALLY:
        // A small int resumes the unwind stored by vm_unwind, None just continues, and an
        // exception is raised again with reraise set.
        if (mp_obj_is_small_int(top = *sp--)) { n = MP_OBJ_SMALL_INT_VALUE(top); ip = vm_unwind(data, cs, &sp, n & 0xff, cs->fun_bc->bytecode + (n >> 8)); }
        else if (top != none) { *reraise = 1; nlr_jump(data, top); } break;
      case MP_BC_GET_ITER: *sp = mp_getiter(data, *sp, null); break;
      case MP_BC_FOR_ITER: if ((top = mp_iternext(data, *sp)) == MP_OBJ_STOP_ITERATION) { sp--; ip = dest; } else *++sp = top; break;
      case MP_BC_UNARY_OP: *sp = mp_unary_op(data, (int)arg, *sp); break;
      case MP_BC_BINARY_OP: *--sp = mp_binary_op(data, (int)arg, *sp, sp[1]); break;
      case MP_BC_BUILD_MAP: *++sp = mp_obj_new_dict(data, arg); break;
      case <= MP_BC_BUILD_SLICE:
        sp -= arg - 1; *sp = op == MP_BC_BUILD_TUPLE ? mp_obj_new_tuple(data, arg, sp) : op == MP_BC_BUILD_LIST ? mp_obj_new_list(data, arg, sp) : mp_obj_new_slice(data, *sp, sp[1], arg == 3 ? sp[2] : none); break;
      case MP_BC_STORE_COMP_LIST: sp--; mp_obj_list_append(data, sp[-arg], sp[1]); break;
      case MP_BC_STORE_MAP: case MP_BC_STORE_COMP_MAP: sp -= 2; mp_obj_dict_store(data, sp[op == MP_BC_STORE_MAP ? 0 : -arg], sp[1], sp[2]); break;
      case MP_BC_UNPACK_SEQUENCE: mp_unpack_sequence(data, *sp, arg, sp); sp += arg - 1; break;
      case MP_BC_UNPACK_EX: mp_unpack_ex(data, *sp, arg, sp); sp += (arg & 0xff) + (arg >> 8); break;
      case <= MP_BC_MAKE_CLOSURE_DEFARGS:
        n = op >= MP_BC_MAKE_CLOSURE ? mp_decode_uint(data, &ip) : 0; m = op & 1;
        // Closure forms read an extra count of captured values, and odd opcodes consume two more
        // stack values. Both counts travel packed as n | m << 8.
        sp -= n + 2 * m - 1; *sp = mp_make_closure_from_raw_code(data, (mp_raw_code_t*)cs->fun_bc->const_table[arg], n | m << 8, sp); break;
      case <= MP_BC_CALL_METHOD_VAR_KW:
        n = mp_decode_uint(data, &ip); m = op >> 1 & 1;
        // The call consumes arg positionals, n keywords at two slots each, star and double-star
        // slots for the odd var forms, and a self slot for method forms. sp lands on the function
        // slot, which receives the result.
        sp -= arg + 2 * n + 2 * (op & 1) + m;
        *sp = (op & 1) != 0 ? mp_call_method_n_kw_var(data, (byte)m, arg | n << 8, sp) : m != 0 ? mp_call_method_n_kw(data, arg, n, sp) : mp_call_function_n_kw(data, *sp, arg, n, sp + 1); break;
      case MP_BC_RETURN_VALUE: cs->result = *sp; return MP_VM_RETURN_NORMAL;
      case MP_BC_RAISE_VARARGS:
        // raise with an operand raises sp[1 - arg]. A bare raise re-raises the exception held by
        // the innermost running except handler, or raises RuntimeError when there is none.
        if (arg != 0) nlr_jump(data, mp_make_raise_obj(data, sp[1 - arg]));
        var e = cs->exc_sp;
        while (e >= cs->exc_stack && e->exc == null) e--;
        if (e < cs->exc_stack) mp_raise_RuntimeError(data, MP_ERROR_TEXT(data, "no active exception to reraise"u8));
        *reraise = 1; nlr_jump(data, e->exc); break;
      // cs->ip moves past the yield, so resuming continues after it.
      case MP_BC_YIELD_VALUE: cs->ip = ip; cs->sp = sp; cs->result = *sp; return MP_VM_RETURN_YIELD;
      case MP_BC_YIELD_FROM:
        n = mp_resume(data, sp[-1], inject_exc == null ? *sp : none, inject_exc, &top); inject_exc = null;
        // cs->ip still points at YIELD_FROM, so resuming runs it again with the next sent value or
        // injected exception.
        if (n == MP_VM_RETURN_YIELD) { cs->sp = sp; cs->result = top; return MP_VM_RETURN_YIELD; }
        // An exception from the inner iterator is raised here. On completion, the iterator and the
        // sent value are replaced by its return value.
        if (n == MP_VM_RETURN_EXCEPTION) nlr_jump(data, top);
        *--sp = top; break;
      case MP_BC_IMPORT_NAME: *--sp = mp_import_name(data, arg, sp[1], *sp); break;
      case MP_BC_IMPORT_FROM: *++sp = mp_import_from(data, sp[-1], arg); break;
      case MP_BC_IMPORT_STAR: mp_import_all(data, *sp--); break;
      }
    }
  }
}
