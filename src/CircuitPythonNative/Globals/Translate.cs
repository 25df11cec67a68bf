using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CircuitPythonNative;

/// Pairs (_str, translate_v), (_str_1, translate_v_2), ... hold an original and its length plus byte codes (high bit
/// first) of a canonical Huffman code: lengths[i] counts codes of i + 1 bits (69 suffice), values lists bytes in code order.
public static unsafe partial class Globals
{
    static readonly int[] translate_field_offsets = field_offsets<Modules.translate.ModuleData>()[2..];
    /// Each message, longest first, goes to the smallest free pair that holds it.
    static void init_translate(GlobalData* data)
    {
        var messages = translate_messages.Distinct().Select(Encoding.UTF8.GetBytes).OrderByDescending(m => m.Length).ToArray();
        var nodes = messages.SelectMany(m => m).GroupBy(b => b).Select(g => (weight: g.Count(), symbols: new List<byte> { g.Key })).ToList();
        var bits = new int[256];
        for (; nodes.Count > 1; nodes.RemoveRange(0, 2))
        {
            nodes.Sort((a, b) => a.weight - b.weight);
            nodes[0].symbols.AddRange(nodes[1].symbols);
            foreach (var s in nodes[0].symbols) bits[s]++;
            nodes.Add((nodes[0].weight + nodes[1].weight, nodes[0].symbols));
        }
        var codes = new long[256];
        long code = 0;
        for (int length = 1, index = 0; length <= 69; length++, code <<= 1)
            for (int s = 0; s < 256; s++)
                if (bits[s] == length) { (&data->translate.lengths)[length - 1]++; (&data->translate.values)[index++] = (byte)s; codes[s] = code++; }
        var offsets = translate_field_offsets;
        byte* fields = (byte*)&data->translate;
        foreach (var message in messages)
        {
            var compressed = new byte[(message.Sum(b => bits[b]) + 7) / 8];
            int position = 0;
            foreach (var b in message)
                for (int i = bits[b] - 1; i >= 0; i--, position++) compressed[position >> 3] |= (byte)(((codes[b] >> i) & 1) << (7 - (position & 7)));
            int best = Enumerable.Range(0, 188).Where(k => fields[offsets[2 * k]] == 0 && offsets[2 * k + 1] - offsets[2 * k] > message.Length
                && offsets[2 * k + 2] - offsets[2 * k + 1] - 2 >= compressed.Length).OrderBy(k => offsets[2 * k + 2] - offsets[2 * k]).DefaultIfEmpty(-1).First();
            if (best < 0) throw new InvalidOperationException("no room for message: " + Encoding.UTF8.GetString(message));
            message.CopyTo(new Span<byte>(fields + offsets[2 * best], message.Length));
            var value = (compressed_string_t*)(fields + offsets[2 * best + 1]);
            value->length = (ushort)message.Length;
            compressed.CopyTo(new Span<byte>(&value->data, compressed.Length));
        }
    }
    public static void serial_write_compressed(GlobalData* data, compressed_string_t* compressed)
    {
        byte* text = stackalloc byte[compressed->length + 1];
        mp_hal_stdout_tx_str(data, decompress(data, compressed, text));
    }
    public static byte* decompress(GlobalData* data, compressed_string_t* compressed, byte* decompressed)
    {
        long position = 0;
        for (int i = 0; i < compressed->length; i++)
            for (long length = 0, code = 0, first = 0, index = 0, count; ; length++, index += count, first = (first + count) << 1, code <<= 1)
            {
                code |= ((&compressed->data)[position >> 3] >> (int)(7 - (position++ & 7))) & 1;
                count = (&data->translate.lengths)[length];
                if (code - first < count) { decompressed[i] = (&data->translate.values)[index + code - first]; break; }
            }
        decompressed[compressed->length] = 0;
        return decompressed;
    }
    public static compressed_string_t* translate(GlobalData* data, byte* original)
    {
        byte* fields = (byte*)&data->translate;
        for (int k = 0; k < 376; k += 2)
            if (fields[translate_field_offsets[k]] != 0 && e.strcmp(fields + translate_field_offsets[k], original) == 0) return (compressed_string_t*)(fields + translate_field_offsets[k + 1]);
        return null;
    }
}
