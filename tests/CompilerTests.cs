/// <summary>
/// Checks the bytecode compiler in two ways. One test drives the emitter by hand through every pass
/// and compares the raw bytes left on the module scope. The other compiles broad source through
/// parse and compile and confirms it either succeeds or raises SyntaxError.
/// </summary>
public unsafe class CompilerTests
{
    /// <summary>
    /// Lexes src, parses it as file input, and wraps the root node and chunk in a parse tree. It
    /// then compiles that tree under the stdin name and returns the raw code pointer.
    /// </summary>
    static byte* Compile(Instance vm, string src)
    {
        var p = vm.mp_parse(Lex(vm, src), MP_PARSE_FILE_INPUT);
        var tree = new mp_parse_tree_t { root = p.Integer0, chunk = p.StructPointer1 }; return vm.mp_compile(&tree, MP_QSTR__lt_stdin_gt_, 0, 0);
    }
    [Fact]
    public void EmitterWrites()
    {
        using var vm = Create(false);
        var scope = vm.scope_new(SCOPE_MODULE, 0, MP_QSTR__lt_stdin_gt_, 0); var e = vm.emit_bc_new(); vm.emit_bc_set_max_num_labels(e, 1);
        // Every pass repeats the same calls. Earlier passes size the code and place label 0, so
        // the final pass can write the jump with a known offset.
        for (int pass = MP_PASS_SIZE; pass <= MP_PASS_EMIT; pass++)
        {
            vm.mp_emit_bc_start_pass(e, pass, scope); vm.mp_emit_bc_set_source_line(e, 1); vm.mp_emit_bc_load_const_small_int(e, -3);
            vm.mp_emit_bc_jump(e, 0); vm.mp_emit_bc_label_assign(e, 0); vm.mp_emit_bc_return_value(e); vm.mp_emit_bc_end_pass(e);
        }
        var rc = scope->raw_code;
        Equal(new byte[] { 1, 0, 0, 0, 0, 0, 5, (byte)MP_QSTR__lt_module_gt_, 0x81, 0x34, 0, 1, 0, 4, 5, 34, 0, 0, 68 }, new System.Span<byte>(rc->fun_data, (int)rc->fun_data_len).ToArray());
    }
    [Fact]
    public void CompilesAll()
    {
        using var vm = Create();
        True(Compile(vm, @"import s, a.b as ab
from m import *
a, *b, c = d; o.a += 1
def f(a, b=1, *r, c, d=2, **k):
    def h():
        nonlocal a
        yield from a
class A(B):
    def s(): return super().f(__class__)
for i in y:
    try: raise E(1) from None
    except (E, F) as e: raise
    finally: pass
with o as h, c(): assert x < 1 < y and not x or z
y = [i for i in x if i], {k: v for k, v in x}, lambda p, q=2: p, x[::2], f(1, k=2, *a, **k)
") != null);
        // A class body may not contain yield, so this source raises SyntaxError.
        Equal("SyntaxError", Raises(vm, () => Compile(vm, "class C:\n yield 1\n")));
    }
}
