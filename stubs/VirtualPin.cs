// Stand-in for a hardware pin: a plain object whose type carries the pin protocol and keeps the level last
// written, so that mp_virtual_pin_read/_write run through it. virtual_pin_new makes one.
using System.Runtime.InteropServices;
namespace CircuitPythonNative
{
    public unsafe struct mp_obj_virtual_pin_t { public _mp_obj_type_t* type; public long level; }
    public static unsafe partial class Globals
    {
        public static byte* virtual_pin_new(GlobalData* data, int level)
        {
            var pin = m_new_obj<mp_obj_virtual_pin_t>(data);
            pin->type = &data->virtualpin.mp_type_virtual_pin;
            pin->level = level;
            return (byte*)pin;
        }
        static int virtual_pin_read(GlobalData* data, byte* pin) => (int)((mp_obj_virtual_pin_t*)pin)->level;
        static void virtual_pin_write(GlobalData* data, byte* pin, int value) => ((mp_obj_virtual_pin_t*)pin)->level = value;
        static void init_virtual_pin(GlobalData* data)
        {
            var pin = &data->virtualpin;
            pin->virtual_pin_p.read = &virtual_pin_read;
            pin->virtual_pin_p.write = &virtual_pin_write;
            mp_init_type(data, &pin->mp_type_virtual_pin, MP_QSTR_object)->protocol = &pin->virtual_pin_p;
        }
    }
}
namespace CircuitPythonNative.Modules
{
    public static class virtualpin
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 136)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_virtual_pin;
            [FieldOffset(120)] public mp_pin_p_t virtual_pin_p;
        }
    }
}
