/*
 * Builds a C-style argv of UTF-8 strings, "interpreter" first and then each argument. It calls
 * Instance.main with the count and the array, returns its result and disposes the Instance.
 */
namespace CircuitPythonNative
{
    public static unsafe class Program
    {
        public static int Main(string[] args)
        {
            using var instance = new Instance();
            var argv = stackalloc byte*[args.Length + 2];
            argv[0] = (byte*)Marshal.StringToCoTaskMemUTF8("interpreter");
            for (var i = 0; i < args.Length; i++)
            {
                argv[i + 1] = (byte*)Marshal.StringToCoTaskMemUTF8(args[i]);
            }
            return instance.main(args.Length + 1, argv);
        }
    }
}
