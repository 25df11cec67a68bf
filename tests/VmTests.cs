using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;

public unsafe class VmTests : System.IDisposable {
    Instance vm = TestInstance.Create();
    public void Dispose() => vm.Dispose();
    _mp_obj_type_t* Run(string s) {
        nlr_buf_t nlr = default;
        vm.Data->main.stack_top = (byte*)&nlr;
        try {
            vm.nlr_push_tail(&nlr);
            var p = vm.mp_parse(vm.mp_lexer_new_from_str_len(1, TestInstance.Str(s), s.Length, 0), MP_PARSE_FILE_INPUT);
            var tree = new mp_parse_tree_t { root = p.Integer0, chunk = p.StructPointer1 };
            vm.mp_call_function_0(vm.mp_compile(&tree, 1, 0, 0));
            vm.nlr_pop(); return null;
        } catch (LongjmpException) { return ((mp_obj_base_t*)nlr.ret_val)->type; }
    }
    long Int(string n) => MP_OBJ_SMALL_INT_VALUE(vm.mp_load_global(vm.qstr_from_str(TestInstance.Str(n))));
    [Fact]
    public void FunctionsBindArgumentsAndCloseOver() {
        Assert.True(Run("def f(a, b=20, *r, c, d=4000, **k): return a + b + len(r) * 100 + c + d + len(k) * 9\nx = f(1, c=300)\ny = f(1, 2, 3, 4, c=300, d=0, e=5)\n" +
            "def counter():\n n = 0\n def step(by=1):\n  nonlocal n\n  n += by\n  return n\n return step\ns = counter(); s(5)\nz = s()\n") == null);
        Assert.Equal((4321, 512, 6), (Int("x"), Int("y"), Int("z")));
    }
    [Fact]
    public void ExceptionsFinallyWithAndLoops() {
        Assert.True(Run("n = 0\ndef g(v):\n try:\n  return 10 // v\n finally:\n  global n\n  n += 1\ndef h(v):\n try:\n  try:\n   return g(v)\n  except ZeroDivisionError:\n   raise\n except ArithmeticError:\n  return -100\n" +
            "x = h(0) + h(5)\nclass C:\n def __enter__(self): return 7\n def __exit__(self, *a): return True\nw = 0\nfor i in range(9):\n with C() as c:\n  w += c\n  if i == 3: break\n  raise KeyError\n") == null);
        Assert.Equal((-98, 2, 28), (Int("x"), Int("n"), Int("w")));
    }
    [Fact]
    public void GeneratorRunsLazilyAndTakesSend() {
        Assert.True(Run("def gen(n):\n t = 0\n while True:\n  v = yield t\n  if v is None: return t\n  t += v * n\ndef outer():\n r = yield from gen(2)\n yield r + 1\n" +
            "g = outer()\na = next(g)\nb = g.send(3)\nc = g.send(4)\nd = g.send(None)\ne = sum(x for x in range(5))\n") == null);
        Assert.Equal((0, 6, 14, 15, 10), (Int("a"), Int("b"), Int("c"), Int("d"), Int("e")));
    }
    [Theory]
    [InlineData("def f(a): pass\nf(1, 2)\n")]
    public void BadCallsRaiseTypeError(string s) => Assert.True(Run(s) == &vm.Data->objexcept.mp_type_TypeError);
}
