using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void serial_write_compressed(GlobalData* data, compressed_string_t* compressed) => throw new NotImplementedException();

        public static byte* decompress(GlobalData* data, compressed_string_t* compressed, byte* decompressed) => throw new NotImplementedException();

        public static compressed_string_t* translate(GlobalData* data, byte* original) => throw new NotImplementedException();
    }
}
