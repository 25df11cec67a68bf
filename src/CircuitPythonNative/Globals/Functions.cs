using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static mp_raw_code_t* mp_emit_glue_new_raw_code(GlobalData* data) => throw new NotImplementedException();

        public static void mp_emit_glue_assign_bytecode(GlobalData* data, mp_raw_code_t* rc, byte* code, long* const_table, long scope_flags) => throw new NotImplementedException();

        public static byte* mp_make_function_from_raw_code(GlobalData* data, mp_raw_code_t* rc, byte* def_args, byte* def_kw_args) => throw new NotImplementedException();

        public static byte* mp_make_closure_from_raw_code(GlobalData* data, mp_raw_code_t* rc, long n_closed_over, byte** args) => throw new NotImplementedException();

        public static byte* mp_call_method_self_n_kw(GlobalData* data, byte* meth, byte* self, long n_args, long n_kw, byte** args) => throw new NotImplementedException();

        public static byte* mp_obj_new_bound_meth(GlobalData* data, byte* meth, byte* self) => throw new NotImplementedException();

        public static byte* mp_obj_cell_get(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static void mp_obj_cell_set(GlobalData* data, byte* self_in, byte* obj) => throw new NotImplementedException();

        public static byte* mp_obj_new_cell(GlobalData* data, byte* obj) => throw new NotImplementedException();

        public static byte* mp_obj_new_closure(GlobalData* data, byte* fun, long n_closed_over, byte** closed) => throw new NotImplementedException();

        public static long mp_obj_code_get_name(GlobalData* data, byte* code_info) => throw new NotImplementedException();

        public static long mp_obj_fun_get_name(GlobalData* data, byte* fun_in) => throw new NotImplementedException();

        public static byte* mp_obj_new_fun_bc(GlobalData* data, byte* def_args_in, byte* def_kw_args, byte* code, long* const_table) => throw new NotImplementedException();
    }
}
