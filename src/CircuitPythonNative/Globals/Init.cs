/*
 * Declares the project's global usings and, in init_globals, fills the shared GlobalData block by
 * running each subsystem's initializer in a fixed sequence.
 */
global using System;
global using System.IO;
global using System.Runtime.InteropServices;
global using CircuitPythonNative.AnonymousTypes;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static void init_globals(GlobalData* data)
    {
        init_text(data);
        init_memory(data);
        init_front(data);
        init_objects(data);
        init_objects_int(data);
        init_compiler(data);
        init_vm(data);
        init_runtime(data);
    }
}
