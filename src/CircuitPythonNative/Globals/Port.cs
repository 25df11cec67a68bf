/*
 * Port hooks for looking up frozen modules and for running source text, files and frozen modules,
 * each taking the shared GlobalData pointer; as written, every one throws NotImplementedException
 * when called.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static int mp_frozen_stat(GlobalData* data, byte* str) => throw new NotImplementedException();
    public static int mp_find_frozen_module(GlobalData* data, byte* str, long len, byte** data_in) => throw new NotImplementedException();
    public static byte* do_str(GlobalData* data, byte* src, int input_kind) => throw new NotImplementedException();
    public static int pyexec_file(GlobalData* data, byte* filename, pyexec_result_t* result) => throw new NotImplementedException();
    public static int pyexec_frozen_module(GlobalData* data, byte* name) => throw new NotImplementedException();
}
