/// <summary>
/// Runs whole Python programs through Run and compares str(r), or the name of the raised type.
/// Programs cover unpacking, builtins, star-argument calls, classes using super, property and
/// classmethod, generators driven by throw, close and pend_throw, and importing a module file only
/// once.
/// </summary>
public class RuntimeTests
{
    [Fact]
    public void Runs()
    {
        using var rt = Create();
        // b is [1, 2, 3]. y = 4 + 6 + 1 + (-4) = 7, and z = 9 + 2 + 8 = 19. w = 3·10 + 1 = 31.
        // B(4) stores v = 5, so x = 50 + 10 + 1 + 1 + 6 = 68.
        Equal("(7, 19, 31, 68)", Run(rt, "a, *b = range(4)\ny = len([1, 2] * 2) + sum(b) + (3 in b) + -7 // 2\nz = max(3, 9) + min([4, 2]) + pow(2, 3)\n" +
            "def f(*p, **k): return len(p) * 10 + len(k)\nw = f(*b, **{'q': 1})\nfrom builtins import eval\n" +
            "class A:\n def __init__(s, v): s.v = v\n def g(s): return s.v\n t = property(lambda s: s.v * 2)\n" +
            "class B(A):\n def __init__(s, v): super().__init__(v + 1)\n def g(s): return super().g() * 10\n c = classmethod(lambda k: k.__name__)\n" +
            "b = B(4)\nx = b.g() + b.t + isinstance(b, A) + (B.c() == 'B') + eval('2*3')\nr = y, z, w, x\n"));
        // Unbounded recursion ends as RuntimeError. A takes no arguments, so A(1) raises
        // TypeError. A missing name in builtins gives ImportError.
        Equal(("RuntimeError", "TypeError", "ImportError"), (Run(rt, "def r(): r()\nr()\n"), Run(rt, "class A: pass\nA(1)\n"), Run(rt, "from builtins import nos\n")));
    }
    [Fact]
    public void BuiltinsPropertiesAndGenerators()
    {
        using var rt = Create();
        // b.p = 8 goes through the setter, so reading b.p gives 80. throw lands in except and
        // yields 2, and close runs finally, appending 0. pend_throw makes the next resume raise
        // KeyError, so finally appends 0 before the outer handler appends 5.
        Equal("(['m', 'x'], '0xff', (-4, 1), 1, -5, 0, True, False, 80, 2, [0, 0, 5])", Run(rt, "class A:\n x = 1\n def m(s): pass\nclass B(A):\n" +
            " def g(s): return s.v\n def s(s, v): s.v = v * 10\n p = property(fset=s, fget=g)\nb = B(); b.p = 8\n" +
            "def g():\n try:\n  yield 1\n except ValueError:\n  yield 2\n finally:\n  n.append(0)\nn = []\na = g(); next(a); x = a.throw(ValueError); a.close()\n" +
            "c = g(); next(c); c.pend_throw(KeyError())\ntry:\n next(c)\nexcept KeyError:\n n.append(5)\n" +
            "r = dir(A)[-2:], hex(255), divmod(-7, 2), pow(3, 4, 5), max([1, -5], key=abs), min([], default=0), issubclass(B, A), callable(1), b.p, x, n\n"));
        // Five positional arguments exceed what property accepts, and fx is not one of its
        // keywords.
        Equal(("TypeError", "TypeError"), (Run(rt, "property(1, 2, 3, 4, 5)\n"), Run(rt, "property(fx=1)\n")));
        // The generator calls next on itself while it is running, which raises ValueError.
        Equal("ValueError", Run(rt, "def g(): yield next(a)\na = g()\nnext(a)\n"));
    }
    [Fact]
    public void ImportsAFileOnce()
    {
        // A unique module name keeps any earlier file or loaded module from affecting the count.
        using var rt = Create(); var name = "m" + System.Guid.NewGuid().ToString("N");
        System.IO.File.WriteAllText(name + ".py", "import __main__\n__main__.n += 1\n");
        // The module body increments __main__.n. The repeat import and the from-import reuse the
        // loaded module, so the body runs once and r is 1.
        try { Equal("1", Run(rt, $"n = 0\nimport {name}\nimport {name}\nfrom {name} import __main__\nr = n\n")); }
        finally { System.IO.File.Delete(name + ".py"); }
    }
}
