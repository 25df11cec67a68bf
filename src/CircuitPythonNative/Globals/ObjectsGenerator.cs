using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static byte* mp_obj_new_gen_wrap(GlobalData* data, byte* fun) => throw new NotImplementedException();

        public static int mp_obj_gen_resume(GlobalData* data, byte* self_in, byte* send_value, byte* throw_value, byte** ret_val) => throw new NotImplementedException();

        public static byte* mp_obj_new_getitem_iter(GlobalData* data, byte** args, mp_obj_iter_buf_t* iter_buf) => throw new NotImplementedException();
    }
}
