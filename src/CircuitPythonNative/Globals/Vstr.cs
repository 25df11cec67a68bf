/*
 * Grows and edits byte buffers (vstr_t), with UTF-8 helpers. Appends and inserts go through
 * vstr_ensure_extra, which reallocates an owned buffer to the needed size plus 16. A fixed buffer
 * never grows, so writes into it are clipped to the space left. A vstr set up by vstr_init_print
 * also serves as a print target, because its printer appends through vstr_add_strn.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static void vstr_init(GlobalData* data, vstr_t* vstr, long alloc) => *vstr = new vstr_t { alloc = alloc, buf = m_malloc(data, alloc, 0) };
    /// <summary>
    /// The extra byte leaves room for the terminator that vstr_null_terminated_str writes.
    /// </summary>
    public static void vstr_init_len(GlobalData* data, vstr_t* vstr, long len) { vstr_init(data, vstr, len + 1); vstr->len = len; }
    public static void vstr_init_fixed_buf(GlobalData* data, vstr_t* vstr, long alloc, byte* buf) => *vstr = new vstr_t { alloc = alloc, buf = buf, fixed_buf = 1 };
    public static void vstr_init_print(GlobalData* data, vstr_t* vstr, long alloc, mp_print_t* print) { vstr_init(data, vstr, alloc); *print = vstr_printer(vstr); }
    static mp_print_t vstr_printer(vstr_t* vstr) => new() { data = (byte*)vstr, print_strn = &vstr_print_strn };
    static void vstr_print_strn(GlobalData* data, byte* vstr, byte* str, long len) => vstr_add_strn(data, (vstr_t*)vstr, str, len);
    public static void vstr_clear(GlobalData* data, vstr_t* vstr) { if (vstr->fixed_buf == 0) m_free(data, vstr->buf); vstr->buf = null; }
    public static vstr_t* vstr_new(GlobalData* data, long alloc) { var v = m_new_obj<vstr_t>(data); vstr_init(data, v, alloc); return v; }
    public static void vstr_free(GlobalData* data, vstr_t* vstr) { vstr_clear(data, vstr); m_free(data, (byte*)vstr); }
    public static byte* vstr_extend(GlobalData* data, vstr_t* vstr, long size) => vstr->fixed_buf != 0 ? null : (vstr->buf = m_realloc(data, vstr->buf, vstr->alloc += size)) + vstr->len;
    /// <summary>
    /// The new alloc is len + size + 16: with alloc 8, len 6 and size 5 it extends by 19 to 27.
    /// Returns false only when a fixed buffer lacks room.
    /// </summary>
    static bool vstr_ensure_extra(GlobalData* data, vstr_t* vstr, long size) => vstr->len + size <= vstr->alloc || vstr_extend(data, vstr, vstr->len + size + 16 - vstr->alloc) != null;
    public static void vstr_hint_size(GlobalData* data, vstr_t* vstr, long size) => vstr_ensure_extra(data, vstr, size);
    public static byte* vstr_add_len(GlobalData* data, vstr_t* vstr, long len) => vstr_ensure_extra(data, vstr, len) ? vstr->buf + (vstr->len += len) - len : null;
    /// <summary>
    /// Writes 0 at buf[len] without counting it in len; the assignment yields 0, so the sum is just
    /// buf.
    /// </summary>
    public static byte* vstr_null_terminated_str(GlobalData* data, vstr_t* vstr) => vstr_ensure_extra(data, vstr, 1) ? (vstr->buf[vstr->len] = 0) + vstr->buf : null;
    public static int unichar_to_utf8(GlobalData* data, int c, byte* output)
    {
        int n = c < 128 ? 1 : c < 0x800 ? 2 : c < 0x10000 ? 3 : 4;
        // Continuation bytes are filled last to first, each 0x80 plus six bits. The lead prefix is
        // 0xf00 >> n cast to a byte. For 0xe9 this gives A9, then 0xC3.
        for (int i = n; --i > 0; c >>= 6) output[i] = (byte)(128 | c & 63); output[0] = (byte)(n < 2 ? c : 0xf00 >> n | c); return n;
    }
    public static void vstr_add_byte(GlobalData* data, vstr_t* vstr, byte b) => vstr_ins_byte(data, vstr, vstr->len, b);
    public static void vstr_add_char(GlobalData* data, vstr_t* vstr, int c) => vstr_ins_utf8(data, vstr, vstr->len, c);
    static void vstr_ins_utf8(GlobalData* data, vstr_t* vstr, long at, int c) { byte* b = stackalloc byte[4]; vstr_ins_bytes(data, vstr, at, b, unichar_to_utf8(data, c, b)); }
    public static void vstr_add_str(GlobalData* data, vstr_t* vstr, byte* str) => vstr_add_strn(data, vstr, str, libc.strlen(str));
    public static void vstr_add_strn(GlobalData* data, vstr_t* vstr, byte* str, long len) => vstr_ins_bytes(data, vstr, vstr->len, str, len);
    static void vstr_ins_bytes(GlobalData* data, vstr_t* vstr, long at, byte* str, long len)
    {
        // A fixed buffer without room keeps only the bytes that fit. ensure_extra runs first
        // because realloc may move buf.
        if (!vstr_ensure_extra(data, vstr, len)) len = vstr->alloc - vstr->len;
        // The tail shifts right before the copy, or the copy would overwrite it: inserting "XY" at
        // 1 in "abc" gives "aXYbc".
        Buffer.MemoryCopy(vstr->buf + at, vstr->buf + at + len, vstr->len - at, vstr->len - at); Buffer.MemoryCopy(str, vstr->buf + at, len, len); vstr->len += len;
    }
    public static void vstr_ins_byte(GlobalData* data, vstr_t* vstr, long byte_pos, byte b) => vstr_ins_bytes(data, vstr, byte_pos, &b, 1);
    public static void vstr_ins_char(GlobalData* data, vstr_t* vstr, long char_pos, int chr)
    {
        // Each step advances one byte, then skips continuation bytes (10xxxxxx) and stops at len.
        // Position 1 in C3 A9 'a' lands on byte 2.
        long at = 0; while (char_pos-- > 0 && at < vstr->len) do at++; while (at < vstr->len && (vstr->buf[at] & 0xc0) == 0x80);
        vstr_ins_utf8(data, vstr, at, chr);
    }
    public static void vstr_cut_head_bytes(GlobalData* data, vstr_t* vstr, long bytes_to_cut) => vstr_cut_out_bytes(data, vstr, 0, bytes_to_cut);
    public static void vstr_cut_out_bytes(GlobalData* data, vstr_t* vstr, long byte_pos, long bytes_to_cut)
    {
        // end is clipped to len, and n counts the bytes after it. With len 10, pos 2 and cut 5,
        // bytes 7–9 move to 2–4 and len becomes 5.
        long end = Math.Min(byte_pos + bytes_to_cut, vstr->len), n = vstr->len - end;
        if (byte_pos < end) { Buffer.MemoryCopy(vstr->buf + end, vstr->buf + byte_pos, n, n); vstr->len = byte_pos + n; }
    }
    public static void vstr_cut_tail_bytes(GlobalData* data, vstr_t* vstr, long len) => vstr->len = Math.Max(vstr->len - len, 0);
}
