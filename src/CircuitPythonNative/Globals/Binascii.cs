using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static byte* mod_binascii_hexlify(GlobalData* data, long n_args, byte** args)
    {
        long len, sep_len = 0;
        byte* input = mp_obj_str_get_data(data, args[0], &len), sep = n_args > 1 ? mp_obj_str_get_data(data, args[1], &sep_len) : null;
        vstr_t v;
        vstr_init(data, &v, 3 * len);
        for (long i = 0; i < len; i++)
        {
            if (i > 0 && sep_len > 0) vstr_add_byte(data, &v, *sep);
            vstr_add_byte(data, &v, "0123456789abcdef"u8[input[i] >> 4]);
            vstr_add_byte(data, &v, "0123456789abcdef"u8[input[i] & 15]);
        }
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_bytes, &v);
    }
    public static byte* mod_binascii_unhexlify(GlobalData* data, byte* data_in)
    {
        long len;
        var input = mp_obj_str_get_data(data, data_in, &len);
        if (len % 2 != 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "odd-length string"u8));
        vstr_t v;
        vstr_init(data, &v, len / 2);
        for (long i = 0; i < len; i += 2) vstr_add_byte(data, &v, (byte)(hex_digit_value(data, input[i]) * 16 + hex_digit_value(data, input[i + 1])));
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_bytes, &v);
    }
    public static byte* mod_binascii_a2b_base64(GlobalData* data, byte* data_in)
    {
        long len;
        var input = mp_obj_str_get_data(data, data_in, &len);
        vstr_t v;
        vstr_init(data, &v, len);
        int bits = 0, count = 0, padding = 0;
        for (long i = 0; i < len; i++)
        {
            var k = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/"u8.IndexOf(input[i]);
            padding += input[i] == '=' ? 1 : 0;
            if (k < 0 || padding > 0) continue;
            bits = bits << 6 | k;
            if (++count % 4 == 0) for (var s = 16; s >= 0; s -= 8) vstr_add_byte(data, &v, (byte)(bits >> s));
        }
        var rest = count % 4;
        if (rest == 1 || (rest > 0 && rest + padding < 4)) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "incorrect padding"u8));
        bits <<= 6 * (4 - rest);
        for (var s = 16; s > 24 - 8 * rest; s -= 8) vstr_add_byte(data, &v, (byte)(bits >> s));
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_bytes, &v);
    }
    public static byte* mod_binascii_b2a_base64(GlobalData* data, byte* data_in)
    {
        long len;
        var input = mp_obj_str_get_data(data, data_in, &len);
        vstr_t v;
        vstr_init(data, &v, len * 4 / 3 + 5);
        for (long i = 0; i < len; i += 3)
        {
            long n = len - i < 3 ? len - i : 3, bits = input[i] << 16 | (n > 1 ? input[i + 1] << 8 : 0) | (n > 2 ? input[i + 2] : 0);
            for (var k = 0; k < 4; k++) vstr_add_byte(data, &v, k <= n ? "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/"u8[(int)(bits >> (18 - 6 * k)) & 63] : (byte)'=');
        }
        vstr_add_byte(data, &v, (byte)'\n');
        return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_bytes, &v);
    }
}
