using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static long qstr_compute_hash(GlobalData* data, byte* data_in, long len) => throw new NotImplementedException();

        public static void qstr_init(GlobalData* data) => throw new NotImplementedException();

        public static long qstr_find_strn(GlobalData* data, byte* str, long str_len) => throw new NotImplementedException();

        public static long qstr_from_str(GlobalData* data, byte* str) => throw new NotImplementedException();

        public static long qstr_from_strn(GlobalData* data, byte* str, long len) => throw new NotImplementedException();

        public static long qstr_hash(GlobalData* data, long q) => throw new NotImplementedException();

        public static long qstr_len(GlobalData* data, long q) => throw new NotImplementedException();

        public static byte* qstr_str(GlobalData* data, long q) => throw new NotImplementedException();

        public static byte* qstr_data(GlobalData* data, long q, long* len) => throw new NotImplementedException();

        public static void qstr_pool_info(GlobalData* data, long* n_pool, long* n_qstr, long* n_str_data_bytes, long* n_total_bytes) => throw new NotImplementedException();
    }
}
