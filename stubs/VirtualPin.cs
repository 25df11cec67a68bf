// Stand-in for a hardware pin: an object whose type carries the pin protocol; it keeps the level last written.
namespace CircuitPythonNative {
  public unsafe struct mp_obj_virtual_pin_t { public _mp_obj_type_t* type; public long level; }
  public static unsafe partial class Globals {
    public static byte* virtual_pin_new(GlobalData* data, int level) { var p = m_new_obj<mp_obj_virtual_pin_t>(data); p->type = &data->virtualpin.mp_type_virtual_pin; p->level = level; return (byte*)p; }
    static int virtual_pin_read(GlobalData* data, byte* pin) => (int)((mp_obj_virtual_pin_t*)pin)->level;
    static void virtual_pin_write(GlobalData* data, byte* pin, int value) => ((mp_obj_virtual_pin_t*)pin)->level = value;
    static void init_virtual_pin(GlobalData* data) {
      var v = &data->virtualpin; v->virtual_pin_p.read = &virtual_pin_read; v->virtual_pin_p.write = &virtual_pin_write;
      mp_init_type(data, &v->mp_type_virtual_pin, MP_QSTR_object)->protocol = &v->virtual_pin_p;
    }
  }
}
namespace CircuitPythonNative.Modules { public static class virtualpin { public struct ModuleData { public _mp_obj_type_t mp_type_virtual_pin; public mp_pin_p_t virtual_pin_p; } } }
