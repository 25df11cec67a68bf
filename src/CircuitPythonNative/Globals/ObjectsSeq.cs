using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_obj_attrtuple_print_helper(GlobalData* data, mp_print_t* print, long* fields, mp_obj_tuple_t* o) => throw new NotImplementedException();

        public static byte* mp_obj_list_append(GlobalData* data, byte* self_in, byte* arg) => throw new NotImplementedException();

        public static byte* mp_obj_list_sort(GlobalData* data, long n_args, byte** pos_args, mp_map_t* kw_args) => throw new NotImplementedException();

        public static byte* mp_obj_list_clear(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static byte* mp_obj_list_remove(GlobalData* data, byte* self_in, byte* value) => throw new NotImplementedException();

        public static void mp_obj_list_init(GlobalData* data, mp_obj_list_t* o, long n) => throw new NotImplementedException();

        public static byte* mp_obj_new_list(GlobalData* data, long n, byte** items) => throw new NotImplementedException();

        public static void mp_obj_list_get(GlobalData* data, byte* self_in, long* len, byte*** items) => throw new NotImplementedException();

        public static void mp_obj_list_set_len(GlobalData* data, byte* self_in, long len) => throw new NotImplementedException();

        public static void mp_obj_list_store(GlobalData* data, byte* self_in, byte* index, byte* value) => throw new NotImplementedException();

        public static long mp_obj_namedtuple_find_field(GlobalData* data, _mp_obj_namedtuple_type_t* type, long name) => throw new NotImplementedException();

        public static void namedtuple_print(GlobalData* data, mp_print_t* print, byte* o_in, int kind) => throw new NotImplementedException();

        public static void namedtuple_attr(GlobalData* data, byte* self_in, long attr, byte** dest) => throw new NotImplementedException();

        public static byte* namedtuple_make_new(GlobalData* data, _mp_obj_type_t* type_in, long n_args, byte** args, mp_map_t* kw_args) => throw new NotImplementedException();

        public static _mp_obj_namedtuple_type_t* mp_obj_new_namedtuple_base(GlobalData* data, long n_fields, byte** fields) => throw new NotImplementedException();

        public static void mp_obj_tuple_print(GlobalData* data, mp_print_t* print, byte* o_in, int kind) => throw new NotImplementedException();

        public static byte* mp_obj_tuple_unary_op(GlobalData* data, int op, byte* self_in) => throw new NotImplementedException();

        public static byte* mp_obj_tuple_binary_op(GlobalData* data, int op, byte* lhs, byte* rhs) => throw new NotImplementedException();

        public static byte* mp_obj_new_tuple(GlobalData* data, long n, byte** items) => throw new NotImplementedException();

        public static byte* mp_obj_tuple_subscr(GlobalData* data, byte* self_in, byte* index, byte* value) => throw new NotImplementedException();

        public static byte* mp_obj_tuple_getiter(GlobalData* data, byte* o_in, mp_obj_iter_buf_t* iter_buf) => throw new NotImplementedException();

        public static void mp_obj_tuple_get(GlobalData* data, byte* self_in, long* len, byte*** items) => throw new NotImplementedException();

        public static void mp_obj_tuple_del(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static long mp_seq_multiply_len(GlobalData* data, long item_sz, long len) => throw new NotImplementedException();

        public static void mp_seq_multiply(GlobalData* data, byte* items, long item_sz, long len, long times, byte* dest) => throw new NotImplementedException();

        public static byte* mp_seq_extract_slice(GlobalData* data, long len, byte** seq, mp_bound_slice_t* indexes) => throw new NotImplementedException();

        public static byte mp_seq_cmp_bytes(GlobalData* data, long op, byte* data1, long len1, byte* data2, long len2) => throw new NotImplementedException();

        public static byte mp_seq_cmp_objs(GlobalData* data, long op, byte** items1, long len1, byte** items2, long len2) => throw new NotImplementedException();

        public static byte* mp_seq_index_obj(GlobalData* data, byte** items, long len, long n_args, byte** args) => throw new NotImplementedException();

        public static byte* mp_seq_count_obj(GlobalData* data, byte** items, long len, byte* value) => throw new NotImplementedException();
    }
}
