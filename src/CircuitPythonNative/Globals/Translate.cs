/*
 * Builds and reads a table of compressed messages. init_translate gives each byte a code that is
 * longer the rarer the byte is, and records the codes canonically in data->translate.lengths and
 * values. It then stores each distinct message next to its bit-packed encoding in the smallest
 * free field pair that fits. translate finds a stored message by its text, and decompress rebuilds
 * the bytes bit by bit.
 */
using System.Linq;
using System.Text;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static readonly int[] translate_field_offsets = field_offsets<Modules.translate.ModuleData>()[2..];
    static void init_translate(GlobalData* data)
    {
        var ms = translate_messages.Distinct().Select(Encoding.UTF8.GetBytes).OrderBy(m => -m.Length).ToArray(); var all = ms.SelectMany(m => m).ToArray();
        var bits = new int[256]; var codes = new long[256]; var o = translate_field_offsets; byte* f = (byte*)&data->translate; long code = 0;
        // The code length is ceil(log2(total / count)), so a byte making up an eighth of all
        // message bytes gets 3 bits. Bytes that never appear get 0 and no code.
        foreach (var g in all.GroupBy(b => b)) bits[g.Key] = (int)Math.Ceiling(Math.Log2((double)all.Length / g.Count()));
        for (int l = 1, k = 0; l < 64; l++, code <<= 1) for (int s = 0; s < 256; s++) if (bits[s] == l) { (&data->translate.lengths)[l - 1]++; (&data->translate.values)[k++] = (byte)s; codes[s] = code++; }
        foreach (var m in ms)
        {
            var c = new byte[(m.Sum(b => bits[b]) + 7) / 8]; int p = 0; foreach (var b in m) for (int i = bits[b]; i-- > 0; p++) c[p >> 3] |= (byte)((codes[b] >> i & 1) << 7 - (p & 7));
            // The longest messages are placed first. A pair qualifies when its text field is still
            // empty and holds the message plus a terminating zero, and its next field fits the
            // 2-byte length plus the code bytes. The smallest qualifying pair wins.
            int k = Enumerable.Range(0, 188).Select(j => 2 * j).Where(j => f[o[j]] == 0 && o[j + 1] - o[j] > m.Length && o[j + 2] - o[j + 1] - 2 >= c.Length).MinBy(j => o[j + 2] - o[j]);
            m.CopyTo(new Span<byte>(f + o[k], m.Length)); *(ushort*)(f + o[k + 1]) = (ushort)m.Length; c.CopyTo(new Span<byte>(f + o[k + 1] + 2, c.Length));
        }
    }
    public static void serial_write_compressed(GlobalData* data, compressed_string_t* compressed) { byte* t = stackalloc byte[compressed->length + 1]; mp_hal_stdout_tx_str(data, decompress(data, compressed, t)); }
    public static byte* decompress(GlobalData* data, compressed_string_t* compressed, byte* decompressed)
    {
        long p = 0; for (int i = 0; i < compressed->length; i++)
            for (long l = 0, code = 0, first = 0, index = 0, n; ; l++, index += n, first = first + n << 1, code <<= 1)
            {
                code |= (&compressed->data)[p >> 3] >> (int)(7 - (p++ & 7)) & 1; n = (&data->translate.lengths)[l];
                if (code - first < n) { decompressed[i] = (&data->translate.values)[index + code - first]; break; }
            }
        // decompressed needs length + 1 bytes for the terminating zero, as serial_write_compressed
        // allocates.
        decompressed[compressed->length] = 0; return decompressed;
    }
    public static compressed_string_t* translate(GlobalData* data, byte* original)
    {
        byte* f = (byte*)&data->translate; var o = translate_field_offsets;
        for (int k = 0; k < 376; k += 2) if (f[o[k]] != 0 && libc.strcmp(f + o[k], original) == 0) return (compressed_string_t*)(f + o[k + 1]);
        return null;
    }
}
