using System;
using System.Runtime.InteropServices;
using System.Text;
using CircuitPythonNative;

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

    public static byte* Str(string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text + "\0");
        var p = (byte*)Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
        return p;
    }

    public static string Text(byte* p, long len) => Encoding.UTF8.GetString(p, (int)len);
}
