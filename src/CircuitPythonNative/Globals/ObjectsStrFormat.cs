using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void format_field(GlobalData* data, mp_print_t* print, byte* value, byte** q, byte* end)
    {
        byte* p = *q, s = stackalloc byte[4]; int flags = 0, type = 0; long f, len, width = 0;
        for (; p < end && (f = "-+ \u0001#\u00010"u8.IndexOf(*p)) >= 0; p++) flags |= 1 << (int)f;
        for (; p < end && *p >= '0' && *p <= '9'; p++) width = width * 10 + *p - '0';
        if (p < end) type = *p++ == 'i' ? 'd' : p[-1];
        *q = p; bool num = type is 'd' or 'x' or 'X' or 'o';
        byte fill = (byte)(num && (flags & 65) == 64 ? '0' : ' ');
        if (num) { mp_print_mp_int(data, print, value, type switch { 'x' or 'X' => 16, 'o' => 8, _ => 10 }, type == 'X' ? 'A' : 'a', flags, fill, (int)width, 0); return; }
        if (type == 'c' && !mp_obj_is_str_or_bytes(data, value)) len = unichar_to_utf8(data, (int)mp_obj_get_int(data, value), s);
        else
        {
            if (type is not ('s' or 'r' or 'c')) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "bad format string"u8));
            s = mp_obj_str_get_data(data, type == 'r' || !mp_obj_is_str_or_bytes(data, value) || is_bytes(data, value) ? object_to_str(data, value, type == 'r' ? PRINT_REPR : PRINT_STR) : value, &len);
        }
        mp_print_strn(data, print, s, len, flags, fill, (int)width);
    }
    static byte* str_modulo_format(GlobalData* data, byte* pattern, byte* args)
    {
        long len, n = 1, next = 0; byte* p = mp_obj_str_get_data(data, pattern, &len), top = p + len; byte** items = &args;
        if (mp_obj_is_type(args, &data->objtuple.mp_type_tuple)) mp_obj_tuple_get(data, args, &n, &items);
        vstr_t v; mp_print_t print; vstr_init_print(data, &v, len + 16, &print);
        for (; p < top; p++)
        {
            if (*p != '%' || ++p < top && *p == '%') { vstr_add_byte(data, &v, *p); continue; }
            if (next >= n) mp_raise_TypeError(data, MP_ERROR_TEXT(data, "not enough arguments for format string"u8));
            format_field(data, &print, items[next++], &p, top); p--;
        }
        if (next < n) mp_raise_TypeError(data, MP_ERROR_TEXT(data, "not all arguments converted during string formatting"u8));
        return mp_obj_new_str_from_vstr(data, mp_obj_get_type(data, pattern), &v);
    }
    public static byte* mp_obj_str_format(GlobalData* data, long n_args, byte** args, mp_map_t* kwargs) => throw new NotImplementedException();
}
