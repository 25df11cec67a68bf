using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void mp_map_init(GlobalData* data, mp_map_t* map, long n) => throw new NotImplementedException();

        public static void mp_map_init_fixed_table(GlobalData* data, mp_map_t* map, long n, byte** table) => throw new NotImplementedException();

        public static void mp_map_deinit(GlobalData* data, mp_map_t* map) => throw new NotImplementedException();

        public static void mp_map_clear(GlobalData* data, mp_map_t* map) => throw new NotImplementedException();

        public static mp_map_elem_t* mp_map_lookup(GlobalData* data, mp_map_t* map, byte* index, int lookup_kind) => throw new NotImplementedException();

        public static byte* mp_obj_dict_get(GlobalData* data, byte* self_in, byte* index) => throw new NotImplementedException();

        public static void mp_obj_dict_init(GlobalData* data, mp_obj_dict_t* dict, long n_args) => throw new NotImplementedException();

        public static byte* mp_obj_new_dict(GlobalData* data, long n_args) => throw new NotImplementedException();

        public static long mp_obj_dict_len(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static byte* mp_obj_dict_store(GlobalData* data, byte* self_in, byte* key, byte* value) => throw new NotImplementedException();

        public static byte* mp_obj_dict_delete(GlobalData* data, byte* self_in, byte* key) => throw new NotImplementedException();

        public static mp_map_t* mp_obj_dict_get_map(GlobalData* data, byte* self_in) => throw new NotImplementedException();
    }
}
