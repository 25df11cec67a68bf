global using Xunit;
global using static Xunit.Assert;
global using CircuitPythonNative;
global using static CircuitPythonNative.Globals;
global using static TestInstance;
using System;
using System.Runtime.InteropServices;
using System.Text;

public static unsafe class TestInstance
{
    /// An instance with a 4 MB heap, then mp_init (runtime), else qstr_init (qstr), else nothing.
    public static Instance Create(bool runtime = true, bool qstr = true)
    {
        var i = new Instance(); var heap = &i.Data->main.heap;
        i.gc_init(heap, heap + 4194304);
        if (runtime) i.mp_init(); else if (qstr) i.qstr_init();
        return i;
    }
    public static byte* Str(string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text + "\0"); var p = (byte*)Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length); return p;
    }
    public static string Text(byte* p, long len) => Encoding.UTF8.GetString(p, (int)len);
    public static byte* Int(long v) => MP_OBJ_NEW_SMALL_INT(v);
    public static mp_lexer_t* Lex(Instance i, string s) => i.mp_lexer_new_from_str_len(MP_QSTR__lt_stdin_gt_, Str(s), s.Length, 0);
    /// Prints o with the given kind, or as an uncaught exception with its traceback when kind &lt; 0.
    public static string Show(Instance i, byte* o, int kind = PRINT_EXC)
    {
        vstr_t v; mp_print_t p; i.vstr_init_print(&v, 16, &p);
        if (kind < 0) i.mp_obj_print_exception(&p, o); else i.mp_obj_print_helper(&p, o, kind);
        return Text(v.buf, v.len);
    }
    /// Runs a under an nlr buffer (which is also the stack top); returns what it raised, or null.
    public static byte* Catch(Instance i, Action a)
    {
        nlr_buf_t n = default; i.mp_stack_set_top(i.Data->main.stack_top = (byte*)&n);
        try { i.nlr_push_tail(&n); a(); i.nlr_pop(); return null; }
        catch (LongjmpException) { return n.ret_val; }
    }
    public static string Name(Instance i, byte* o) { var q = ((mp_obj_base_t*)o)->type->name; return Text(i.qstr_str(q), i.qstr_len(q)); }
    /// The type name of the exception a raises, or null.
    public static string Raises(Instance i, Action a) { var e = Catch(i, a); return e == null ? null : Name(i, e); }
    /// Executes s in the module globals: str(r) afterwards, or the type name of the exception raised.
    public static string Run(Instance i, string s)
    {
        var g = i.Data->mp_state_ctx.dict_globals; string r = null;
        return Raises(i, () => { i.mp_parse_compile_execute(Lex(i, s), MP_PARSE_FILE_INPUT, g, g); r = Show(i, i.mp_load_global(i.qstr_from_str(Str("r"))), PRINT_STR); }) ?? r;
    }
}
