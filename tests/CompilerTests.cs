using System;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;
public unsafe class CompilerTests
{
    static byte* Compile(Instance vm, string source, int kind = MP_PARSE_FILE_INPUT)
    {
        vm.Data->main.stack_top = (byte*)&kind;
        var parsed = vm.mp_parse(vm.mp_lexer_new_from_str_len(MP_QSTR__lt_stdin_gt_, TestInstance.Str(source), source.Length, 0), kind);
        var tree = new mp_parse_tree_t { root = parsed.Integer0, chunk = parsed.StructPointer1 };
        return vm.mp_compile(&tree, MP_QSTR__lt_stdin_gt_, 0, (byte)(kind == MP_PARSE_SINGLE_INPUT ? 1 : 0));
    }
    [Fact]
    public void EmitterWritesCodeRecord()
    {
        using var vm = TestInstance.Create(runtime: false);
        var scope = vm.scope_new(SCOPE_MODULE, 0, MP_QSTR__lt_stdin_gt_, 0);
        var emit = vm.emit_bc_new();
        vm.emit_bc_set_max_num_labels(emit, 1);
        for (int pass = MP_PASS_SIZE; pass <= MP_PASS_EMIT; pass++)
        {
            vm.mp_emit_bc_start_pass(emit, pass, scope);
            vm.mp_emit_bc_set_source_line(emit, 1);
            vm.mp_emit_bc_load_const_small_int(emit, -3);
            vm.mp_emit_bc_jump(emit, 0);
            vm.mp_emit_bc_label_assign(emit, 0);
            vm.mp_emit_bc_return_value(emit);
            vm.mp_emit_bc_end_pass(emit);
        }
        var rc = scope->raw_code;
        Assert.Equal(new byte[] { 1, 0, 0, 0, 0, 0, 5, (byte)MP_QSTR__lt_module_gt_, 0x81, 0x34, 0, 1, 0, 4, 5,
            34, 0, 0, 68 }, new Span<byte>(rc->fun_data, (int)rc->fun_data_len).ToArray());
    }
    [Fact]
    public void CompilesLanguageSurface()
    {
        using var vm = TestInstance.Create();
        Assert.True(Compile(vm, @"import sys, a.b as ab
from m import x as y
from m import *
a = b = 2; a, *b, c = [1, 2]; o.a += 1; l[0] -= 1; l[1:2] = []
del x, o.a, l[0]
def f(a, b=1, *args, c, d=2, **kw):
    global g
    def inner():
        nonlocal a
        a += 1
        return a, b
    return inner
class A(object):
    def __init__(self, v):
        super().__init__()
    @staticmethod
    def s(): return __class__
if x < 1 < y and not x or z: pass
elif x is not None: pass
else:
    while x: break
for i in range(3):
    try:
        if i: continue
        raise ValueError('e') from None
    except (ValueError, TypeError) as e:
        raise
    except Exception:
        break
    finally:
        pass
with open('f') as fh, ctx():
    pass
assert x, 'message'
def gen():
    x = yield 1
    yield from range(3)
    with ctx():
        return 5
y = [i for i in x if i for j in y], {k: v for k, v in x}, (i for i in x), lambda p, q=2: p + q
s = x[1:2], x[::2], {1: 2}, ..., None, b'b', x if y else -w
f(*a, **k); f(1, k=2, *a)
") != null);
        Assert.True(Compile(vm, "for i in x: i\n", MP_PARSE_SINGLE_INPUT) != null);
        Assert.True(Compile(vm, "x, y[0]", MP_PARSE_EVAL_INPUT) != null);
    }
    [Fact]
    public void ErrorsRaiseSyntaxError()
    {
        using var vm = TestInstance.Create();
        foreach (var source in new[] { "return 1\n", "f() = 1\n", "del f()\n", "break\n", "class C:\n yield 1\n",
            "def f():\n nonlocal x\n global x\n", "def f():\n nonlocal x\n" })
        {
            nlr_buf_t nlr = default;
            try { vm.nlr_push_tail(&nlr); Compile(vm, source); vm.nlr_pop(); Assert.Fail(); }
            catch (LongjmpException) { Assert.True(((mp_obj_base_t*)nlr.ret_val)->type == &vm.Data->objexcept.mp_type_SyntaxError); }
        }
    }
}
