/*
 * Implements the Python str and bytes types: their construction, printing, operators, indexing,
 * iteration and string methods. init_objects_str fills one shared method table and wires the same
 * handlers into both type objects, which sit next to each other in memory with bytes right after
 * str. Each operation first resolves its object to a data pointer and a byte length through
 * mp_obj_str_get_data, whether the object is an interned qstr or a heap object. For str, character
 * positions count UTF-8 code points by skipping continuation bytes, so indexes are turned into
 * byte pointers by walking from the start. Results are usually built in a vstr and turned into a
 * new object of the receiver's type.
 */
namespace CircuitPythonNative;
/// <summary>
/// Iterator state held in the caller's iter buffer; cur is the byte offset of the next character,
/// not a character count.
/// </summary>
public unsafe struct mp_obj_str_it_t { public _mp_obj_type_t* type; public delegate*<GlobalData*, byte*, byte*> iternext; public byte* str; public long cur; }
/// str and bytes: a heap mp_obj_str_t (text NUL-terminated) or, for str, a qstr.
public static unsafe partial class Globals
{
    static void init_objects_str(GlobalData* data)
    {
        var s = &data->objstr; var m = &s->str_locals_dict_table;
        // The method table is shared by both types. Entry 0, decode, and entry 23, encode, both
        // point to str_encode, which converts to the opposite type.
        init_locals(data, &s->mp_type_bytes, &s->bytes_locals_dict, (long*)m, (long*)&s->str_method_objs, "decode split rsplit join find rfind index rindex count replace startswith endswith strip lstrip rstrip lower upper isspace isalpha isdigit isupper islower format encode",
            [0x31, 0x31, 0x31, 0x22, 0x42, 0x42, 0x42, 0x42, 0x42, 0x43, 0x42, 0x42, 0x21, 0x21, 0x21, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0, 0x31], [&str_encode, &mp_obj_str_split, &str_rsplit, &str_join,
            &str_find, &str_rfind, &str_index, &str_rindex, &str_count, &str_replace, &str_startswith, &str_endswith, &str_strip, &str_lstrip, &str_rstrip, &str_lower, &str_upper,
            &str_isspace, &str_isalpha, &str_isdigit, &str_isupper, &str_islower, null, &str_encode]);
        // The format slot is left null in the table above and filled separately here, because
        // mp_obj_str_format takes a keyword map as well as positional arguments.
        fun_var(data, &s->str_method_objs + 22, 1, 255, (delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&mp_obj_str_format, 1);
        for (int i = 0; i < 2; i++)
        {
            var t = mp_init_type(data, &s->mp_type_str + i, i == 0 ? MP_QSTR_str : MP_QSTR_bytes);
            t->print = &str_print; t->make_new = &mp_obj_str_make_new; t->unary_op = &str_unary_op; t->binary_op = &mp_obj_str_binary_op;
            t->subscr = &str_subscr; t->getiter = &str_getiter; t->buffer_p = &mp_obj_str_get_buffer;
            // Each type sees a different window of the shared table. For str, i = 0 starts at
            // entry 1 and takes 23 entries, from split to encode. For bytes, i = 1 starts at entry
            // 0 and takes 22 entries, from decode to format. So str has no decode and bytes has no
            // encode.
            t->locals_dict = mp_init_fixed_dict(data, &s->str_locals_dict + i, m + 1 - i, 23 - i);
        }
    }
    /// bytes follows str.
    public static bool mp_obj_is_str_or_bytes(GlobalData* data, byte* o) => (ulong)(mp_obj_get_type(data, o) - &data->objstr.mp_type_str) < 2;
    static bool is_bytes(GlobalData* data, byte* o) => dotnet_obj_is_bytes(data, o) != 0;
    /// <summary>
    /// Reserves len + 1 bytes and returns the writable buffer through buf, so the caller can fill
    /// the new object directly.
    /// </summary>
    static byte* str_alloc(GlobalData* data, _mp_obj_type_t* type, long len, byte** buf) { var o = m_new_obj<mp_obj_str_t>(data); *o = new() { type = type, len = len, data = *buf = m_new<byte>(data, len + 1) }; return (byte*)o; }
    static byte* str_arg(GlobalData* data, byte* arg, _mp_obj_type_t* type, long* len)
    {
        // mp_obj_str_get_data passes a null type here, so that objects which are neither str nor
        // bytes are reported through this message.
        if (mp_obj_get_type(data, arg) != type) raise_for_type(data, "can't convert '%s' object to str implicitly"u8, arg);
        return mp_obj_str_get_data(data, arg, len);
    }
    /// <summary>
    /// Steps past one character. For bytes that is one byte. For str it also skips bytes of the
    /// form 10xxxxxx; for example, from C3 in "é" (C3 A9) it lands after A9.
    /// </summary>
    static byte* next_char(GlobalData* data, _mp_obj_type_t* type, byte* p) { for (p++; type != &data->objstr.mp_type_bytes && (*p & 0xC0) == 0x80; p++) { } return p; }
    public static byte* mp_obj_new_str_of_type(GlobalData* data, _mp_obj_type_t* type, byte* data_in, long len) { byte* buf, o = str_alloc(data, type, len, &buf); Buffer.MemoryCopy(data_in, buf, len, len); return o; }
    public static byte* mp_obj_new_str_copy(GlobalData* data, _mp_obj_type_t* type, byte* data_in, long len) => mp_obj_new_str_of_type(data, type, data_in, len);
    /// <summary>
    /// Reuses an existing qstr when the text is already interned, and otherwise allocates a heap
    /// str. mp_obj_new_str_via_qstr below always interns.
    /// </summary>
    public static byte* mp_obj_new_str(GlobalData* data, byte* data_in, long len) { long q = qstr_find_strn(data, data_in, len); return q != MP_QSTRnull ? MP_OBJ_NEW_QSTR(q) : mp_obj_new_str_of_type(data, &data->objstr.mp_type_str, data_in, len); }
    public static byte* mp_obj_new_bytes(GlobalData* data, byte* data_in, long len) => mp_obj_new_str_of_type(data, &data->objstr.mp_type_bytes, data_in, len);
    public static byte* mp_obj_new_str_via_qstr(GlobalData* data, byte* data_in, long len) => MP_OBJ_NEW_QSTR(qstr_from_strn(data, data_in, len));
    /// <summary>
    /// The vstr is cleared after its contents are copied, so callers must not use it afterwards.
    /// </summary>
    public static byte* mp_obj_new_str_from_vstr(GlobalData* data, _mp_obj_type_t* type, vstr_t* vstr) { var o = mp_obj_new_str_of_type(data, type, vstr->buf, vstr->len); vstr_clear(data, vstr); return o; }
    public static byte* mp_obj_str_get_data(GlobalData* data, byte* self_in, long* len)
    {
        // Interned strings carry no heap object, so their bytes and length come from the qstr
        // pool.
        if (mp_obj_is_qstr(self_in)) return qstr_data(data, MP_OBJ_QSTR_VALUE(self_in), len);
        if (!mp_obj_is_str_or_bytes(data, self_in)) str_arg(data, self_in, null, len);
        var o = (mp_obj_str_t*)self_in; *len = o->len; return o->data;
    }
    public static byte* mp_obj_str_get_str(GlobalData* data, byte* self_in) { long len; return mp_obj_str_get_data(data, self_in, &len); }
    /// <summary>
    /// Interns heap strings on demand, so the result can always be used as a qstr.
    /// </summary>
    public static long mp_obj_str_get_qstr(GlobalData* data, byte* self_in) { long len; return mp_obj_is_qstr(self_in) ? MP_OBJ_QSTR_VALUE(self_in) : qstr_from_strn(data, mp_obj_str_get_data(data, self_in, &len), len); }
    public static byte* mp_obj_str_intern(GlobalData* data, byte* str) => MP_OBJ_NEW_QSTR(mp_obj_str_get_qstr(data, str));
    /// <summary>
    /// Only exact str is accepted, so bytes and other objects raise before interning.
    /// </summary>
    public static byte* mp_obj_str_intern_checked(GlobalData* data, byte* obj) { long len; str_arg(data, obj, &data->objstr.mp_type_str, &len); return mp_obj_str_intern(data, obj); }
    public static byte mp_obj_str_equal(GlobalData* data, byte* s1, byte* s2) { long l1, l2; return mp_seq_cmp_bytes(data, MP_BINARY_OP_EQUAL, mp_obj_str_get_data(data, s1, &l1), l1, mp_obj_str_get_data(data, s2, &l2), l2); }
    public static long str_offset_to_index(GlobalData* data, _mp_obj_type_t* type, byte* self_data, long self_len, long offset)
    {
        // Counts back from offset and subtracts one for each continuation byte. For example, "aé"
        // is 61 C3 A9, so byte offset 3 becomes character index 2. For bytes the offset is
        // returned unchanged.
        for (long i = offset; type != &data->objstr.mp_type_bytes && --i >= 0;) offset -= (self_data[i] & 0xC0) == 0x80 ? 1 : 0;
        return offset;
    }
    public static byte* str_index_to_ptr(GlobalData* data, _mp_obj_type_t* type, byte* self_data, long self_len, byte* index, byte is_slice)
    {
        byte* p = self_data;
        // The character length is computed first so that mp_get_index can resolve negative or
        // slice-style indexes. The pointer is then advanced one character at a time, so each call
        // walks from the start of the data.
        for (long i = mp_get_index(data, type, str_offset_to_index(data, type, self_data, self_len, self_len), index, is_slice); i > 0; i--) p = next_char(data, type, p);
        return p;
    }
    public static byte* find_subbytes(GlobalData* data, byte* haystack, long hlen, byte* needle, long nlen, int direction)
    {
        // This guard also catches a negative hlen, which occurs when an end pointer lies before
        // the start. Such input never reaches the span constructor.
        if (hlen < nlen) return null;
        ReadOnlySpan<byte> h = new(haystack, (int)hlen), n = new(needle, (int)nlen); int i = direction > 0 ? h.IndexOf(n) : h.LastIndexOf(n);
        return i < 0 ? null : haystack + i;
    }
    static void str_print(GlobalData* data, mp_print_t* print, byte* self_in, int kind)
    {
        long len; byte* s = mp_obj_str_get_data(data, self_in, &len); bool b = is_bytes(data, self_in);
        if (b) mp_print_str(data, print, cstr("b"u8));
        // bytes is always quoted. str is quoted only for repr and JSON; plain str() output is
        // written raw.
        if (b || kind is PRINT_REPR or PRINT_JSON) mp_str_print_quoted(data, print, s, len, (byte)(b ? 1 : kind == PRINT_JSON ? 2 : 0));
        else print->print_strn(data, print->data, s, len);
    }
    /// is_bytes 2: JSON.
    public static void mp_str_print_quoted(GlobalData* data, mp_print_t* print, byte* str_data, long str_len, byte is_bytes)
    {
        // Double quotes are used when the text has a single quote but no double quote, and always
        // for JSON. For example, repr of it's prints "it's" without escaping.
        var text = new ReadOnlySpan<byte>(str_data, (int)str_len); byte q = (byte)(text.Contains((byte)'\'') && !text.Contains((byte)'"') || is_bytes == 2 ? '"' : '\'');
        print->print_strn(data, print->data, &q, 1);
        for (byte* p = str_data; p < str_data + str_len; p++)
        {
            // JSON escapes all five control letters. Other modes use only \n, \r and \t; backspace
            // and form feed fall through to hex escapes.
            byte c = *p; int k = "\n\r\t\b\f"u8[..(is_bytes == 2 ? 5 : 3)].IndexOf(c);
            // Bytes below 0x20 are printed as hex escapes, and so is 0x7F outside JSON. Bytes of
            // 0x80 and above are printed raw for str and JSON, so UTF-8 passes through. For bytes
            // they become \xNN; for example, b'\x80' stays escaped.
            if (c == q || c == '\\' || k >= 0) mp_printf(data, print, cstr("\\%c"u8), k < 0 ? c : "nrtbf"u8[k]);
            else if (c >= 0x20 && (is_bytes == 2 || c < 0x7f) || c >= 0x80 && is_bytes == 0) print->print_strn(data, print->data, p, 1);
            else mp_printf(data, print, cstr(is_bytes == 2 ? "\\u%04x"u8 : "\\x%02x"u8), c);
        }
        print->print_strn(data, print->data, &q, 1);
    }
    public static void mp_str_print_json(GlobalData* data, mp_print_t* print, byte* str_data, long str_len) => mp_str_print_quoted(data, print, str_data, str_len, 2);
    public static byte* mp_obj_str_make_new(GlobalData* data, _mp_obj_type_t* type, long n_args, byte** args, mp_map_t* kw_args)
    {
        // With no arguments, the source is the empty qstr.
        mp_arg_check_num(data, n_args, kw_args, 0, 3, 0); long len; byte* a = n_args > 0 ? args[0] : MP_OBJ_NEW_QSTR(MP_QSTR_), buf;
        // When an encoding argument is given, the data of the first argument is copied unchanged
        // into the requested type, so it must already be str or bytes.
        if (n_args > 1) return mp_obj_new_str_of_type(data, type, mp_obj_str_get_data(data, a, &len), len);
        if (type == &data->objstr.mp_type_str) return object_to_str(data, a, PRINT_STR);
        // bytes(n) allocates n bytes; a negative count raises ValueError.
        if (mp_obj_is_small_int(a)) return (long)a < 0 ? value_error(data, "negative count"u8) : str_alloc(data, type, MP_OBJ_SMALL_INT_VALUE(a), &buf);
        vstr_t v; vstr_init(data, &v, 16);
        // Each iterated item is converted to an int and truncated to its low byte, so 256 is
        // stored as 0.
        for (byte* iter = mp_getiter(data, a, null), item; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION;) vstr_add_byte(data, &v, (byte)mp_obj_get_int(data, item));
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    static byte* object_to_str(GlobalData* data, byte* o, int kind) { vstr_t v; mp_print_t print; vstr_init_print(data, &v, 16, &print); mp_obj_print_helper(data, &print, o, kind); return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &v); }
    public static long mp_obj_str_get_buffer(GlobalData* data, byte* self_in, mp_buffer_info_t* bufinfo, long flags) { bufinfo->buf = mp_obj_str_get_data(data, self_in, &bufinfo->len); bufinfo->typecode = 'B'; return flags & 2; }
    static byte* str_unary_op(GlobalData* data, int op, byte* self_in)
    {
        long len; byte* s = mp_obj_str_get_data(data, self_in, &len);
        // The length is reported in characters, not bytes. Unary operators other than len and hash
        // return null.
        return op == MP_UNARY_OP_LEN ? MP_OBJ_NEW_SMALL_INT(str_offset_to_index(data, mp_obj_get_type(data, self_in), s, len, len))
            : op == MP_UNARY_OP_HASH ? MP_OBJ_NEW_SMALL_INT(qstr_compute_hash(data, s, len)) : null;
    }
    public static byte* mp_obj_str_binary_op(GlobalData* data, int op, byte* lhs_in, byte* rhs_in)
    {
        var type = mp_obj_get_type(data, lhs_in); long ll, rl, t; byte* l = mp_obj_str_get_data(data, lhs_in, &ll), r, buf, o;
        if (op == MP_BINARY_OP_MODULO) return str_modulo_format(data, lhs_in, rhs_in);
        // Repetition is checked before the type test below, so "ab" * 3 works. A negative count is
        // clamped to 0, which gives an empty result.
        if (op == MP_BINARY_OP_MULTIPLY && mp_obj_get_int_maybe(data, rhs_in, &t) != 0) { o = str_alloc(data, type, mp_seq_multiply_len(data, ll, t = Math.Max(t, 0)), &buf); mp_seq_multiply(data, l, 1, ll, t, buf); return o; }
        // Any other operator needs a right operand of exactly the same type, so str + bytes
        // returns null here.
        if (mp_obj_get_type(data, rhs_in) != type) return null;
        r = mp_obj_str_get_data(data, rhs_in, &rl);
        if (op == MP_BINARY_OP_ADD) { o = str_alloc(data, type, ll + rl, &buf); Buffer.MemoryCopy(l, buf, ll, ll); Buffer.MemoryCopy(r, buf + ll, rl, rl); return o; }
        // The comparison operators are handled only up to MP_BINARY_OP_NOT_EQUAL; other operators
        // return null.
        return op == MP_BINARY_OP_CONTAINS ? mp_obj_new_bool(data, find_subbytes(data, l, ll, r, rl, 1) != null) : op <= MP_BINARY_OP_NOT_EQUAL ? mp_obj_new_bool(data, mp_seq_cmp_bytes(data, op, l, ll, r, rl) != 0) : null;
    }
    /// Appends pieces of k characters: all at once for step 1.
    static byte* str_subscr(GlobalData* data, byte* self_in, byte* index, byte* value)
    {
        var type = mp_obj_get_type(data, self_in); long len, k; byte* s = mp_obj_str_get_data(data, self_in, &len), p; mp_bound_slice_t b; vstr_t v;
        // Store and delete through subscripts are unsupported, so null is returned.
        if (value != MP_OBJ_SENTINEL) return null;
        if (!mp_obj_is_type(index, &data->objslice.mp_type_slice)) return str_char_at(data, type, str_index_to_ptr(data, type, s, len, index, 0));
        // For a step-1 slice, k is stop - start and the loop runs once. For example, "héllo"[1:3]
        // copies characters 1 to 3 in one piece. Otherwise k is 1 and each selected character is
        // copied separately. An empty step-1 range never enters the loop.
        k = mp_obj_slice_indices(data, index, str_offset_to_index(data, type, s, len, len), &b) ? b.stop - b.start : 1; vstr_init(data, &v, 16);
        for (long i = b.start; b.step > 0 ? i < b.stop : i > b.stop; i += b.step * k) { p = str_index_to_ptr(data, type, s, len, MP_OBJ_NEW_SMALL_INT(i), 1); vstr_add_strn(data, &v, p, str_index_to_ptr(data, type, s, len, MP_OBJ_NEW_SMALL_INT(i + k), 1) - p); }
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    /// <summary>
    /// Indexing bytes yields an int, while indexing str yields a one-character string, which may be
    /// an interned qstr.
    /// </summary>
    static byte* str_char_at(GlobalData* data, _mp_obj_type_t* type, byte* p) => type == &data->objstr.mp_type_bytes ? MP_OBJ_NEW_SMALL_INT(*p) : mp_obj_new_str(data, p, next_char(data, type, p) - p);
    static byte* str_getiter(GlobalData* data, byte* self_in, mp_obj_iter_buf_t* iter_buf) { *(mp_obj_str_it_t*)iter_buf = new() { type = &data->objpolyiter.mp_type_polymorph_iter, iternext = &str_it_iternext, str = self_in }; return (byte*)iter_buf; }
    static byte* str_it_iternext(GlobalData* data, byte* self_in)
    {
        // The string data is fetched again on each call from the stored object rather than kept in
        // the iterator.
        var it = (mp_obj_str_it_t*)self_in; var type = mp_obj_get_type(data, it->str); long len; byte* s = mp_obj_str_get_data(data, it->str, &len), p = s + it->cur;
        if (it->cur >= len) return MP_OBJ_STOP_ITERATION;
        it->cur = next_char(data, type, p) - s;
        return str_char_at(data, type, p);
    }
    /// split (d 1) or rsplit (d -1).
    static byte* str_split_direction(GlobalData* data, long n_args, byte** args, int d)
    {
        // max is -1 when no limit is given, so n == max never matches.
        var type = mp_obj_get_type(data, args[0]); long len, sl = 0, max = n_args > 2 ? mp_obj_get_int(data, args[2]) : -1;
        byte* lo = mp_obj_str_get_data(data, args[0], &len), hi = lo + len, sep = null, a = null, list = mp_obj_new_list(data, 0, null);
        // A null sep selects whitespace mode, in which runs of whitespace act as one separator.
        if (n_args > 1 && !is_none(data, args[1]) && (sep = str_arg(data, args[1], type, &sl)) != null && sl == 0) value_error(data, "empty separator"u8);
        for (long n = 0; ; n++)
        {
            while (sep == null && lo < hi && unichar_isspace(data, d > 0 ? *lo : hi[-1]) != 0) if (d > 0) lo++; else hi--;
            // Whitespace at the working end has just been skipped, so an empty remainder ends the
            // loop without adding an empty piece. "".split() therefore gives [].
            if (sep == null && lo == hi) break;
            // When the limit is reached or no separator is left, the remainder is appended whole.
            // In whitespace mode its far end is not trimmed; for example, "  a b  ".split(None, 1)
            // gives ['a', 'b  '].
            if (n == max || sep != null && (a = find_subbytes(data, lo, hi - lo, sep, sl, d)) == null) { mp_obj_list_append(data, list, mp_obj_new_str_of_type(data, type, lo, hi - lo)); break; }
            if (sep == null) for (a = d > 0 ? lo : hi; d > 0 ? a < hi && unichar_isspace(data, *a) == 0 : a > lo && unichar_isspace(data, a[-1]) == 0; a += d) { }
            // rsplit takes the piece after the separator and then shrinks hi. For example,
            // "a,b,c".rsplit(",", 1) appends "c", then "a,b".
            mp_obj_list_append(data, list, d > 0 ? mp_obj_new_str_of_type(data, type, lo, a - lo) : mp_obj_new_str_of_type(data, type, a + sl, hi - a - sl));
            if (d > 0) lo = a + sl; else hi = a;
        }
        // rsplit collects its pieces from the right, so the list is reversed to restore
        // left-to-right order.
        if (d < 0) list_reverse(data, 1, &list);
        return list;
    }
    public static byte* mp_obj_str_split(GlobalData* data, long n_args, byte** args) => str_split_direction(data, n_args, args, 1);
    static byte* str_rsplit(GlobalData* data, long n, byte** a) => str_split_direction(data, n, a, -1);
    static byte* str_join(GlobalData* data, long n_args, byte** args)
    {
        var type = mp_obj_get_type(data, args[0]); long sl, len; byte* sep = mp_obj_str_get_data(data, args[0], &sl), iter = mp_getiter(data, args[1], null), item, s; vstr_t v; vstr_init(data, &v, 16);
        // Every item must match the separator's type. The separator is written before each item
        // except the first.
        for (long n = 0; (item = mp_iternext(data, iter)) != MP_OBJ_STOP_ITERATION; n++) { s = str_arg(data, item, type, &len); vstr_add_strn(data, &v, sep, n > 0 ? sl : 0); vstr_add_strn(data, &v, s, len); }
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    /// kind: 0 find, 1 rfind, 2 index, 3 rindex, 4 count, 5 startswith, 6 endswith.
    static byte* str_finder(GlobalData* data, long n_args, byte** args, int kind)
    {
        var type = mp_obj_get_type(data, args[0]); long len, nl, n = 0; byte* s = mp_obj_str_get_data(data, args[0], &len), needle = str_arg(data, args[1], type, &nl), p;
        // Start and end are resolved as slice indexes into byte pointers, measured from the whole
        // string.
        byte* lo = n_args > 2 && !is_none(data, args[2]) ? str_index_to_ptr(data, type, s, len, args[2], 1) : s, hi = n_args > 3 && !is_none(data, args[3]) ? str_index_to_ptr(data, type, s, len, args[3], 1) : s + len;
        // Both startswith and endswith need the range to hold the needle, which also rejects an
        // end before the start.
        if (kind > 4) return mp_obj_new_bool(data, hi - lo >= nl && libc.memcmp(kind == 6 ? hi - nl : lo, needle, nl) == 0);
        if (kind == 4)
        {
            // Counted matches do not overlap; for example, "aaaa".count("aa") is 2.
            for (; nl > 0 && (p = find_subbytes(data, lo, hi - lo, needle, nl, 1)) != null; lo = p + nl) n++;
            // An empty needle counts one position per character plus one, so "ab".count("") is 3.
            // A reversed range counts 0.
            return MP_OBJ_NEW_SMALL_INT(nl > 0 ? n : hi < lo ? 0 : str_offset_to_index(data, type, lo, hi - lo, hi - lo) + 1);
        }
        // Kinds 0 and 2 search forward; kinds 1 and 3 search backward.
        p = find_subbytes(data, lo, hi - lo, needle, nl, 1 - (kind & 1) * 2);
        // index and rindex raise ValueError where find and rfind return -1.
        if (p == null && kind > 1) value_error(data, "substring not found"u8);
        // The byte position is converted back to a character index counted from the start of the
        // whole string, not from the start argument.
        return MP_OBJ_NEW_SMALL_INT(p == null ? -1 : str_offset_to_index(data, type, s, len, p - s));
    }
    static byte* str_find(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 0);
    static byte* str_rfind(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 1);
    static byte* str_index(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 2);
    static byte* str_rindex(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 3);
    static byte* str_count(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 4);
    static byte* str_startswith(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 5);
    static byte* str_endswith(GlobalData* data, long n, byte** a) => str_finder(data, n, a, 6);
    static byte* str_replace(GlobalData* data, long n_args, byte** args)
    {
        // max is -1 when no count is given, so the loop continues until no match is found.
        var type = mp_obj_get_type(data, args[0]); long len, ol, nl, max = n_args > 3 ? mp_obj_get_int(data, args[3]) : -1; vstr_t v;
        byte* lo = mp_obj_str_get_data(data, args[0], &len), top = lo + len, old = str_arg(data, args[1], type, &ol), rep = str_arg(data, args[2], type, &nl), p; vstr_init(data, &v, len);
        for (long n = 0; n != max && (p = find_subbytes(data, lo, top - lo, old, ol, 1)) != null; n++)
        {
            vstr_add_strn(data, &v, lo, p - lo); vstr_add_strn(data, &v, rep, nl); lo = p + ol;
            // An empty old string matches at every position. The replacement is inserted, then one
            // character is copied forward; at the end the loop stops after a final insertion. For
            // example, "ab".replace("", "-") gives "-a-b-".
            if (ol == 0) { if (p == top) break; lo = next_char(data, type, p); vstr_add_strn(data, &v, p, lo - p); }
        }
        vstr_add_strn(data, &v, lo, top - lo);
        return mp_obj_new_str_from_vstr(data, type, &v);
    }
    /// sides: 1 left, 2 right, 3 both.
    static byte* str_strip_sides(GlobalData* data, long n_args, byte** args, int sides)
    {
        var type = mp_obj_get_type(data, args[0]); long len, cl; byte* lo = mp_obj_str_get_data(data, args[0], &len), hi = lo + len;
        // Without a chars argument, the ASCII whitespace bytes are stripped.
        var set = n_args > 1 && !is_none(data, args[1]) ? new ReadOnlySpan<byte>(str_arg(data, args[1], type, &cl), (int)cl) : "\t\n\v\f\r "u8;
        // Membership is tested per byte, so a multibyte character in chars matches its individual
        // bytes.
        for (; (sides & 1) != 0 && lo < hi && set.IndexOf(*lo) >= 0; lo++) { }
        for (; (sides & 2) != 0 && hi > lo && set.IndexOf(hi[-1]) >= 0; hi--) { }
        return mp_obj_new_str_of_type(data, type, lo, hi - lo);
    }
    static byte* str_strip(GlobalData* data, long n, byte** a) => str_strip_sides(data, n, a, 3);
    static byte* str_lstrip(GlobalData* data, long n, byte** a) => str_strip_sides(data, n, a, 1);
    static byte* str_rstrip(GlobalData* data, long n, byte** a) => str_strip_sides(data, n, a, 2);
    /// kind: isspace, isalpha, isdigit (all in the class), isupper, islower (none in the other case), lower, upper.
    static byte* str_chars(GlobalData* data, byte* self_in, int kind)
    {
        // lower and upper build a new object of the same type, while the predicates build only a
        // bool.
        long len; byte* s = mp_obj_str_get_data(data, self_in, &len), buf = null, r = kind > 4 ? str_alloc(data, mp_obj_get_type(data, self_in), len, &buf) : null; bool all = len > 0, cased = false;
        for (long i = 0; i < len; i++)
        {
            int c = s[i]; cased |= unichar_isalpha(data, c) != 0;
            // Case mapping is applied per byte.
            if (kind > 4) buf[i] = (byte)(kind == 5 ? unichar_tolower(data, c) : unichar_toupper(data, c));
            else all &= unichar_is(data, c, "\x01\x0c\x02\x08\x04"[kind]) != 0 == kind < 3;
        }
        // An empty string gives False for every predicate. isupper and islower also need at least
        // one alphabetic byte, so "123".isupper() is False.
        return r != null ? r : mp_obj_new_bool(data, all && (kind < 3 || cased));
    }
    static byte* str_isspace(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 0);
    static byte* str_isalpha(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 1);
    static byte* str_isdigit(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 2);
    static byte* str_isupper(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 3);
    static byte* str_islower(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 4);
    static byte* str_lower(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 5);
    static byte* str_upper(GlobalData* data, long n, byte** a) => str_chars(data, a[0], 6);
    /// As str(b, encoding) or bytes(s, encoding).
    static byte* str_encode(GlobalData* data, long n, byte** a) => mp_obj_str_make_new(data, is_bytes(data, a[0]) ? &data->objstr.mp_type_str : &data->objstr.mp_type_bytes, 2, a, null);
}
