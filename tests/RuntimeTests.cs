using System.IO;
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
    public void OperationsAndStackLimit()
    {
        Assert.True(Run("a, *b = range(4)\ny = len([1, 2] * 2) + sum(b) + (3 in b) + divmod(-7, 2)[0]\nz = max(3, 9, key=lambda v: -v) + eval('2*3')\n" +
            "def f(*p, **k): return len(p) * 10 + len(k)\nw = f(*b, **{'q': 1})\n") == null);
        Assert.Equal((7, 9, 31), (Int("y"), Int("z"), Int("w")));
        Assert.True(Run("def r(): r()\nr()\n") == &rt.Data->objexcept.mp_type_RuntimeError);
        Assert.Equal((-4L, 1L, (byte)1), (rt.mp_small_int_floor_divide(-7, 2), rt.mp_small_int_modulo(-7, 2), rt.mp_small_int_mul_overflow(1L << 40, 1L << 30)));
    }
    [Fact]
    public void ArgumentErrors()
    {
        foreach (var s in new[] { "len(1, 2)", "property(1, 2, 3, 4, 5)", "class A: pass\nA(1)" }) Assert.True(Run(s + "\n") == &rt.Data->objexcept.mp_type_TypeError);
    }
    [Fact]
    public void ClassesAndSuper()
    {
        Assert.True(Run("class A:\n def __init__(s, v): s.v = v\n def g(s): return s.v\n @property\n def t(s): return s.v * 2\n" +
            "class B(A):\n def __init__(s, v): super().__init__(v + 1)\n def g(s): return super().g() * 10\n def __len__(s): return 3\n" +
            " def __add__(s, o): return s.v + o\n @staticmethod\n def s(): return 5\n @classmethod\n def c(k): return k.__name__\n" +
            "class E(ValueError): pass\nb = B(4)\nx = b.g() + b.t + len(b) + (b + 100) + B.s()\n" +
            "y = isinstance(b, A) + issubclass(B, A) + (B.c() == 'B')\ntry: raise E('m')\nexcept ValueError as e: z = len(str(e))\n") == null);
        Assert.Equal((173, 3, 1), (Int("x"), Int("y"), Int("z")));
    }
    [Fact]
    public void ImportRunsFileOnce()
    {
        var d = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(d + "/rtm.py", "import __main__\n__main__.n += 1\nv = 42\n");
        Directory.CreateDirectory(d + "/rtp");
        File.WriteAllText(d + "/rtp/s.py", "k = 7\n");
        Assert.True(Run($"import sys\nsys.path.append('{d}')\nn = 0\nimport rtm\nimport rtm\nfrom rtm import v\nimport rtp.s\nw = rtp.s.k\n") == null);
        Assert.Equal((1, 42, 7), (Int("n"), Int("v"), Int("w")));
        Assert.True(Run("import nos\n") == &rt.Data->objexcept.mp_type_ImportError);
    }
}
