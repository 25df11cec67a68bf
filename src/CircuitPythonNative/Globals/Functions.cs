using System;
namespace CircuitPythonNative;

public static unsafe partial class Globals {
    public static void init_vm(GlobalData* data) {
        var f = &data->objfun;
        for (var t = &f->mp_type_fun_builtin_0; t <= &f->mp_type_fun_bc; t++) mp_init_type(data, t, MP_QSTR_function)->call = &fun_builtin_call;
        f->mp_type_fun_bc.call = &fun_bc_call;
        f->mp_type_fun_bc.print = data->objclosure.closure_type.print = &fun_bc_print;
        mp_init_type(data, &data->objclosure.closure_type, MP_QSTR_closure)->call = &closure_call;
        mp_init_type(data, &data->objcell.mp_type_cell, MP_QSTR_cell);
        init_generator(data);
    }
    /// The fixed types' arity is their index, the routine at 8. The var type (index 4): byte 8 = takes keywords, bytes 9/10 = min/max
    /// args (255: any), the routine at 16.
    static byte* fun_builtin_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) {
        long n = ((mp_obj_base_t*)self_in)->type - &data->objfun.mp_type_fun_builtin_0;
        void* f = *(void**)(self_in + (n == 4 ? 16 : 8));
        mp_arg_check_num_kw_array(data, n_args, n_kw, n == 4 ? self_in[9] : n, n < 4 ? n : self_in[10] == 255 ? long.MaxValue : self_in[10], n == 4 ? self_in[8] : (byte)0);
        mp_map_t kw_args;
        if (n == 4 && self_in[8] != 0) { mp_map_init_fixed_table(data, &kw_args, n_kw, args + n_args); return ((delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)f)(data, n_args, args, &kw_args); }
        return n switch {
            0 => ((delegate*<GlobalData*, byte*>)f)(data),
            1 => ((delegate*<GlobalData*, byte*, byte*>)f)(data, args[0]),
            2 => ((delegate*<GlobalData*, byte*, byte*, byte*>)f)(data, args[0], args[1]),
            3 => ((delegate*<GlobalData*, byte*, byte*, byte*, byte*>)f)(data, args[0], args[1], args[2]),
            _ => ((delegate*<GlobalData*, long, byte**, byte*>)f)(data, n_args, args),
        };
    }
    public static byte* mp_obj_new_fun_bc(GlobalData* data, byte* def_args_in, byte* def_kw_args, byte* code, long* const_table) {
        var fun = m_new_obj<mp_obj_fun_bc_t>(data);
        *fun = new mp_obj_fun_bc_t { type = &data->objfun.mp_type_fun_bc, globals = mp_globals_get(data), bytecode = code, const_table = const_table, def_args = def_args_in, def_kw_args = def_kw_args };
        return (byte*)fun;
    }
    public static long mp_obj_fun_get_name(GlobalData* data, byte* fun_in) {
        var type = ((mp_obj_base_t*)fun_in)->type;
        for (; type == &data->objclosure.closure_type || type == &data->objgenerator.mp_type_gen_wrap; type = ((mp_obj_base_t*)fun_in)->type) fun_in = ((byte**)fun_in)[1];
        return type == &data->objfun.mp_type_fun_bc ? mp_obj_code_get_name(data, vm_code_info(data, ((mp_obj_fun_bc_t*)fun_in)->bytecode)) : MP_QSTR_function;
    }
    static void fun_bc_print(GlobalData* data, mp_print_t* print, byte* o, int kind) =>
        mp_printf(data, print, cstr("<%q %q at 0x%p>"u8), (long)((mp_obj_base_t*)o)->type->name, mp_obj_fun_get_name(data, o), (IntPtr)o);
    static byte* fun_bc_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) => fun_bc_call_closed(data, (mp_obj_fun_bc_t*)self_in, 0, null, n_args, n_kw, args);
    public static byte* mp_make_function_from_raw_code(GlobalData* data, mp_raw_code_t* rc, byte* def_args, byte* def_kw_args) {
        var fun = mp_obj_new_fun_bc(data, def_args, def_kw_args, rc->fun_data, rc->const_table);
        return (rc->scope_flags & MP_SCOPE_FLAG_GENERATOR) != 0 ? mp_obj_new_gen_wrap(data, fun) : fun;
    }
    /// args: the cells; with bit 0x100 in n_closed_over they follow the default tuple and dict.
    public static byte* mp_make_closure_from_raw_code(GlobalData* data, mp_raw_code_t* rc, long n_closed_over, byte** args) {
        long d = n_closed_over >> 8 << 1;
        return mp_obj_new_closure(data, mp_make_function_from_raw_code(data, rc, d != 0 ? args[0] : null, d != 0 ? args[1] : null), n_closed_over & 0xff, args + d);
    }
    public static byte* mp_obj_new_closure(GlobalData* data, byte* fun, long n_closed_over, byte** closed) {
        var o = (mp_obj_closure_t*)m_malloc(data, sizeof(mp_obj_closure_t) + (n_closed_over - 1) * 8, 0);
        o->type = &data->objclosure.closure_type; o->fun = fun; o->n_closed = n_closed_over;
        Buffer.MemoryCopy(closed, &o->closed, n_closed_over * 8, n_closed_over * 8);
        return (byte*)o;
    }
    static byte* closure_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) {
        var self = (mp_obj_closure_t*)self_in;
        if (mp_obj_is_type(self->fun, &data->objfun.mp_type_fun_bc)) return fun_bc_call_closed(data, (mp_obj_fun_bc_t*)self->fun, self->n_closed, &self->closed, n_args, n_kw, args);
        return gen_wrap_call_closed(data, self->fun, self->n_closed, &self->closed, n_args, n_kw, args);
    }
    public static byte* mp_obj_new_cell(GlobalData* data, byte* obj) {
        var cell = m_new_obj<mp_obj_cell_t>(data);
        cell->type = &data->objcell.mp_type_cell; cell->obj = obj;
        return (byte*)cell;
    }
    public static byte* mp_obj_cell_get(GlobalData* data, byte* self_in) => ((mp_obj_cell_t*)self_in)->obj;
    public static void mp_obj_cell_set(GlobalData* data, byte* self_in, byte* obj) => ((mp_obj_cell_t*)self_in)->obj = obj;
}
