using System;
namespace CircuitPythonNative;
/// Binary values. Type codes b B h H i I l L q Q (lower case signed), P (unsigned, pointer-sized), O (an object handle). Struct type
/// '@' is native (this machine's sizes and alignment, little-endian); '&lt;' '=' little-endian, '&gt;' '!' big-endian, standard sizes, no alignment.
public static unsafe partial class Globals
{
    public static long mp_binary_get_size(GlobalData* data, byte struct_type, byte val_type, long* palign)
    {
        int i = "bBhHiIlLqQPO"u8.IndexOf(val_type);
        if (i < 0) mp_raise_ValueError(data, translate(data, &data->binary._str));
        long size = i is 6 or 7 && struct_type != '@' ? 4 : "\x01\x01\x02\x02\x04\x04\x08\x08\x08\x08\x08\x08"u8[i]; *palign = struct_type == '@' ? size : 1;
        return size;
    }
    static byte* binary_read(GlobalData* data, byte val_type, byte* p, long size, byte big_endian)
    {
        if (val_type == 'O') return *(byte**)p;
        bool signed = val_type >= 'a'; long v = mp_binary_get_int(data, size, (byte)(signed ? 1 : 0), big_endian, p);
        return signed ? mp_obj_new_int(data, v) : mp_obj_new_int_from_uint(data, v);
    }
    static byte* binary_advance(GlobalData* data, byte struct_type, byte val_type, byte** ptr, long* size)
    {
        long align; *size = mp_binary_get_size(data, struct_type, val_type, &align); byte* p = (byte*)(((long)*ptr + align - 1) & -align); *ptr = p + *size;
        return p;
    }
    public static byte* mp_binary_get_val_array(GlobalData* data, byte typecode, byte* p, long index)
    {
        long align, size = mp_binary_get_size(data, (byte)'@', typecode, &align);
        return binary_read(data, typecode, p + index * size, size, 0);
    }
    public static long mp_binary_get_int(GlobalData* data, long size, byte is_signed, byte big_endian, byte* src)
    {
        long v = 0;
        for (long i = 0; i < size; i++) v = v << 8 | src[big_endian != 0 ? i : size - 1 - i];
        return is_signed != 0 && size < 8 && (v >> (int)(size * 8 - 1) & 1) != 0 ? v - (1L << (int)(size * 8)) : v;
    }
    public static byte* mp_binary_get_val(GlobalData* data, byte struct_type, byte val_type, byte** ptr)
    {
        long size; byte* p = binary_advance(data, struct_type, val_type, ptr, &size);
        return binary_read(data, val_type, p, size, (byte)(struct_type is (byte)'>' or (byte)'!' ? 1 : 0));
    }
    /// Writes the low val_sz bytes of val; bytes beyond eight repeat its sign.
    public static void mp_binary_set_int(GlobalData* data, long val_sz, byte big_endian, byte* dest, long val)
    {
        for (long i = 0; i < val_sz; i++) dest[big_endian != 0 ? val_sz - 1 - i : i] = (byte)(i < 8 ? val >> (int)(i * 8) : val >> 63);
    }
    public static void mp_binary_set_val(GlobalData* data, byte struct_type, byte val_type, byte* val_in, byte** ptr)
    {
        long size; byte* p = binary_advance(data, struct_type, val_type, ptr, &size);
        if (val_type == 'O') *(byte**)p = val_in;
        else mp_binary_set_int(data, size, (byte)(struct_type is (byte)'>' or (byte)'!' ? 1 : 0), p, mp_obj_get_int(data, val_in));
    }
    public static void mp_binary_set_val_array(GlobalData* data, byte typecode, byte* p, long index, byte* val_in)
    {
        if (typecode == 'O') ((byte**)p)[index] = val_in;
        else mp_binary_set_val_array_from_int(data, typecode, p, index, mp_obj_get_int(data, val_in));
    }
    public static void mp_binary_set_val_array_from_int(GlobalData* data, byte typecode, byte* p, long index, long val)
    {
        long align, size = mp_binary_get_size(data, (byte)'@', typecode, &align); mp_binary_set_int(data, size, 0, p + index * size, val);
    }
}
