/*
 * Declares the entry points of the re1_5 regular-expression engine: sizing and compiling a pattern
 * into a ByteProg, dumping it, running it against a Subject with capture pointers, and matching
 * character classes. Each throws NotImplementedException when called.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public static int re1_5_sizecode(GlobalData* data, byte* re) => throw new NotImplementedException();
    public static int re1_5_compilecode(GlobalData* data, ByteProg* prog, byte* re) => throw new NotImplementedException();
    public static void re1_5_dumpcode(GlobalData* data, ByteProg* prog) => throw new NotImplementedException();
    public static int re1_5_recursiveloopprog(GlobalData* data, ByteProg* prog, Subject* input, byte** subp, int nsubp, int is_anchored) => throw new NotImplementedException();
    public static int _re1_5_classmatch(GlobalData* data, byte* pc, byte* sp) => throw new NotImplementedException();
    public static int _re1_5_namedclassmatch(GlobalData* data, byte* pc, byte* sp) => throw new NotImplementedException();
}
