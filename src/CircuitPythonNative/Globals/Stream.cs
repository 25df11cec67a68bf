/*
 * Declares the stream layer: reading and writing a buffer with an error code, finding a stream's
 * protocol table, writing, flushing, closing, unbuffered iteration, and the builtin open with
 * positional arguments and a keyword map. Each entry point throws NotImplementedException when
 * called.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static long mp_stream_rw(GlobalData* data, byte* stream, byte* buf_, long size, int* errcode, byte flags) => throw new NotImplementedException();
    public static _mp_stream_p_t* mp_get_stream_raise(GlobalData* data, byte* self_in, int flags) => throw new NotImplementedException();
    public static byte* mp_stream_write(GlobalData* data, byte* self_in, byte* buf, long len, byte flags) => throw new NotImplementedException();
    public static void mp_stream_write_adaptor(GlobalData* data, byte* self, byte* buf, long len) => throw new NotImplementedException();
    public static byte* mp_stream_unbuffered_iter(GlobalData* data, byte* self) => throw new NotImplementedException();
    public static byte* mp_stream_close(GlobalData* data, byte* stream) => throw new NotImplementedException();
    public static byte* mp_stream_flush(GlobalData* data, byte* self) => throw new NotImplementedException();
    public static byte* mp_builtin_open(GlobalData* data, long n_args, byte** args, mp_map_t* kwargs) => throw new NotImplementedException();
}
