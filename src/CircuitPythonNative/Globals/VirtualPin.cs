/*
 * Declares reading and writing a virtual pin; both throw NotImplementedException when called.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static int mp_virtual_pin_read(GlobalData* data, byte* pin) => throw new NotImplementedException();
    public static void mp_virtual_pin_write(GlobalData* data, byte* pin, int value) => throw new NotImplementedException();
}
