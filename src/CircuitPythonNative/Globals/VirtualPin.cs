namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public static int mp_virtual_pin_read(GlobalData* data, byte* pin) => ((mp_pin_p_t*)mp_obj_get_type(data, pin)->protocol)->read(data, pin);
  public static void mp_virtual_pin_write(GlobalData* data, byte* pin, int value) => ((mp_pin_p_t*)mp_obj_get_type(data, pin)->protocol)->write(data, pin, value);
}
