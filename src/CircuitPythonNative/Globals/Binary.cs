/*
 * Converts integers and object pointers to and from packed byte buffers, following a struct type
 * character and a value typecode. mp_binary_get_size maps a typecode to its byte size and
 * alignment. binary_advance aligns the cursor and moves it past one value, which lets repeated get
 * or set calls walk a packed struct. mp_binary_get_int and mp_binary_set_int do the byte-order and
 * sign work. The array variants always use native '@' layout at index times size.
 */
namespace CircuitPythonNative;
/// Struct type '@' native (aligned), '&lt;' '=' little-, '&gt;' '!' big-endian.
public static unsafe partial class Globals
{
    public static long mp_binary_get_size(GlobalData* data, byte struct_type, byte val_type, long* palign)
    {
        // The typecode's position in this list selects its size digit below; an unknown code
        // raises ValueError.
        int i = "bBhHiIlLqQPO"u8.IndexOf(val_type);
        if (i < 0) mp_raise_ValueError(data, translate(data, &data->binary._str));
        // The size is 1 shifted by the digit at the same position. For example, 'h' sits at index
        // 2, its digit is '1', and the size is 2. 'l' and 'L' become 4 bytes except in native
        // mode. Only native mode aligns to the size; every other mode packs at alignment 1.
        long size = i is 6 or 7 && struct_type != '@' ? 4 : 1 << "001122333333"[i] - '0'; *palign = struct_type == '@' ? size : 1;
        return size;
    }
    static byte* binary_advance(GlobalData* data, byte struct_type, byte val_type, byte** ptr, long* size, out byte big)
    {
        // Rounds the cursor up to a multiple of align, which is always a power of two here; for
        // example, address 0x1003 with align 4 becomes 0x1004. The cursor is then left just past
        // the value.
        long align; *size = mp_binary_get_size(data, struct_type, val_type, &align); byte* p = (byte*)(((long)*ptr + align - 1) & -align); *ptr = p + *size;
        // Only '>' and '!' read big-endian; '@', '<' and '=' are all handled as little-endian.
        big = (byte)(struct_type is (byte)'>' or (byte)'!' ? 1 : 0); return p;
    }
    public static byte* mp_binary_get_val_array(GlobalData* data, byte typecode, byte* p, long index) { long a; p += index * mp_binary_get_size(data, (byte)'@', typecode, &a); return mp_binary_get_val(data, (byte)'@', typecode, &p); }
    public static long mp_binary_get_int(GlobalData* data, long size, byte is_signed, byte big_endian, byte* src)
    {
        long v = 0;
        // Bytes are accumulated most significant first; for little-endian the source is read from
        // the end. For example, size 2 with bytes 34 12 gives 0x1234.
        for (long i = 0; i < size; i++) v = v << 8 | src[big_endian != 0 ? i : size - 1 - i];
        // Sign extension applies below 8 bytes. For example, size 1 with value 0xFF has its top
        // bit set, so the result is 255 - 256 = -1.
        return is_signed != 0 && size < 8 && (v >> (int)(size * 8 - 1) & 1) != 0 ? v - (1L << (int)(size * 8)) : v;
    }
    public static byte* mp_binary_get_val(GlobalData* data, byte struct_type, byte val_type, byte** ptr)
    {
        long size; byte* p = binary_advance(data, struct_type, val_type, ptr, &size, out var big);
        if (val_type == 'O') return *(byte**)p;
        // Lowercase typecodes are signed; uppercase codes and 'P' are read as unsigned.
        long v = mp_binary_get_int(data, size, (byte)(val_type >= 'a' ? 1 : 0), big, p);
        return val_type >= 'a' ? mp_obj_new_int(data, v) : mp_obj_new_int_from_uint(data, v);
    }
    /// <summary>
    /// Byte i holds bits 8i and up, stored at i for little-endian or mirrored for big-endian. Bytes
    /// beyond the eighth are filled with the sign, giving 0x00 or 0xFF.
    /// </summary>
    public static void mp_binary_set_int(GlobalData* data, long val_sz, byte big_endian, byte* dest, long val) { for (long i = 0; i < val_sz; i++) dest[big_endian != 0 ? val_sz - 1 - i : i] = (byte)(i < 8 ? val >> (int)(i * 8) : val >> 63); }
    public static void mp_binary_set_val(GlobalData* data, byte struct_type, byte val_type, byte* val_in, byte** ptr)
    {
        long size; byte* p = binary_advance(data, struct_type, val_type, ptr, &size, out var big);
        if (val_type == 'O') *(byte**)p = val_in; else mp_binary_set_int(data, size, big, p, mp_obj_get_int(data, val_in));
    }
    public static void mp_binary_set_val_array(GlobalData* data, byte typecode, byte* p, long index, byte* val_in) { long a; p += index * mp_binary_get_size(data, (byte)'@', typecode, &a); mp_binary_set_val(data, (byte)'@', typecode, val_in, &p); }
    /// <summary>
    /// Writes little-endian at p + index * size directly, without passing through binary_advance.
    /// </summary>
    public static void mp_binary_set_val_array_from_int(GlobalData* data, byte typecode, byte* p, long index, long val) { long a, n = mp_binary_get_size(data, (byte)'@', typecode, &a); mp_binary_set_int(data, n, 0, p + index * n, val); }
}
