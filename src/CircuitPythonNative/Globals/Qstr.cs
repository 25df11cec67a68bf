/*
 * Interns byte strings as qstr ids. Each entry is a block holding a hash byte, a length byte and
 * the characters. Entries live in a chain of pools linked newest to oldest through prev, and each
 * pool's total_prev_len turns a slot index into a global id. init_text fills the first 275 slots
 * of the const pool from storage inside data->qstr and marks the pool full. qstr_init then resets
 * the chain to that pool and interns the remaining names.
 */
using System.Linq;
using System.Text;
namespace CircuitPythonNative;
public unsafe partial struct mp_state_ctx_t { public qstr_pool_t* qstr_last_pool; public mp_print_t plat_print; }
public static unsafe partial class Globals
{
    public static void init_text(GlobalData* data)
    {
        var pool = (qstr_pool_t*)&data->qstr.mp_qstr_const_pool; var o = field_offsets<Modules.qstr.ModuleData>();
        for (int k = 0; k < 275; k++)
        {
            // Entry k sits at the k-th field offset of Modules.qstr.ModuleData, in ascending
            // order; ids with no name keep their slot unwritten.
            var q = (&pool->qstrs)[k] = (byte*)&data->qstr + o[k]; var n = qstr_static_names[k];
            if (n != null) fixed (byte* s = Encoding.UTF8.GetBytes(n)) qstr_write(data, q, s, n.Length);
        }
        // Marking the pool full makes the first newly interned string open a new pool, so that
        // string gets id 275.
        pool->alloc = pool->len = 275; data->mp_state_ctx.qstr_last_pool = pool; data->mp_state_ctx.plat_print.print_strn = &plat_print_strn; data->stdout_helpers._str = 13;
        init_unicode(data); init_translate(data);
    }
    static int[] field_offsets<T>() => typeof(T).GetFields().Select(f => (int)Marshal.OffsetOf<T>(f.Name)).Order().Append(Marshal.SizeOf<T>()).ToArray();
    /// <summary>
    /// A djb2-style hash is cut to one byte, with 0 moved to 1; the empty string hashes to 5.
    /// </summary>
    public static long qstr_compute_hash(GlobalData* data, byte* data_in, long len) { uint h = 5381; while (len-- > 0) h = h * 33 ^ *data_in++; return (byte)h == 0 ? 1 : (byte)h; }
    public static void qstr_init(GlobalData* data)
    {
        data->mp_state_ctx.qstr_last_pool = (qstr_pool_t*)&data->qstr.mp_qstr_const_pool;
        foreach (var n in qstr_extra_names) fixed (byte* p = Encoding.UTF8.GetBytes(n)) qstr_from_strn(data, p, n.Length);
    }
    public static long qstr_find_strn(GlobalData* data, byte* str, long str_len)
    {
        // Matches on hash, length byte and contents, searching the newest pool first; a result of
        // 0 means not found.
        long h = qstr_compute_hash(data, str, str_len); for (var p = data->mp_state_ctx.qstr_last_pool; p != null; p = p->prev)
            for (long i = 0; i < p->len; i++) { var q = (&p->qstrs)[i]; if (q[0] == h && q[1] == str_len && libc.memcmp(q + 2, str, str_len) == 0) return p->total_prev_len + i; }
        return 0;
    }
    public static long qstr_from_str(GlobalData* data, byte* str) => qstr_from_strn(data, str, libc.strlen(str));
    public static long qstr_from_strn(GlobalData* data, byte* str, long len)
    {
        long q = qstr_find_strn(data, str, len); var p = data->mp_state_ctx.qstr_last_pool; if (q != 0) return q;
        // A full pool gets a successor with twice the capacity: the full const pool yields one
        // with 550 slots and total_prev_len 275.
        if (p->len == p->alloc) { var n = (qstr_pool_t*)m_malloc(data, 32 + 16 * p->alloc, 1); *n = new() { prev = p, total_prev_len = p->total_prev_len + p->len, alloc = p->alloc * 2 }; data->mp_state_ctx.qstr_last_pool = p = n; }
        // The block holds two header bytes, the characters and one spare byte.
        qstr_write(data, (&p->qstrs)[p->len] = m_malloc(data, len + 3, 1), str, len); return p->total_prev_len + p->len++;
    }
    static void qstr_write(GlobalData* data, byte* q, byte* str, long len) { q[0] = (byte)qstr_compute_hash(data, str, len); q[1] = (byte)len; Buffer.MemoryCopy(str, q + 2, len, len); }
    /// <summary>
    /// Steps back through the pools until a pool's first id is at or below q.
    /// </summary>
    static byte* qstr_entry(GlobalData* data, long q) { var p = data->mp_state_ctx.qstr_last_pool; while (q < p->total_prev_len) p = p->prev; return (&p->qstrs)[q - p->total_prev_len]; }
    public static long qstr_hash(GlobalData* data, long q) => qstr_entry(data, q)[0];
    public static long qstr_len(GlobalData* data, long q) => qstr_entry(data, q)[1];
    public static byte* qstr_str(GlobalData* data, long q) => qstr_entry(data, q) + 2;
    public static byte* qstr_data(GlobalData* data, long q, long* len) { *len = qstr_len(data, q); return qstr_str(data, q); }
    public static void qstr_pool_info(GlobalData* data, long* n_pool, long* n_qstr, long* n_str_data_bytes, long* n_total_bytes)
    {
        *n_pool = *n_qstr = *n_str_data_bytes = *n_total_bytes = 0;
        // The loop stops at the pool whose prev is null, leaving that pool out of every count.
        for (var p = data->mp_state_ctx.qstr_last_pool; p->prev != null; ++*n_pool, *n_total_bytes += 32 + 8 * p->alloc, p = p->prev)
            for (long i = 0; i < p->len; i++, ++*n_qstr) *n_str_data_bytes += (&p->qstrs)[i][1] + 3;
        *n_total_bytes += *n_str_data_bytes;
    }
}
