using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static byte* mp_errno_to_str(GlobalData* data, byte* errno_val) => throw new NotImplementedException();

        public static byte* mp_common_errno_to_str(GlobalData* data, byte* errno_val, byte* buf, long len) => throw new NotImplementedException();
    }
}
