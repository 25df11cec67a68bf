using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  static ReadOnlySpan<byte> base64_digits => "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/"u8;
  static byte* binascii_input(GlobalData* data, byte* o, long* len, vstr_t* v) { var p = mp_obj_str_get_data(data, o, len); vstr_init(data, v, 3 * *len + 8); return p; }
  static byte* binascii_result(GlobalData* data, vstr_t* v) => mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_bytes, v);
  public static byte* mod_binascii_hexlify(GlobalData* data, long n_args, byte** args) {
    long len, sep_len = 0; vstr_t v; byte* input = binascii_input(data, args[0], &len, &v), sep = n_args > 1 ? mp_obj_str_get_data(data, args[1], &sep_len) : null;
    for (long i = 0; i < len; i++) {
      if (i > 0 && sep_len > 0) vstr_add_byte(data, &v, *sep);
      vstr_add_byte(data, &v, "0123456789abcdef"u8[input[i] >> 4]); vstr_add_byte(data, &v, "0123456789abcdef"u8[input[i] & 15]);
    }
    return binascii_result(data, &v);
  }
  public static byte* mod_binascii_unhexlify(GlobalData* data, byte* data_in) {
    long len; vstr_t v; var input = binascii_input(data, data_in, &len, &v);
    if (len % 2 != 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "odd-length string"u8));
    for (long i = 0; i < len; i += 2) vstr_add_byte(data, &v, (byte)(hex_digit_value(data, input[i]) * 16 + hex_digit_value(data, input[i + 1])));
    return binascii_result(data, &v);
  }
  /// Regroups bytes into base64 digits or back; returns the bits left over.
  static int base64_regroup(GlobalData* data, vstr_t* v, byte* p, long len, bool encode, int* bits) {
    int n = 0, from = encode ? 8 : 6, to = 14 - from;
    for (long i = 0, x; i < len && (encode || p[i] != '='); i++)
      if ((x = encode ? p[i] : base64_digits.IndexOf(p[i])) >= 0)
        for (*bits = *bits << from | (int)x, n += from; n >= to;) { var y = *bits >> (n -= to) & (1 << to) - 1; vstr_add_byte(data, v, encode ? base64_digits[y] : (byte)y); }
    return n;
  }
  public static byte* mod_binascii_a2b_base64(GlobalData* data, byte* data_in) {
    long len; vstr_t v; int bits = 0, pad = 0; var p = binascii_input(data, data_in, &len, &v); var n = base64_regroup(data, &v, p, len, false, &bits);
    for (long i = 0; i < len; i++) pad += p[i] == '=' ? 1 : 0;
    if (n == 6 || pad < n / 2) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "incorrect padding"u8));
    return binascii_result(data, &v);
  }
  public static byte* mod_binascii_b2a_base64(GlobalData* data, byte* data_in) {
    long len; vstr_t v; int bits = 0; var p = binascii_input(data, data_in, &len, &v); var n = base64_regroup(data, &v, p, len, true, &bits);
    if (n > 0) vstr_add_byte(data, &v, base64_digits[bits << (6 - n) & 63]);
    while (v.len % 4 != 0) vstr_add_byte(data, &v, (byte)'=');
    vstr_add_byte(data, &v, (byte)'\n'); return binascii_result(data, &v);
  }
}
