using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace CircuitPythonNative;

public unsafe partial struct mp_state_ctx_t { public qstr_pool_t* qstr_last_pool; public mp_print_t plat_print; }

/// A qstr: hash byte, length byte (<= 255), bytes, NUL. Unnamed static fields keep hash 0, which never matches.
public static unsafe partial class Globals
{
    public static void init_text(GlobalData* data)
    {
        var pool = &data->qstr.mp_qstr_const_pool;
        var offsets = field_offsets<Modules.qstr.ModuleData>();
        for (int k = 0; k < qstr_static_names.Length; k++)
        {
            byte* q = (&pool->BytePointerArray4)[k] = (byte*)&data->qstr + offsets[k];
            if (k > 0 && qstr_static_names[k] != null) fixed (byte* s = Encoding.UTF8.GetBytes(qstr_static_names[k])) qstr_write(data, q, s, qstr_static_names[k].Length);
        }
        pool->Integer2 = pool->Integer3 = qstr_static_names.Length;
        data->mp_state_ctx.qstr_last_pool = (qstr_pool_t*)pool;
        data->stdout_helpers._str = (byte)'\r';
        init_unicode(data);
        init_translate(data);
    }
    /// The offsets of T's fields in order and its size.
    static int[] field_offsets<T>() => typeof(T).GetFields().Select(f => (int)Marshal.OffsetOf<T>(f.Name)).Order().Append(Marshal.SizeOf<T>()).ToArray();
    public static long qstr_compute_hash(GlobalData* data, byte* data_in, long len)
    {
        uint hash = 5381;
        for (long i = 0; i < len; i++) hash = (hash * 33) ^ data_in[i];
        return (hash & 0xff) == 0 ? 1 : hash & 0xff;
    }
    public static void qstr_init(GlobalData* data)
    {
        data->mp_state_ctx.qstr_last_pool = (qstr_pool_t*)&data->qstr.mp_qstr_const_pool;
        foreach (var name in qstr_extra_names) fixed (byte* p = Encoding.UTF8.GetBytes(name)) qstr_from_strn(data, p, name.Length);
    }
    public static long qstr_find_strn(GlobalData* data, byte* str, long str_len)
    {
        long hash = qstr_compute_hash(data, str, str_len);
        for (var pool = data->mp_state_ctx.qstr_last_pool; pool != null; pool = pool->prev)
            for (long i = 0; i < pool->len; i++)
                if ((&pool->qstrs)[i][0] == hash && (&pool->qstrs)[i][1] == str_len && e.memcmp((&pool->qstrs)[i] + 2, str, str_len) == 0) return pool->total_prev_len + i;
        return MP_QSTRnull;
    }
    public static long qstr_from_str(GlobalData* data, byte* str) => qstr_from_strn(data, str, e.strlen(str));
    public static long qstr_from_strn(GlobalData* data, byte* str, long len)
    {
        long found = qstr_find_strn(data, str, len);
        if (found != MP_QSTRnull) return found;
        var pool = data->mp_state_ctx.qstr_last_pool;
        if (pool->len == pool->alloc)
        {
            long alloc = pool->prev == null ? qstr_extra_names.Length : pool->alloc * 2;
            var added = (qstr_pool_t*)m_malloc(data, 32 + 8 * alloc, 1);
            *added = new qstr_pool_t { prev = pool, total_prev_len = pool->total_prev_len + pool->len, alloc = alloc };
            data->mp_state_ctx.qstr_last_pool = pool = added;
        }
        qstr_write(data, (&pool->qstrs)[pool->len] = m_malloc(data, len + 3, 1), str, len);
        return pool->total_prev_len + pool->len++;
    }
    static void qstr_write(GlobalData* data, byte* q, byte* str, long len)
    {
        q[0] = (byte)qstr_compute_hash(data, str, len); q[1] = (byte)len;
        Buffer.MemoryCopy(str, q + 2, len, len);
        q[len + 2] = 0;
    }
    static byte* qstr_entry(GlobalData* data, long q)
    {
        var pool = data->mp_state_ctx.qstr_last_pool;
        while (q < pool->total_prev_len) pool = pool->prev;
        return (&pool->qstrs)[q - pool->total_prev_len];
    }
    public static long qstr_hash(GlobalData* data, long q) => qstr_entry(data, q)[0];
    public static long qstr_len(GlobalData* data, long q) => qstr_entry(data, q)[1];
    public static byte* qstr_str(GlobalData* data, long q) => qstr_entry(data, q) + 2;
    public static byte* qstr_data(GlobalData* data, long q, long* len) { *len = qstr_len(data, q); return qstr_str(data, q); }
    /// Counts run-time pools only.
    public static void qstr_pool_info(GlobalData* data, long* n_pool, long* n_qstr, long* n_str_data_bytes, long* n_total_bytes)
    {
        *n_pool = *n_qstr = *n_str_data_bytes = *n_total_bytes = 0;
        for (var pool = data->mp_state_ctx.qstr_last_pool; pool->prev != null; pool = pool->prev)
        {
            *n_pool += 1; *n_qstr += pool->len; *n_total_bytes += 32 + 8 * pool->alloc;
            for (long i = 0; i < pool->len; i++) *n_str_data_bytes += (&pool->qstrs)[i][1] + 3;
        }
        *n_total_bytes += *n_str_data_bytes;
    }
}
