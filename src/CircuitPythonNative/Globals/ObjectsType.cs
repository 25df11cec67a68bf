using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static byte** mp_obj_property_get(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static void mp_obj_assert_native_inited(GlobalData* data, byte* native_object) => throw new NotImplementedException();

        public static byte* mp_obj_instance_make_new(GlobalData* data, _mp_obj_type_t* self, long n_args, byte** args, mp_map_t* kw_args) => throw new NotImplementedException();

        public static byte mp_obj_instance_is_callable(GlobalData* data, byte* self_in) => throw new NotImplementedException();

        public static byte* mp_obj_instance_call(GlobalData* data, byte* self_in, long n_args, long n_kw, byte** args) => throw new NotImplementedException();

        public static byte* mp_obj_new_type(GlobalData* data, long name, byte* bases_tuple, byte* locals_dict) => throw new NotImplementedException();

        public static void mp_load_super_method(GlobalData* data, long attr, byte** dest) => throw new NotImplementedException();

        public static byte mp_obj_is_subclass_fast(GlobalData* data, byte* @object, byte* classinfo) => throw new NotImplementedException();

        public static byte* mp_instance_cast_to_native_base(GlobalData* data, byte* self_in, byte* native_type) => throw new NotImplementedException();
    }
}
