using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;
public unsafe class RuntimeTests
{
    Instance rt = TestInstance.Create();
    _mp_obj_type_t* Run(string s)
    {
        nlr_buf_t nlr = default;
        rt.mp_stack_set_top(rt.Data->main.stack_top = (byte*)&nlr);
        var g = rt.Data->mp_state_ctx.dict_globals;
        try { rt.nlr_push_tail(&nlr); rt.mp_parse_compile_execute(rt.mp_lexer_new_from_str_len(1, TestInstance.Str(s), s.Length, 0), MP_PARSE_FILE_INPUT, g, g); rt.nlr_pop(); return null; }
        catch (LongjmpException) { return ((mp_obj_base_t*)nlr.ret_val)->type; }
    }
    long Int(string n) => MP_OBJ_SMALL_INT_VALUE(rt.mp_load_global(rt.qstr_from_str(TestInstance.Str(n))));
    [Fact]
    public void Runs()
    {
        Assert.True(Run("a, *b = range(4)\ny = len([1, 2] * 2) + sum(b) + (3 in b) + -7 // 2\nz = max(3, 9) + min([4, 2]) + pow(2, 3)\n" +
            "def f(*p, **k): return len(p) * 10 + len(k)\nw = f(*b, **{'q': 1})\nfrom builtins import eval\n" +
            "class A:\n def __init__(s, v): s.v = v\n def g(s): return s.v\n t = property(lambda s: s.v * 2)\n" +
            "class B(A):\n def __init__(s, v): super().__init__(v + 1)\n def g(s): return super().g() * 10\n c = classmethod(lambda k: k.__name__)\n" +
            "b = B(4)\nx = b.g() + b.t + isinstance(b, A) + (B.c() == 'B') + eval('2*3')\n") == null);
        Assert.Equal((7, 19, 31, 68), (Int("y"), Int("z"), Int("w"), Int("x")));
        Assert.True(Run("def r(): r()\nr()\n") == &rt.Data->objexcept.mp_type_RuntimeError);
        Assert.True(Run("class A: pass\nA(1)\n") == &rt.Data->objexcept.mp_type_TypeError);
        Assert.True(Run("from builtins import nos\n") == &rt.Data->objexcept.mp_type_ImportError);
    }
}
