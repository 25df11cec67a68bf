/// <summary>
/// Runs Python snippets on a runtime created per test (xUnit builds and disposes a class instance
/// for each test). The snippets check argument binding, closures, handlers with finally,
/// with-statement suppression, loop break, and generators using send and yield from.
/// </summary>
public class VmTests : System.IDisposable
{
    CircuitPythonNative.Instance vm = Create();
    public void Dispose() => vm.Dispose();
    [Fact]
    public void FunctionsBindArgumentsAndCloseOver() => Equal("(4321, 512, 6)", Run(vm,
        "def f(a, b=20, *r, c, d=4000, **k): return a + b + len(r) * 100 + c + d + len(k) * 9\nx = f(1, c=300)\ny = f(1, 2, 3, 4, c=300, d=0, e=5)\n" +
        "def counter():\n n = 0\n def step(by=1):\n  nonlocal n\n  n += by\n  return n\n return step\ns = counter(); s(5)\nr = x, y, s()\n"));
    [Fact]
    public void ExceptionsFinallyWithAndLoops() => Equal("(-98, 2, 28)", Run(vm,
        "n = 0\ndef g(v):\n try:\n  return 10 // v\n finally:\n  global n\n  n += 1\ndef h(v):\n try:\n  try:\n   return g(v)\n  except ZeroDivisionError:\n   raise\n except ArithmeticError:\n  return -100\n" +
        "x = h(0) + h(5)\nclass C:\n def __enter__(self): return 7\n def __exit__(self, *a): return True\nw = 0\nfor i in range(9):\n with C() as c:\n  w += c\n  if i == 3: break\n  raise KeyError\nr = x, n, w\n"));
    [Fact]
    public void GeneratorRunsLazilyAndTakesSend() => Equal("(0, 6, 14, 15, 10)", Run(vm,
        "def gen(n):\n t = 0\n while True:\n  v = yield t\n  if v is None: return t\n  t += v * n\ndef outer():\n r = yield from gen(2)\n yield r + 1\n" +
        "g = outer()\nr = next(g), g.send(3), g.send(4), g.send(None), sum(x for x in range(5))\n"));
    [Fact]
    public void BadCallsRaiseTypeError() => Equal("TypeError", Run(vm, "def f(a): pass\nf(1, 2)\n"));
}
