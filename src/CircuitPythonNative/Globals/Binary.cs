using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static long mp_binary_get_size(GlobalData* data, byte struct_type, byte val_type, long* palign) => throw new NotImplementedException();
    public static byte* mp_binary_get_val_array(GlobalData* data, byte typecode, byte* p, long index) => throw new NotImplementedException();
    public static long mp_binary_get_int(GlobalData* data, long size, byte is_signed, byte big_endian, byte* src) => throw new NotImplementedException();
    public static byte* mp_binary_get_val(GlobalData* data, byte struct_type, byte val_type, byte** ptr) => throw new NotImplementedException();
    public static void mp_binary_set_int(GlobalData* data, long val_sz, byte big_endian, byte* dest, long val) => throw new NotImplementedException();
    public static void mp_binary_set_val(GlobalData* data, byte struct_type, byte val_type, byte* val_in, byte** ptr) => throw new NotImplementedException();
    public static void mp_binary_set_val_array(GlobalData* data, byte typecode, byte* p, long index, byte* val_in) => throw new NotImplementedException();
    public static void mp_binary_set_val_array_from_int(GlobalData* data, byte typecode, byte* p, long index, long val) => throw new NotImplementedException();
}
