using System;
using System.Runtime.InteropServices;
using System.Text;
using CircuitPythonNative;

/// <summary>Creates instances with a heap (and a runtime) for the tests, and turns text into C strings.</summary>
public static unsafe class TestInstance
{
    public static Instance Create(bool runtime = true)
    {
        var instance = new Instance();
        var heap = &instance.Data->main.heap;
        instance.gc_init(heap, heap + 4194304);
        if (runtime)
        {
            instance.mp_init();
        }
        return instance;
    }

    /// <summary>A NUL-terminated UTF-8 copy of the text in unmanaged memory (never freed: tests are short).</summary>
    public static byte* Str(string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text + "\0");
        var p = (byte*)Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
        return p;
    }

    public static string Text(byte* p, long len) => Encoding.UTF8.GetString(p, (int)len);
}
