/*
 * Reserves a 172-byte block of seven byte runs, each starting at its Byte field and ending where
 * the next field begins.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class gc
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 172)]
        public struct ModuleData
        {
            /// <summary>
            /// _str covers offsets 0–34, while _str_6 at 170 gets only the last two bytes.
            /// </summary>
            [FieldOffset(0)] public Byte _str;
            [FieldOffset(35)] public Byte _str_1;
            [FieldOffset(104)] public Byte _str_2;
            [FieldOffset(131)] public Byte _str_3;
            [FieldOffset(159)] public Byte _str_4;
            [FieldOffset(167)] public Byte _str_5;
            [FieldOffset(170)] public Byte _str_6;
        }
    }
}
