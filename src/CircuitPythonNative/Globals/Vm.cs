using System;
namespace CircuitPythonNative;

public static unsafe partial class Globals {
    /// The value or exception is in code_state->result.
    public const int MP_VM_RETURN_NORMAL = 0, MP_VM_RETURN_YIELD = 1, MP_VM_RETURN_EXCEPTION = 2;
    public static long mp_decode_uint(GlobalData* data, byte** ptr) {
        long value = 0;
        for (byte b = 0x80; (b & 0x80) != 0; value = (value << 7) | (long)(b & 0x7f)) b = *(*ptr)++;
        return value;
    }
    public static long mp_decode_uint_value(GlobalData* data, byte* ptr) => mp_decode_uint(data, &ptr);
    public static byte* mp_decode_uint_skip(GlobalData* data, byte* ptr) { while ((*ptr++ & 0x80) != 0) { } return ptr; }
    public static long exec_small_int(GlobalData* data, byte** pip) { long u = mp_decode_uint(data, pip); return (long)((ulong)u >> 1) ^ -(u & 1); }
    /// The four count bytes (flags, positional, keyword-only, defaults) precede the code info.
    static byte* vm_code_info(GlobalData* data, byte* bytecode) => mp_decode_uint_skip(data, mp_decode_uint_skip(data, bytecode)) + 4;
    public static long mp_obj_code_get_name(GlobalData* data, byte* code_info) => mp_decode_uint_value(data, mp_decode_uint_skip(data, code_info));
    static long vm_frame_size(GlobalData* data, mp_obj_fun_bc_t* fun, long* n_state) {
        byte* ip = fun->bytecode;
        *n_state = mp_decode_uint(data, &ip);
        return sizeof(mp_code_state_t) + (*n_state - 1) * 8 + mp_decode_uint(data, &ip) * sizeof(mp_exc_stack_t);
    }
    static void vm_setup_frame(GlobalData* data, mp_code_state_t* cs, mp_obj_fun_bc_t* fun, long n_state, long n_closed, byte** closed, long n_args, long n_kw, byte** args) {
        cs->fun_bc = fun;
        mp_setup_code_state_tail(data, cs, n_args, n_kw, args, n_state);
        byte* c = vm_code_info(data, fun->bytecode) - 4;
        for (long i = 0; i < n_closed; i++) (&cs->state)[n_state - 1 - c[1] - c[2] - (c[0] & 1) - (c[0] & 2) / 2 - i] = closed[i];
    }
    static byte* fun_bc_call_closed(GlobalData* data, mp_obj_fun_bc_t* fun, long n_closed, byte** closed, long n_args, long n_kw, byte** args) {
        long n_state, size = vm_frame_size(data, fun, &n_state);
        mp_code_state_t* cs;
        if (size <= 1024) { byte* frame = stackalloc byte[(int)size]; cs = (mp_code_state_t*)frame; }
        else cs = (mp_code_state_t*)m_malloc(data, size, 0);
        vm_setup_frame(data, cs, fun, n_state, n_closed, closed, n_args, n_kw, args);
        if (vm_execute_in_globals(data, cs, null) != MP_VM_RETURN_NORMAL) nlr_jump(data, cs->result);
        return cs->result;
    }
    static int vm_execute_in_globals(GlobalData* data, mp_code_state_t* cs, byte* inject_exc) {
        var old_globals = mp_globals_get(data);
        mp_globals_set(data, cs->fun_bc->globals);
        int kind = mp_execute_bytecode(data, cs, inject_exc);
        mp_globals_set(data, old_globals);
        return kind;
    }
    public static void mp_setup_code_state(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args) =>
        mp_setup_code_state_tail(data, code_state, n_args, n_kw, args, mp_decode_uint_value(data, code_state->fun_bc->bytecode));
    public static void mp_setup_code_state_tail(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state) {
        byte* c = vm_code_info(data, code_state->fun_bc->bytecode) - 4;
        byte** state = &code_state->state;
        new Span<byte>(state, (int)n_state * 8).Clear();
        code_state->n_state = n_state;
        code_state->sp = state - 1;
        code_state->exc_sp = (code_state->exc_stack = (mp_exc_stack_t*)(state + n_state)) - 1;
        mp_setup_code_state_mid(data, code_state, n_args, n_kw, args, n_state, c[1], c[2], c[3], c[0], args + n_args, state + n_state - 1);
    }
    /// fastn: the locals (local i at fastn[-i]); kwargs: n_kw key/value pairs.
    public static void mp_setup_code_state_mid_head(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** fastn) {
        long n_params = n_pos_args + n_kwonly_args, n = Math.Min(n_args, n_pos_args);
        if (n_args > n_pos_args && (scope_flags & MP_SCOPE_FLAG_VARARGS) == 0)
            mp_raise_TypeError_varg(data, MP_ERROR_TEXT(data, "function takes %d positional arguments but %d were given"u8), n_pos_args, n_args);
        for (long i = 0; i < n; i++) fastn[-i] = args[i];
        if ((scope_flags & MP_SCOPE_FLAG_VARARGS) != 0) fastn[-n_params++] = mp_obj_new_tuple(data, n_args - n, args + n);
        if ((scope_flags & MP_SCOPE_FLAG_VARKEYWORDS) != 0) fastn[-n_params] = mp_obj_new_dict(data, 0);
    }
    public static void mp_setup_code_state_mid(GlobalData* data, mp_code_state_t* code_state, long n_args, long n_kw, byte** args, long n_state, long n_pos_args, long n_kwonly_args, long n_def_pos_args, long scope_flags, byte** kwargs, byte** fastn) {
        mp_setup_code_state_mid_head(data, code_state, n_args, n_kw, args, n_state, n_pos_args, n_kwonly_args, n_def_pos_args, scope_flags, kwargs, fastn);
        var fun = code_state->fun_bc;
        long n_params = n_pos_args + n_kwonly_args, n_def = 0, i, q;
        byte* ip = vm_code_info(data, fun->bytecode), dict = (scope_flags & MP_SCOPE_FLAG_VARKEYWORDS) != 0 ? fastn[-n_params - (scope_flags & 1)] : null;
        byte* code = mp_decode_uint(data, &ip) + ip;
        ip = mp_decode_uint_skip(data, mp_decode_uint_skip(data, ip));
        long* names = stackalloc long[(int)n_params + 1];
        for (i = 0; i < n_params; i++) names[i] = mp_decode_uint(data, &ip);
        for (long k = 0; k < 2 * n_kw; k += 2) {
            q = mp_obj_is_qstr(kwargs[k]) ? MP_OBJ_QSTR_VALUE(kwargs[k]) : mp_obj_str_get_qstr(data, kwargs[k]);
            for (i = 0; i < n_params && names[i] != q; i++) { }
            if (i < n_params && fastn[-i] == null) fastn[-i] = kwargs[k + 1];
            else if (i == n_params && dict != null) mp_obj_dict_store(data, dict, MP_OBJ_NEW_QSTR(q), kwargs[k + 1]);
            else mp_raise_TypeError_varg(data, MP_ERROR_TEXT(data, "unexpected keyword argument '%q'"u8), q);
        }
        byte** def = null;
        if (fun->def_args != null) mp_obj_tuple_get(data, fun->def_args, &n_def, &def);
        for (i = 0, q = 0; i < n_params; i++) {
            if (fastn[-i] != null) continue;
            var elem = i >= n_pos_args && fun->def_kw_args != null ? mp_map_lookup(data, mp_obj_dict_get_map(data, fun->def_kw_args), MP_OBJ_NEW_QSTR(names[i]), MP_MAP_LOOKUP) : null;
            if (i < n_pos_args && i >= n_pos_args - n_def) fastn[-i] = def[i - n_pos_args + n_def];
            else if (elem != null) fastn[-i] = elem->value;
            else q++;
        }
        if (q != 0) mp_raise_TypeError_varg(data, MP_ERROR_TEXT(data, "function missing %d required arguments"u8), q);
        for (long n = mp_decode_uint(data, &code); n > 0; n--) { i = mp_decode_uint(data, &code); fastn[-i] = mp_obj_new_cell(data, fastn[-i]); }
        code_state->ip = code;
    }
    static void vm_add_traceback(GlobalData* data, mp_code_state_t* cs, byte* exc) {
        byte* info = vm_code_info(data, cs->fun_bc->bytecode), ip = info, end = mp_decode_uint(data, &ip) + ip, code = end;
        long n = info[-3] + info[-2], line = 0, at = 0, block = mp_decode_uint(data, &ip), file = mp_decode_uint(data, &ip);
        for (; n > 0; n--) ip = mp_decode_uint_skip(data, ip);
        for (n = mp_decode_uint(data, &code); n > 0; n--) code = mp_decode_uint_skip(data, code);
        for (long entry_line; ip < end && (at += mp_decode_uint(data, &ip)) <= cs->ip - code; line = entry_line) entry_line = mp_decode_uint(data, &ip);
        mp_obj_exception_add_traceback(data, exc, file, line, block);
    }
    /// Active except entries on top are dropped; an except entry becomes active, a finally or with entry is popped.
    static bool vm_catch(GlobalData* data, mp_code_state_t* cs, byte* exc) {
        var e = cs->exc_sp;
        while (e >= cs->exc_stack && e->exc != null) e--;
        if ((cs->exc_sp = e) < cs->exc_stack) return false;
        *(cs->sp = e->val_sp + 1) = exc;
        cs->ip = e->handler;
        if (e->kind == MP_BC_SETUP_EXCEPT) e->exc = exc;
        else cs->exc_sp--;
        return true;
    }
    /// A finally/with entry on the way runs its handler with a small int reason (dest offset, count left, pop) for END_FINALLY.
    static byte* vm_unwind(GlobalData* data, mp_code_state_t* cs, byte*** sp, long count, long pop, byte* dest) {
        while (count-- > 0) {
            var e = cs->exc_sp--;
            *sp = e->val_sp;
            if (e->kind == MP_BC_SETUP_EXCEPT) continue;
            *++*sp = MP_OBJ_NEW_SMALL_INT(((dest - cs->fun_bc->bytecode) << 8) | (count << 1) | pop);
            return e->handler;
        }
        *sp -= pop;
        return dest;
    }
    static byte* vm_target(byte* ip) => ip + 2 + (short)(ip[0] | (ip[1] << 8));
    /// inject_exc is raised at the paused instruction (a yield from throws it into its iterator).
    public static int mp_execute_bytecode(GlobalData* data, mp_code_state_t* code_state, byte* inject_exc) {
        for (;;) {
            nlr_buf_t nlr = default;
            byte reraise = 0;
            try {
                nlr_push_tail(data, &nlr);
                int kind = vm_run(data, code_state, inject_exc, &reraise);
                nlr_pop(data);
                return kind;
            } catch (LongjmpException) {
                inject_exc = null;
                if (reraise == 0) vm_add_traceback(data, code_state, nlr.ret_val);
                if (!vm_catch(data, code_state, nlr.ret_val)) { code_state->result = nlr.ret_val; return MP_VM_RETURN_EXCEPTION; }
            }
        }
    }
    /// The masks mark the opcodes (as numbered now) with a uint argument.
    static byte vm_next(GlobalData* data, mp_code_state_t* cs, byte** ip, long* arg) {
        byte op = *(cs->ip = (*ip)++);
        if (((op < 64 ? 0xff7e00800c7fff60UL >> op : 0x32fUL >> (op - 64)) & 1) != 0) *arg = mp_decode_uint(data, ip);
        return op;
    }
    static int vm_run(GlobalData* data, mp_code_state_t* cs, byte* inject_exc, byte* reraise) {
        mp_stack_check(data);
        long* consts = cs->fun_bc->const_table;
        byte** fastn = &cs->state + cs->n_state - 1, temp = stackalloc byte*[5], sp = cs->sp;
        byte* ip = cs->ip, none = mp_const_none(data), top;
        if (inject_exc != null && *ip != MP_BC_YIELD_FROM) nlr_jump(data, inject_exc);
        long arg = 0;
        for (byte op; ; ) switch (op = vm_next(data, cs, &ip, &arg)) {
        case MP_BC_LOAD_CONST_FALSE: *++sp = mp_const_false(data); break;
        case MP_BC_LOAD_CONST_NONE: *++sp = none; break;
        case MP_BC_LOAD_CONST_TRUE: *++sp = mp_const_true(data); break;
        case MP_BC_LOAD_CONST_ELLIPSIS: *++sp = (byte*)&data->objsingleton.mp_const_ellipsis_obj; break;
        case MP_BC_LOAD_CONST_SMALL_INT: *++sp = MP_OBJ_NEW_SMALL_INT(exec_small_int(data, &ip)); break;
        case MP_BC_LOAD_CONST_STRING: *++sp = MP_OBJ_NEW_QSTR(arg); break;
        case MP_BC_LOAD_CONST_OBJ: *++sp = (byte*)consts[arg]; break;
        case MP_BC_LOAD_NULL: *++sp = null; break;
        case MP_BC_LOAD_FAST: case MP_BC_LOAD_DEREF: case MP_BC_DELETE_FAST: case MP_BC_DELETE_DEREF:
            top = op == MP_BC_LOAD_DEREF || op == MP_BC_DELETE_DEREF ? fastn[-arg] : null;
            if ((top != null ? mp_obj_cell_get(data, top) : fastn[-arg]) == null) mp_raise_msg(data, &data->objexcept.mp_type_NameError, MP_ERROR_TEXT(data, "local variable referenced before assignment"u8));
            if (op <= MP_BC_LOAD_DEREF) *++sp = top != null ? mp_obj_cell_get(data, top) : fastn[-arg];
            else if (top != null) mp_obj_cell_set(data, top, null);
            else fastn[-arg] = null;
            break;
        case MP_BC_LOAD_NAME: *++sp = mp_load_name(data, arg); break;
        case MP_BC_LOAD_GLOBAL: *++sp = mp_load_global(data, arg); break;
        case MP_BC_LOAD_ATTR: *sp = mp_load_attr(data, *sp, arg); break;
        case MP_BC_LOAD_METHOD: mp_load_method(data, *sp, arg, sp++); break;
        case MP_BC_LOAD_SUPER_METHOD: mp_load_super_method(data, arg, sp - 1); break;
        case MP_BC_LOAD_BUILD_CLASS: *++sp = mp_load_build_class(data); break;
        case MP_BC_LOAD_SUBSCR: sp--; *sp = mp_obj_subscr(data, *sp, sp[1], MP_OBJ_SENTINEL); break;
        case MP_BC_STORE_FAST: fastn[-arg] = *sp--; break;
        case MP_BC_STORE_DEREF: mp_obj_cell_set(data, fastn[-arg], *sp--); break;
        case MP_BC_STORE_NAME: mp_store_name(data, arg, *sp--); break;
        case MP_BC_STORE_GLOBAL: mp_store_global(data, arg, *sp--); break;
        case MP_BC_STORE_ATTR: mp_store_attr(data, *sp, arg, sp[-1]); sp -= 2; break;
        case MP_BC_STORE_SUBSCR: mp_obj_subscr(data, sp[-1], *sp, sp[-2]); sp -= 3; break;
        case MP_BC_DELETE_NAME: mp_delete_name(data, arg); break;
        case MP_BC_DELETE_GLOBAL: mp_delete_global(data, arg); break;
        case MP_BC_DELETE_ATTR: mp_store_attr(data, *sp--, arg, null); break;
        case MP_BC_DELETE_SUBSCR: mp_obj_subscr(data, sp[-1], *sp, null); sp -= 2; break;
        case MP_BC_DUP_TOP: sp[1] = *sp; sp++; break;
        case MP_BC_DUP_TOP_TWO: sp[1] = sp[-1]; sp[2] = *sp; sp += 2; break;
        case MP_BC_POP_TOP: sp--; break;
        case MP_BC_ROT_TWO: top = *sp; *sp = sp[-1]; sp[-1] = top; break;
        case MP_BC_ROT_THREE: top = *sp; *sp = sp[-1]; sp[-1] = sp[-2]; sp[-2] = top; break;
        case MP_BC_JUMP: ip = vm_target(ip); if (data->mp_state_ctx.mp_pending_exception != null) mp_handle_pending(data); break;
        case MP_BC_POP_JUMP_IF_TRUE: case MP_BC_POP_JUMP_IF_FALSE: ip = (mp_obj_is_true(data, *sp--) != 0) == (op == MP_BC_POP_JUMP_IF_TRUE) ? vm_target(ip) : ip + 2; break;
        case MP_BC_JUMP_IF_TRUE_OR_POP: case MP_BC_JUMP_IF_FALSE_OR_POP:
            if ((mp_obj_is_true(data, *sp) != 0) == (op == MP_BC_JUMP_IF_TRUE_OR_POP)) ip = vm_target(ip);
            else { ip += 2; sp--; }
            break;
        case MP_BC_UNWIND_JUMP: ip = vm_unwind(data, cs, &sp, arg >> 1, arg & 1, vm_target(ip)); break;
        case MP_BC_SETUP_WITH: case MP_BC_SETUP_EXCEPT: case MP_BC_SETUP_FINALLY:
            top = *sp;
            if (op == MP_BC_SETUP_WITH) mp_load_method(data, top, MP_QSTR___exit__, sp++);
            *++cs->exc_sp = new mp_exc_stack_t { handler = vm_target(ip), val_sp = sp, kind = op };
            ip += 2;
            if (op == MP_BC_SETUP_WITH) { mp_load_method(data, top, MP_QSTR___enter__, temp); *++sp = mp_call_method_n_kw(data, 0, 0, temp); }
            break;
        case MP_BC_WITH_CLEANUP: {
            top = *sp;
            bool is_exc = top != none && !mp_obj_is_small_int(top);
            temp[0] = sp[-2]; temp[1] = sp[-1]; temp[2] = is_exc ? (byte*)mp_obj_get_type(data, top) : none; temp[3] = is_exc ? top : none; temp[4] = none;
            byte* suppress = mp_call_method_n_kw(data, 3, 0, temp);
            *(sp -= 2) = is_exc && mp_obj_is_true(data, suppress) != 0 ? none : top;
            break;
        }
        case MP_BC_POP_BLOCK: case MP_BC_POP_EXCEPT: cs->exc_sp--; break;
        case MP_BC_END_FINALLY:
            top = *sp--;
            if (mp_obj_is_small_int(top)) { long r = MP_OBJ_SMALL_INT_VALUE(top); ip = vm_unwind(data, cs, &sp, (r >> 1) & 0x7f, r & 1, cs->fun_bc->bytecode + (r >> 8)); }
            else if (top != none) { *reraise = 1; nlr_jump(data, top); }
            break;
        case MP_BC_GET_ITER: *sp = mp_getiter(data, *sp, null); break;
        case MP_BC_FOR_ITER:
            top = mp_iternext(data, *sp);
            if (top == MP_OBJ_STOP_ITERATION) { sp--; ip = vm_target(ip); }
            else { *++sp = top; ip += 2; }
            break;
        case MP_BC_UNARY_OP: *sp = mp_unary_op(data, (int)arg, *sp); break;
        case MP_BC_BINARY_OP: sp--; *sp = mp_binary_op(data, (int)arg, *sp, sp[1]); break;
        case MP_BC_BUILD_TUPLE: case MP_BC_BUILD_LIST: case MP_BC_BUILD_SLICE:
            sp -= arg - 1;
            *sp = op == MP_BC_BUILD_TUPLE ? mp_obj_new_tuple(data, arg, sp) : op == MP_BC_BUILD_LIST ? mp_obj_new_list(data, arg, sp) : mp_obj_new_slice(data, *sp, sp[1], arg == 3 ? sp[2] : none);
            break;
        case MP_BC_BUILD_MAP: *++sp = mp_obj_new_dict(data, arg); break;
        case MP_BC_STORE_MAP: sp -= 2; mp_obj_dict_store(data, *sp, sp[1], sp[2]); break;
        case MP_BC_STORE_COMP_LIST: sp--; mp_obj_list_append(data, sp[-arg], sp[1]); break;
        case MP_BC_STORE_COMP_MAP: sp -= 2; mp_obj_dict_store(data, sp[-arg], sp[1], sp[2]); break;
        case MP_BC_UNPACK_SEQUENCE: mp_unpack_sequence(data, *sp, arg, sp); sp += arg - 1; break;
        case MP_BC_UNPACK_EX: mp_unpack_ex(data, *sp, arg, sp); sp += (arg & 0xff) + (arg >> 8); break;
        case MP_BC_MAKE_FUNCTION: *++sp = mp_make_function_from_raw_code(data, (mp_raw_code_t*)consts[arg], null, null); break;
        case MP_BC_MAKE_FUNCTION_DEFARGS: sp--; *sp = mp_make_function_from_raw_code(data, (mp_raw_code_t*)consts[arg], *sp, sp[1]); break;
        case MP_BC_MAKE_CLOSURE: case MP_BC_MAKE_CLOSURE_DEFARGS: {
            long n = mp_decode_uint(data, &ip) | (op == MP_BC_MAKE_CLOSURE ? 0 : 0x100);
            sp -= (n & 0xff) - 1 + (n >> 8) * 2;
            *sp = mp_make_closure_from_raw_code(data, (mp_raw_code_t*)consts[arg], n, sp);
            break;
        }
        case MP_BC_CALL_FUNCTION: case MP_BC_CALL_FUNCTION_VAR_KW: case MP_BC_CALL_METHOD: case MP_BC_CALL_METHOD_VAR_KW: {
            long n_kw = mp_decode_uint(data, &ip), var = (op - MP_BC_CALL_FUNCTION) & 1, method = op >= MP_BC_CALL_METHOD ? 1 : 0;
            sp -= arg + 2 * n_kw + 2 * var + method;
            *sp = var != 0 ? mp_call_method_n_kw_var(data, (byte)method, arg | (n_kw << 8), sp)
                : method != 0 ? mp_call_method_n_kw(data, arg, n_kw, sp) : mp_call_function_n_kw(data, *sp, arg, n_kw, sp + 1);
            break;
        }
        case MP_BC_RETURN_VALUE: cs->result = *sp; cs->sp = sp; cs->exc_sp = cs->exc_stack - 1; return MP_VM_RETURN_NORMAL;
        case MP_BC_RAISE_VARARGS: {
            if (arg != 0) nlr_jump(data, mp_make_raise_obj(data, sp[1 - arg]));
            var e = cs->exc_sp;
            while (e >= cs->exc_stack && e->exc == null) e--;
            if (e < cs->exc_stack) mp_raise_RuntimeError(data, MP_ERROR_TEXT(data, "no active exception to reraise"u8));
            *reraise = 1;
            nlr_jump(data, e->exc);
            break;
        }
        case MP_BC_YIELD_VALUE: cs->ip = ip; cs->sp = sp; cs->result = *sp; return MP_VM_RETURN_YIELD;
        case MP_BC_YIELD_FROM: {
            int kind = mp_resume(data, sp[-1], inject_exc == null ? *sp : none, inject_exc, &top);
            inject_exc = null;
            if (kind == MP_VM_RETURN_YIELD) { cs->sp = sp; cs->result = top; return MP_VM_RETURN_YIELD; }
            if (kind == MP_VM_RETURN_EXCEPTION) nlr_jump(data, top);
            *--sp = top;
            break;
        }
        case MP_BC_IMPORT_NAME: sp--; *sp = mp_import_name(data, arg, sp[1], *sp); break;
        case MP_BC_IMPORT_FROM: sp[1] = mp_import_from(data, *sp, arg); sp++; break;
        case MP_BC_IMPORT_STAR: mp_import_all(data, *sp--); break;
        }
    }
}
