using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static byte* mp_import_name(GlobalData* data, long name, byte* fromlist, byte* level) => throw new NotImplementedException();

        public static byte* mp_import_from(GlobalData* data, byte* module, long name) => throw new NotImplementedException();

        public static void mp_import_all(GlobalData* data, byte* module) => throw new NotImplementedException();

        public static byte* mp_obj_new_module(GlobalData* data, long module_name) => throw new NotImplementedException();

        public static mp_obj_dict_t* mp_obj_module_get_globals(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static void mp_obj_module_set_globals(GlobalData* data, byte* self_in, mp_obj_dict_t* globals) => throw new NotImplementedException();

        public static byte* mp_module_get(GlobalData* data, long module_name) => throw new NotImplementedException();

        public static void mp_module_register(GlobalData* data, long qst, byte* module) => throw new NotImplementedException();

        public static byte mp_obj_is_package(GlobalData* data, byte* module) => throw new NotImplementedException();

        public static byte* mp_builtin___import__(GlobalData* data, long n_args, byte** args) => throw new NotImplementedException();

        public static int mp_frozen_stat(GlobalData* data, byte* str) => throw new NotImplementedException();

        public static int mp_find_frozen_module(GlobalData* data, byte* str, long len, byte** data_in) => throw new NotImplementedException();

        public static int mp_import_stat(GlobalData* data, byte* path) => throw new NotImplementedException();
    }
}
