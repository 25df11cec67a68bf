using System.IO;
using System.Text;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;

public unsafe class RuntimeTests : System.IDisposable
{
    Instance rt = TestInstance.Create();
    public void Dispose() => rt.Dispose();
    _mp_obj_type_t* Run(string source)
    {
        long m = 0;
        rt.mp_stack_set_top(rt.Data->main.stack_top = (byte*)&m);
        nlr_buf_t nlr = default;
        try
        {
            rt.nlr_push_tail(&nlr);
            var g = rt.Data->mp_state_ctx.dict_globals;
            rt.mp_parse_compile_execute(rt.mp_lexer_new_from_str_len(1, TestInstance.Str(source), Encoding.UTF8.GetByteCount(source), 0), MP_PARSE_FILE_INPUT, g, g);
            rt.nlr_pop();
            return null;
        }
        catch (LongjmpException) { return ((mp_obj_base_t*)nlr.ret_val)->type; }
    }
    long Int(string name) => MP_OBJ_SMALL_INT_VALUE(rt.mp_load_global(rt.qstr_from_str(TestInstance.Str(name))));

    [Fact]
    public void RuntimeOperationsAndStackLimit()
    {
        Assert.True(Run("a, *b = range(4)\nx = [1, 2] * 2\ny = len(x) + sum(b) + (3 in x) + divmod(-7, 2)[0]\nz = max(3, 9, key=lambda v: -v) + eval('2 * 3')\n" +
            "def f(*p, **k): return len(p) * 10 + len(k)\nw = f(*b, **{'q': 1})\n") == null);
        Assert.Equal((6, 9, 31), (Int("y"), Int("z"), Int("w")));
        Assert.True(Run("def r(n): return r(n + 1)\nr(0)\n") == &rt.Data->objexcept.mp_type_RuntimeError);
        Assert.Equal((-4L, 1L, (byte)1), (rt.mp_small_int_floor_divide(-7, 2), rt.mp_small_int_modulo(-7, 2), rt.mp_small_int_mul_overflow(1L << 40, 1L << 30)));
    }

    [Theory]
    [InlineData("len(1, 2)\n")]
    [InlineData("abs()\n")]
    [InlineData("property(1, 2, 3, 4, 5)\n")]
    [InlineData("class A: pass\nA(1)\n")]
    public void ArgumentCheckErrors(string source) => Assert.True(Run(source) == &rt.Data->objexcept.mp_type_TypeError);

    [Fact]
    public void ClassesInheritanceAndSuper()
    {
        Assert.True(Run("class A:\n def __init__(self, v): self.v = v\n def get(self): return self.v\n @property\n def twice(self): return self.v * 2\n" +
            "class B(A):\n def __init__(self, v): super().__init__(v + 1)\n def get(self): return super().get() * 10\n def __len__(self): return 3\n" +
            " def __add__(self, o): return self.v + o\n @staticmethod\n def s(): return 5\n @classmethod\n def c(cls): return cls.__name__\n" +
            "class E(ValueError): pass\nb = B(4)\nx = b.get() + b.twice + len(b) + (b + 100) + B.s()\n" +
            "y = 1 if isinstance(b, A) and issubclass(B, A) and not isinstance(b, E) and B.c() == 'B' else 0\ntry:\n raise E('m')\nexcept ValueError as e:\n z = 1 if str(e) == 'm' else 0\n") == null);
        Assert.Equal((173, 1, 1), (Int("x"), Int("y"), Int("z")));
    }

    [Fact]
    public void ImportRunsFileOnce()
    {
        var dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "rtmod.py"), "import __main__\n__main__.n += 1\nv = 42\n");
        Directory.CreateDirectory(Path.Combine(dir, "rtpkg"));
        File.WriteAllText(Path.Combine(dir, "rtpkg", "sub.py"), "k = 7\n");
        Assert.True(Run($"import sys\nsys.path.append('{dir}')\nn = 0\nimport rtmod\nimport rtmod\nfrom rtmod import v\nimport rtpkg.sub\nw = rtpkg.sub.k\n") == null);
        Assert.Equal((1, 42, 7), (Int("n"), Int("v"), Int("w")));
        Assert.True(Run("import nosuch\n") == &rt.Data->objexcept.mp_type_ImportError);
    }
}
