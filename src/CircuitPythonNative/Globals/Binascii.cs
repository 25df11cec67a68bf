/*
 * Entry points for the binascii hex and base64 conversions, with the module's call signatures:
 * hexlify takes an argument count and array, and the other three take one object.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static byte* mod_binascii_hexlify(GlobalData* data, long n_args, byte** args) => throw new NotImplementedException();
    public static byte* mod_binascii_unhexlify(GlobalData* data, byte* data_in) => throw new NotImplementedException();
    public static byte* mod_binascii_a2b_base64(GlobalData* data, byte* data_in) => throw new NotImplementedException();
    public static byte* mod_binascii_b2a_base64(GlobalData* data, byte* data_in) => throw new NotImplementedException();
}
