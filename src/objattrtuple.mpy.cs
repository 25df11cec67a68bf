using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;
using static CircuitPythonNative.Modules.abort_;

namespace CircuitPythonNative.Modules
{
    public static class objattrtuple
    {
        /// <summary>
        /// These are four back-to-back strings; the last one runs from 9 to 11, which is 2 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 11)]
        public struct ModuleData
        {
        }
    }
}
