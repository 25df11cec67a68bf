using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static byte* m_malloc(GlobalData* data, long num_bytes, byte long_lived) => throw new NotImplementedException();

        public static byte* m_malloc_maybe(GlobalData* data, long num_bytes, byte long_lived) => throw new NotImplementedException();

        public static byte* m_malloc0(GlobalData* data, long num_bytes, byte long_lived) => throw new NotImplementedException();

        public static byte* m_realloc(GlobalData* data, byte* ptr, long new_num_bytes) => throw new NotImplementedException();

        public static byte* m_realloc_maybe(GlobalData* data, byte* ptr, long new_num_bytes, byte allow_move) => throw new NotImplementedException();

        public static void m_free(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static void gc_init(GlobalData* data, byte* start, byte* end) => throw new NotImplementedException();

        public static void gc_deinit(GlobalData* data) => throw new NotImplementedException();

        public static void gc_sweep_all(GlobalData* data) => throw new NotImplementedException();

        public static void gc_lock(GlobalData* data) => throw new NotImplementedException();

        public static void gc_unlock(GlobalData* data) => throw new NotImplementedException();

        public static byte gc_is_locked(GlobalData* data) => throw new NotImplementedException();

        public static void gc_collect_start(GlobalData* data) => throw new NotImplementedException();

        public static void gc_collect_root(GlobalData* data, byte** ptrs, long len) => throw new NotImplementedException();

        public static void gc_collect_ptr(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static void gc_collect_end(GlobalData* data) => throw new NotImplementedException();

        public static void gc_info(GlobalData* data, gc_info_t* info) => throw new NotImplementedException();

        public static byte* gc_alloc(GlobalData* data, long n_bytes, byte has_finaliser, byte long_lived) => throw new NotImplementedException();

        public static void gc_free(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static long gc_nbytes(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static byte gc_has_finaliser(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static byte* gc_make_long_lived(GlobalData* data, byte* old_ptr) => throw new NotImplementedException();

        public static byte* gc_realloc(GlobalData* data, byte* ptr_in, long n_bytes, byte allow_move) => throw new NotImplementedException();

        public static byte gc_never_free(GlobalData* data, byte* ptr) => throw new NotImplementedException();

        public static void gc_dump_info(GlobalData* data) => throw new NotImplementedException();

        public static void gc_dump_alloc_table(GlobalData* data) => throw new NotImplementedException();

        public static mp_obj_fun_bc_t* make_fun_bc_long_lived(GlobalData* data, mp_obj_fun_bc_t* fun_bc, byte max_depth) => throw new NotImplementedException();

        public static mp_obj_dict_t* make_dict_long_lived(GlobalData* data, mp_obj_dict_t* dict, byte max_depth) => throw new NotImplementedException();

        public static byte* make_obj_long_lived(GlobalData* data, byte* obj, byte max_depth) => throw new NotImplementedException();

        public static mp_obj_property_t* make_property_long_lived(GlobalData* data, mp_obj_property_t* prop, byte max_depth) => throw new NotImplementedException();

        public static mp_obj_str_t* make_str_long_lived(GlobalData* data, mp_obj_str_t* str) => throw new NotImplementedException();

        public static void m_malloc_fail(GlobalData* data, long num_bytes) => throw new NotImplementedException();

        public static void dotnet_set_roots(GlobalData* data, byte** roots, long num_roots) => throw new NotImplementedException();

        public static void gc_collect(GlobalData* data) => throw new NotImplementedException();
    }
}
