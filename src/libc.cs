/*
 * Provides a small subset of C library functions over the console and raw byte pointers. Formatted
 * and character output goes through Console text writes, while read and write ignore their
 * descriptor and always use the stdin and stdout streams below. The string and memory helpers walk
 * byte buffers that end at a zero byte or at a given length. longjmp and abort throw exceptions,
 * so callers unwind by catching them instead of jumping.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

using size_t = System.Int64;

internal static class libc
{
    /// <summary>
    /// These streams are shared by read and write.
    /// </summary>
    internal static Stream stdin = Console.OpenStandardInput(1);
    internal static Stream stdout = Console.OpenStandardOutput(1);

    // NOTE: Does not support Format Specifications like %5d
    public unsafe static int vfprintf(byte* stream, byte* format, params object[] arguments)
    {
        // "%%" prints '%'; any other '%' and the byte after it print the next argument through its own ToString.
        var format_ptr = format;
        var arguments_index = 0;
        while (*format_ptr != 0)
        {
            // A '%' that is the last byte fails this test and prints literally through the else
            // branch.
            if (*format_ptr == '%' && format_ptr[1] != 0)
            {
                Console.Write(format_ptr[1] == '%' ? "%" : arguments[arguments_index++]);
                format_ptr += 2;
            }
            else
            {
                Console.Write((char)*format_ptr);
                format_ptr++;
            }
        }
        return 0;
    }

    // NOTE: Does not support Format Specifications like %5d
    public unsafe static int printf(byte* format, params object[] arguments)
    {
        // vfprintf never reads its stream argument, so null is passed and output always goes to
        // Console.
        return vfprintf(null, format, arguments);
    }

    public static void putchar(byte c)
    {
        Console.Write((char)c);
    }

    public static unsafe int puts(byte* s)
    {
        // The bytes are decoded as UTF-8 and a newline is appended; 1 is returned whatever was
        // written.
        Console.WriteLine(Marshal.PtrToStringUTF8((IntPtr)s));
        return 1;
    }

    public unsafe static size_t read(int fildes, byte* buf, size_t nbyte)
    {
        var byteCount = (int)nbyte;
        var bytes = new byte[byteCount];
        // Read may return fewer bytes than asked, or 0 at end of input, so only that count is
        // copied and returned.
        byteCount = stdin.Read(bytes, 0, byteCount);
        Marshal.Copy(bytes, 0, (IntPtr)buf, byteCount);
        return byteCount;
    }

    public unsafe static size_t write(int fildes, byte* buf, size_t nbyte)
    {
        var byteCount = (int)nbyte;
        var bytes = new byte[byteCount];
        Marshal.Copy((IntPtr)buf, bytes, 0, byteCount);
        stdout.Write(bytes, 0, byteCount);
        // Stream.Write writes every byte or throws, so nbyte is returned unchanged.
        return nbyte;
    }

    public unsafe static size_t strlen(byte* str)
    {
        byte* end = str;
        while (*end != 0)
        {
            end += 1;
        }
        return end - str;
    }

    public unsafe static byte* strchr(byte* s, int c)
    {
        byte* strend = s;
        while (true)
        {
            // The match is tested before the terminator, so strchr(s, 0) returns a pointer to the
            // terminating zero.
            if (*strend == c) return strend;
            if (*strend == '\0') return null;
            strend += 1;
        }
    }

    public unsafe static int strcmp(byte* s1, byte* s2)
    {
        while (*s1 == *s2++)
            if (*s1++ == 0)
                return 0;
        // s2 has already moved past the mismatched byte, hence s2 - 1; "ab" against "ac" returns
        // 'b' - 'c' = -1.
        return *s1 - *(s2 - 1);
    }

    public unsafe static byte* memchr(byte* src, byte* c, size_t len)
    {
        // At most len bytes are scanned, and null is returned when len is 0 or no byte matches.
        while (len-- != 0)
        {
            if (*src++ == (byte)c)
            {
                return src - 1;
            }
        }
        return null;
    }

    public unsafe static int memcmp(byte* s1, byte* s2, size_t len)
    {
        int rv = 0;
        int l;
        do
        {
            // When len is 0 the result is 0; otherwise the loop stops at the first differing pair,
            // e.g. 5 against 3 gives 2.
            if (len-- == 0)
                break;        
            l = *s1++ - *s2++;
            rv = l;
        } while (l == 0);
        return rv;
    }

    public static CircuitPythonNative.AnonymousTypes.Struct2_i64_i1 llvm_umul_with_overflow_i64(long x, long y)
    {
        // Integer0 holds the low 64 bits of the unsigned product, and Integer1 is 1 when BigMul's
        // high half is nonzero; 2^32 * 2^32 gives low 0, flag 1.
        return new CircuitPythonNative.AnonymousTypes.Struct2_i64_i1()
        {
            Integer0 = (long)unchecked((ulong)x * (ulong)y),
            Integer1 = (byte)(Math.BigMul((ulong)x, (ulong)y, out _) != 0 ? 1 : 0)
        };
    }

    public unsafe static void longjmp(int* env, int val)
    {
        // env is not read, and val travels in the exception for the catching code.
        throw new LongjmpException(val);
    }

    public static void abort()
    {
        throw new Exception("Abort");
    }


}
