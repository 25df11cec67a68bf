using System;
namespace CircuitPythonNative;
public unsafe struct mp_obj_str_it_t { public _mp_obj_type_t* type; public byte* str; public long cur; }
public static unsafe partial class Globals
{
    static void init_objects_str(GlobalData* data)
    {
        var s = &data->objstr; var m = &s->str_locals_dict_table;
        for (int i = 0; i < 2; i++)
        {
            var t = mp_init_type(data, &s->mp_type_str + i, i == 0 ? MP_QSTR_str : MP_QSTR_bytes);
            t->print = &str_print; t->make_new = &mp_obj_str_make_new; t->unary_op = &str_unary_op; t->binary_op = &mp_obj_str_binary_op;
            t->subscr = &str_subscr; t->getiter = &str_getiter;
            t->locals_dict = mp_init_fixed_dict(data, &s->str_locals_dict, m, 16);
        }
        var it = mp_init_type(data, &s->mp_type_str_it, MP_QSTR_iterator); it->getiter = &mp_identity_getiter; it->iternext = &str_it_iternext;
        long* q = stackalloc long[] { MP_QSTR_split, MP_QSTR_join, MP_QSTR_find, MP_QSTR_index, MP_QSTR_count, MP_QSTR_replace, MP_QSTR_startswith, MP_QSTR_endswith,
            MP_QSTR_strip, MP_QSTR_lstrip, MP_QSTR_rstrip, MP_QSTR_lower, MP_QSTR_upper, MP_QSTR_isspace, MP_QSTR_isalpha, MP_QSTR_isdigit };
        var f = stackalloc delegate*<GlobalData*, long, byte**, byte*>[] { &mp_obj_str_split, &str_join, &str_find, &str_index, &str_count, &str_replace,
            &str_startswith, &str_endswith, &str_strip, &str_lstrip, &str_rstrip, &str_lower, &str_upper, &str_isspace, &str_isalpha, &str_isdigit };
        for (int i = 0; i < 16; i++) init_method(data, m + i, &s->str_method_objs + i, q[i], f[i], "\x13\x22\x24\x24\x24\x34\x24\x24\x12\x12\x12\x11\x11\x11\x11\x11"u8[i]);
    }
    public static bool mp_obj_is_str_or_bytes(GlobalData* data, byte* o) { var t = mp_obj_get_type(data, o); return t == &data->objstr.mp_type_str || t == &data->objstr.mp_type_bytes; }
    static bool is_bytes(GlobalData* data, byte* o) => mp_obj_get_type(data, o) == &data->objstr.mp_type_bytes;
    static byte* str_alloc(GlobalData* data, _mp_obj_type_t* type, long len, byte** buf) { var o = m_new_obj<mp_obj_str_t>(data); *o = new mp_obj_str_t { type = type, len = len, data = *buf = m_new<byte>(data, len + 1) }; return (byte*)o; }
    static byte* str_arg(GlobalData* data, byte* arg, _mp_obj_type_t* type, long* len)
    {
        if (mp_obj_get_type(data, arg) != type) mp_raise_TypeError_varg(data, MP_ERROR_TEXT(data, "can't convert '%s' object to str implicitly"u8), (IntPtr)mp_obj_get_type_str(data, arg));
        return mp_obj_str_get_data(data, arg, len);
    }
    static byte* next_char(GlobalData* data, _mp_obj_type_t* type, byte* p) { for (p++; type != &data->objstr.mp_type_bytes && (*p & 0xC0) == 0x80; p++) { } return p; }
    public static byte* mp_obj_new_str_of_type(GlobalData* data, _mp_obj_type_t* type, byte* data_in, long len) { byte* buf, o = str_alloc(data, type, len, &buf); Buffer.MemoryCopy(data_in, buf, len, len); return o; }
    public static byte* mp_obj_new_str_copy(GlobalData* data, _mp_obj_type_t* type, byte* data_in, long len) => mp_obj_new_str_of_type(data, type, data_in, len);
    public static byte* mp_obj_new_str(GlobalData* data, byte* data_in, long len) { long q = qstr_find_strn(data, data_in, len); return q != MP_QSTRnull ? MP_OBJ_NEW_QSTR(q) : mp_obj_new_str_of_type(data, &data->objstr.mp_type_str, data_in, len); }
    public static byte* mp_obj_new_bytes(GlobalData* data, byte* data_in, long len) => mp_obj_new_str_of_type(data, &data->objstr.mp_type_bytes, data_in, len);
    public static byte* mp_obj_new_str_via_qstr(GlobalData* data, byte* data_in, long len) => MP_OBJ_NEW_QSTR(qstr_from_strn(data, data_in, len));
    public static byte* mp_obj_new_str_from_vstr(GlobalData* data, _mp_obj_type_t* type, vstr_t* vstr) { var o = mp_obj_new_str_of_type(data, type, vstr->buf, vstr->len); vstr_clear(data, vstr); return o; }
    public static byte* mp_obj_str_get_data(GlobalData* data, byte* self_in, long* len)
    {
        if (mp_obj_is_qstr(self_in)) return qstr_data(data, MP_OBJ_QSTR_VALUE(self_in), len);
        if (!mp_obj_is_str_or_bytes(data, self_in)) str_arg(data, self_in, null, len);
        var o = (mp_obj_str_t*)self_in; *len = o->len; return o->data;
    }
    public static byte* mp_obj_str_get_str(GlobalData* data, byte* self_in) { long len; return mp_obj_str_get_data(data, self_in, &len); }
    public static long mp_obj_str_get_qstr(GlobalData* data, byte* self_in) { long len; return mp_obj_is_qstr(self_in) ? MP_OBJ_QSTR_VALUE(self_in) : qstr_from_strn(data, mp_obj_str_get_data(data, self_in, &len), len); }
    public static byte* mp_obj_str_intern(GlobalData* data, byte* str) => MP_OBJ_NEW_QSTR(mp_obj_str_get_qstr(data, str));
    public static byte* mp_obj_str_intern_checked(GlobalData* data, byte* obj) { long len; str_arg(data, obj, &data->objstr.mp_type_str, &len); return mp_obj_str_intern(data, obj); }
    public static byte mp_obj_str_equal(GlobalData* data, byte* s1, byte* s2) { long l1, l2; byte* d1 = mp_obj_str_get_data(data, s1, &l1), d2 = mp_obj_str_get_data(data, s2, &l2); return (byte)(l1 == l2 && e.memcmp(d1, d2, l1) == 0 ? 1 : 0); }
    public static long str_offset_to_index(GlobalData* data, _mp_obj_type_t* type, byte* self_data, long self_len, long offset)
    {
        long n = offset;
        for (long i = 0; type != &data->objstr.mp_type_bytes && i < offset; i++) n -= (self_data[i] & 0xC0) == 0x80 ? 1 : 0;
        return n;
    }
    public static byte* str_index_to_ptr(GlobalData* data, _mp_obj_type_t* type, byte* self_data, long self_len, byte* index, byte is_slice)
    {
        byte* p = self_data;
        for (long i = mp_get_index(data, type, str_offset_to_index(data, type, self_data, self_len, self_len), index, is_slice); i > 0; i--) p = next_char(data, type, p);
        return p;
    }
    public static byte* find_subbytes(GlobalData* data, byte* haystack, long hlen, byte* needle, long nlen, int direction)
    {
        ReadOnlySpan<byte> h = new(haystack, (int)Math.Max(hlen, 0)), n = new(needle, (int)nlen); int i = hlen < nlen ? -1 : direction > 0 ? h.IndexOf(n) : h.LastIndexOf(n);
        return i < 0 ? null : haystack + i;
    }
    static void str_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        long len; byte* s = mp_obj_str_get_data(data, self_in, &len); bool b = is_bytes(data, self_in);
        if (b) mp_print_str(data, print, cstr("b"u8));
        if (b || kind is PRINT_REPR or PRINT_JSON) mp_str_print_quoted(data, print, s, len, (byte)(b ? 1 : kind == PRINT_JSON ? 2 : 0));
        else print->print_strn(data, print->data, s, len);
    }
    public static void mp_str_print_quoted(GlobalData* data, mp_print_t* print, byte* str_data, long str_len, byte is_bytes)
    {
        var text = new ReadOnlySpan<byte>(str_data, (int)str_len); byte q = (byte)(is_bytes < 2 && text.IndexOf((byte)'\'') >= 0 && text.IndexOf((byte)'"') < 0 || is_bytes == 2 ? '"' : '\'');
        print->print_strn(data, print->data, &q, 1);
        for (byte* p = str_data; p < str_data + str_len; p++)
        {
            byte c = *p; int k = "\n\r\t\b\f"u8.Slice(0, is_bytes == 2 ? 5 : 3).IndexOf(c);
            if (c == q || c == '\\' || k >= 0) mp_printf(data, print, cstr("\\%c"u8), k < 0 ? c : "nrtbf"u8[k]);
            else if (c >= 0x20 && (is_bytes == 2 || c < 0x7f) || c >= 0x80 && is_bytes == 0) print->print_strn(data, print->data, p, 1);
            else mp_printf(data, print, is_bytes == 2 ? cstr("\\u%04x"u8) : cstr("\\x%02x"u8), c);
        }
        print->print_strn(data, print->data, &q, 1);
    }
    public static void mp_str_print_json(GlobalData* data, mp_print_t* print, byte* str_data, long str_len) => mp_str_print_quoted(data, print, str_data, str_len, 2);
    public static byte* mp_obj_str_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        mp_arg_check_num(data, n_args, kw_args, 0, 3, 0); long len; byte* a = n_args > 0 ? args[0] : MP_OBJ_NEW_QSTR(MP_QSTR_), buf;
        if (n_args > 1) return mp_obj_new_str_of_type(data, type, mp_obj_str_get_data(data, a, &len), len);
        if (type == &data->objstr.mp_type_str) return object_to_str(data, a, PRINT_STR);
        if ((long)a < 0 && mp_obj_is_small_int(a)) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "negative count"u8));
        if (mp_obj_is_small_int(a)) return str_alloc(data, type, MP_OBJ_SMALL_INT_VALUE(a), &buf);
        vstr_t v; vstr_init(data, &v, 16);
        for (byte* iter = mp_getiter(data, a, null), item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;) vstr_add_byte(data, &v, (byte)mp_obj_get_int(data, item));
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    static byte* object_to_str(GlobalData* data, byte* o, int kind) { vstr_t v; mp_print_t print; vstr_init_print(data, &v, 16, &print); mp_obj_print_helper(data, &print, o, kind); return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &v); }
    public static long mp_obj_str_get_buffer(GlobalData* data, byte* self_in, mp_buffer_info_t* bufinfo, long flags) => throw new NotImplementedException();
    static byte* str_unary_op(GlobalData* data, int op, byte* self_in)
    {
        long len; byte* s = mp_obj_str_get_data(data, self_in, &len); var o = (mp_obj_str_t*)self_in;
        return op == MP_UNARY_OP_BOOL ? mp_obj_new_bool(data, len != 0) : op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(str_offset_to_index(data, mp_obj_get_type(data, self_in), s, len, len))
            : op != MP_UNARY_OP_HASH ? null : MP_OBJ_NEW_SMALL_INT(mp_obj_is_qstr(self_in) ? qstr_hash(data, MP_OBJ_QSTR_VALUE(self_in)) : o->hash != 0 ? o->hash : o->hash = qstr_compute_hash(data, s, len));
    }
    public static byte* mp_obj_str_binary_op(GlobalData* data, int op, byte* lhs_in, byte* rhs_in)
    {
        var type = mp_obj_get_type(data, lhs_in); long ll, rl, t = is_int(data, rhs_in) ? int_value(rhs_in) : -1; byte* l = mp_obj_str_get_data(data, lhs_in, &ll), r, buf, o;
        if (op == MP_BINARY_OP_MODULO) return str_modulo_format(data, lhs_in, rhs_in);
        if (op == MP_BINARY_OP_MULTIPLY && is_int(data, rhs_in)) { o = str_alloc(data, type, mp_seq_multiply_len(data, ll, t = Math.Max(t, 0)), &buf); mp_seq_multiply(data, l, 1, ll, t, buf); return o; }
        if (op == MP_BINARY_OP_CONTAINS && is_int(data, rhs_in) && is_bytes(data, lhs_in)) return mp_obj_new_bool(data, new ReadOnlySpan<byte>(l, (int)ll).IndexOf((byte)t) >= 0);
        if (mp_obj_get_type(data, rhs_in) != type) return null;
        r = mp_obj_str_get_data(data, rhs_in, &rl);
        if (op == MP_BINARY_OP_ADD) { o = str_alloc(data, type, ll + rl, &buf); Buffer.MemoryCopy(l, buf, ll, ll); Buffer.MemoryCopy(r, buf + ll, rl, rl); return o; }
        return op == MP_BINARY_OP_CONTAINS ? mp_obj_new_bool(data, find_subbytes(data, l, ll, r, rl, 1) != null) : op <= MP_BINARY_OP_NOT_EQUAL ? mp_obj_new_bool(data, mp_seq_cmp_bytes(data, op, l, ll, r, rl) != 0) : null;
    }
    static byte* str_subscr(GlobalData* data, byte* self_in, byte* index, byte* value)
    {
        var type = mp_obj_get_type(data, self_in); long len; byte* s = mp_obj_str_get_data(data, self_in, &len), p; mp_bound_slice_t b; vstr_t v;
        if (value != MP_OBJ_SENTINEL) return null;
        if (!mp_obj_is_type(index, &data->objslice.mp_type_slice))
        {
            return str_char_at(data, type, str_index_to_ptr(data, type, s, len, index, 0));
        }
        if (mp_obj_slice_indices(data, index, str_offset_to_index(data, type, s, len, len), &b)) { p = str_index_to_ptr(data, type, s, len, MP_OBJ_NEW_SMALL_INT(b.start), 1); return mp_obj_new_str_of_type(data, type, p, Math.Max(0, str_index_to_ptr(data, type, s, len, MP_OBJ_NEW_SMALL_INT(b.stop), 1) - p)); }
        vstr_init(data, &v, 16);
        for (long i = b.start; b.step > 0 ? i < b.stop : i > b.stop; i += b.step) { p = str_index_to_ptr(data, type, s, len, MP_OBJ_NEW_SMALL_INT(i), 1); vstr_add_strn(data, &v, p, next_char(data, type, p) - p); }
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    static byte* str_char_at(GlobalData* data, _mp_obj_type_t* type, byte* p) => type == &data->objstr.mp_type_bytes ? MP_OBJ_NEW_SMALL_INT(*p) : mp_obj_new_str(data, p, next_char(data, type, p) - p);
    static byte* str_getiter(GlobalData* data, byte* self_in, mp_obj_iter_buf_t* iter_buf) { var it = (mp_obj_str_it_t*)iter_buf; *it = new mp_obj_str_it_t { type = &data->objstr.mp_type_str_it, str = self_in }; return (byte*)it; }
    static byte* str_it_iternext(GlobalData* data, byte* self_in)
    {
        var it = (mp_obj_str_it_t*)self_in; var type = mp_obj_get_type(data, it->str); long len; byte* s = mp_obj_str_get_data(data, it->str, &len), p = s + it->cur;
        if (it->cur >= len) return MP_OBJ_STOP_ITERATION;
        it->cur = next_char(data, type, p) - s;
        return str_char_at(data, type, p);
    }
    static bool is_space(GlobalData* data, byte c) => unichar_isspace(data, c) != 0;
    public static byte* mp_obj_str_split(GlobalData* data, long n_args, byte** args)
    {
        var type = mp_obj_get_type(data, args[0]); long len, sl = 0, max = n_args > 2 ? mp_obj_get_int(data, args[2]) : -1;
        byte* lo = mp_obj_str_get_data(data, args[0], &len), hi = lo + len, sep = null, a = null, list = mp_obj_new_list(data, 0, null);
        if (n_args > 1 && args[1] != mp_const_none(data) && (sep = str_arg(data, args[1], type, &sl)) != null && sl == 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "empty separator"u8));
        for (long n = 0; ; n++)
        {
            while (sep == null && lo < hi && is_space(data, *lo)) lo++;
            if (sep == null && lo == hi) break;
            if (n == max || sep != null && (a = find_subbytes(data, lo, hi - lo, sep, sl, 1)) == null) { mp_obj_list_append(data, list, mp_obj_new_str_of_type(data, type, lo, hi - lo)); break; }
            if (sep == null) for (a = lo; a < hi && !is_space(data, *a); a++) { }
            mp_obj_list_append(data, list, mp_obj_new_str_of_type(data, type, lo, a - lo));
            lo = a + sl;
        }
        return list;
    }
    static byte* str_join(GlobalData* data, long n_args, byte** args)
    {
        var type = mp_obj_get_type(data, args[0]); long sl, len; byte* sep = mp_obj_str_get_data(data, args[0], &sl), iter = mp_getiter(data, args[1], null), item, s; vstr_t v; vstr_init(data, &v, 16);
        for (long n = 0; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION; n++) { s = str_arg(data, item, type, &len); vstr_add_strn(data, &v, sep, n > 0 ? sl : 0); vstr_add_strn(data, &v, s, len); }
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    static byte* str_finder(GlobalData* data, long n_args, byte** args, int kind)
    {
        var type = mp_obj_get_type(data, args[0]); long len, nl, n = 0; byte* s = mp_obj_str_get_data(data, args[0], &len), needle = str_arg(data, args[1], type, &nl), p, none = mp_const_none(data);
        byte* lo = n_args > 2 && args[2] != none ? str_index_to_ptr(data, type, s, len, args[2], 1) : s, hi = n_args > 3 && args[3] != none ? str_index_to_ptr(data, type, s, len, args[3], 1) : s + len;
        if (kind > 2) return mp_obj_new_bool(data, hi - lo >= nl && e.memcmp(kind == 4 ? hi - nl : lo, needle, nl) == 0);
        if (kind == 2 && nl == 0) return MP_OBJ_NEW_SMALL_INT(hi < lo ? 0 : str_offset_to_index(data, type, lo, hi - lo, hi - lo) + 1);
        for (; kind == 2 && (p = find_subbytes(data, lo, hi - lo, needle, nl, 1)) != null; lo = p + nl) n++;
        if (kind == 2) return MP_OBJ_NEW_SMALL_INT(n);
        p = find_subbytes(data, lo, hi - lo, needle, nl, 1);
        if (p == null && kind > 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "substring not found"u8));
        return MP_OBJ_NEW_SMALL_INT(p == null ? -1 : str_offset_to_index(data, type, s, len, p - s));
    }
    static byte* str_find(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 0);
    static byte* str_index(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 1);
    static byte* str_count(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 2);
    static byte* str_startswith(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 3);
    static byte* str_endswith(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 4);
    static byte* str_replace(GlobalData* data, long n_args, byte** args)
    {
        var type = mp_obj_get_type(data, args[0]); long len, ol, nl, max = n_args > 3 ? mp_obj_get_int(data, args[3]) : -1; vstr_t v;
        byte* lo = mp_obj_str_get_data(data, args[0], &len), top = lo + len, old = str_arg(data, args[1], type, &ol), rep = str_arg(data, args[2], type, &nl), p; vstr_init(data, &v, len);
        for (long n = 0; n != max && (p = find_subbytes(data, lo, top - lo, old, ol, 1)) != null; n++)
        {
            vstr_add_strn(data, &v, lo, p - lo); vstr_add_strn(data, &v, rep, nl); lo = p + ol;
            if (ol == 0 && p == top) break;
            if (ol == 0) { lo = next_char(data, type, p); vstr_add_strn(data, &v, p, lo - p); }
        }
        vstr_add_strn(data, &v, lo, top - lo);
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    static byte* str_strip_sides(GlobalData* data, long n_args, byte** args, int sides)
    {
        var type = mp_obj_get_type(data, args[0]); long len, cl = 0;
        byte* lo = mp_obj_str_get_data(data, args[0], &len), hi = lo + len, chars = n_args > 1 && args[1] != mp_const_none(data) ? str_arg(data, args[1], type, &cl) : null;
        var set = new ReadOnlySpan<byte>(chars, (int)cl);
        for (; (sides & 1) != 0 && lo < hi && (chars == null ? is_space(data, *lo) : set.IndexOf(*lo) >= 0); lo++) { }
        for (; (sides & 2) != 0 && hi > lo && (chars == null ? is_space(data, hi[-1]) : set.IndexOf(hi[-1]) >= 0); hi--) { }
        return mp_obj_new_str_of_type(data, type, lo, hi - lo);
    }
    static byte* str_strip(GlobalData* data, long n, byte** a) => str_strip_sides(data, n, a, 3);
    static byte* str_lstrip(GlobalData* data, long n, byte** a) => str_strip_sides(data, n, a, 1);
    static byte* str_rstrip(GlobalData* data, long n, byte** a) => str_strip_sides(data, n, a, 2);
    static byte* str_chars(GlobalData* data, byte* self_in, int kind)
    {
        long len; byte* s = mp_obj_str_get_data(data, self_in, &len), buf = null, r = kind > 2 ? str_alloc(data, mp_obj_get_type(data, self_in), len, &buf) : null; bool all = len > 0;
        for (long i = 0; i < len; i++)
        {
            int c = s[i];
            if (kind > 2) buf[i] = (byte)(kind == 3 ? unichar_tolower(data, c) : unichar_toupper(data, c));
            else all &= (kind switch { 0 => unichar_isspace(data, c), 1 => unichar_isalpha(data, c), _ => unichar_isdigit(data, c) }) != 0;
        }
        return r != null ? r : mp_obj_new_bool(data, all);
    }
    static byte* str_isspace(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 0);
    static byte* str_isalpha(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 1);
    static byte* str_isdigit(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 2);
    static byte* str_lower(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 3);
    static byte* str_upper(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 4);
}
