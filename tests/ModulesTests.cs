using System.IO;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;

/// <summary>Streams and files, regular expressions, binascii, virtual pins, the built-in modules, the frozen module.</summary>
public unsafe class ModulesTests
{
    /// <summary>Runs the statements, then evaluates the expression; true when it gives True.</summary>
    static bool Check(Instance instance, string statements, string expression)
    {
        instance.Data->main.stack_top = (byte*)&instance;
        instance.do_str(TestInstance.Str(statements), MP_PARSE_FILE_INPUT);
        return instance.do_str(TestInstance.Str(expression), MP_PARSE_EVAL_INPUT) == mp_const_true(instance.Data);
    }

    [Fact]
    public void FileWrittenIsReadBack()
    {
        using var instance = TestInstance.Create();
        var path = Path.GetTempFileName().Replace("\\", "/");
        Assert.True(Check(instance, $"f = open('{path}', 'w')\nf.write('ab\\ncd\\n')\nf.close()\n"
            + $"with open('{path}') as f:\n    lines = f.readlines()\nwith open('{path}', 'rb') as f:\n    b = f.read(2)\n    rest = [x for x in f]\n"
            + "import sys\ntry:\n    sys.print_exception(ValueError(), 5)\nexcept OSError:\n    b += b'!'\n",
            "lines == ['ab\\n', 'cd\\n'] and b == b'ab!' and rest == [b'\\n', b'cd\\n']"));
        var file = instance.do_str(TestInstance.Str($"open('{path}', 'rb')"), MP_PARSE_EVAL_INPUT);
        var buffer = stackalloc byte[8];
        int errcode;
        Assert.Equal(6, instance.mp_stream_rw(file, buffer, 8, &errcode, MP_STREAM_RW_READ));
        Assert.Equal((byte)'d', buffer[4]);
    }

    [Fact]
    public void RegexGroupsAndAlternation()
    {
        using var instance = TestInstance.Create();
        Assert.Equal(15, instance.re1_5_sizecode(TestInstance.Str("a|b")));
        Assert.True(Check(instance, "import re\nm = re.match(r'(a|bc)+(\\d+)', 'abca42x')\np = re.compile('c(a*?)t$')\n",
            "(m.group(0), m.group(1), m.group(2)) == ('abca42', 'a', '42') and p.search('xcaat').group(1) == 'aa' and p.match('cat') and not re.match('b', 'ab')"));
    }

    [Fact]
    public void BinasciiAndBadBase64()
    {
        using var instance = TestInstance.Create();
        Assert.True(Check(instance, "import binascii as b\ntry:\n    b.a2b_base64(b'abc')\n    bad = False\nexcept ValueError:\n    bad = True\n",
            "bad and b.hexlify(b'\\x01\\xab', b'-') == b'01-ab' and b.unhexlify('01ab') == b'\\x01\\xab' and b.b2a_base64(b'hi!?') == b'aGkhPw==\\n' and b.a2b_base64(b'aGkhPw==') == b'hi!?'"));
    }

    [Fact]
    public void VirtualPinKeepsLevel()
    {
        using var instance = TestInstance.Create();
        var pin = virtual_pin_new(instance.Data, 0);
        instance.mp_virtual_pin_write(pin, 1);
        Assert.Equal(1, instance.mp_virtual_pin_read(pin));
    }

    [Fact]
    public void BuiltinModules()
    {
        using var instance = TestInstance.Create();
        Assert.True(Check(instance, "import sys, micropython, io, collections, json, errno, gc\nP = collections.namedtuple('P', 'x y')\n",
            "sys.version_info[0] == 3 and sys.implementation[0] == 'dotnet' and micropython.const(5) == 5 and io.open is open"
            + " and json.dumps([1, 'a', None]) == '[1, \"a\", null]' and json.loads(' {\"a\": [1, true, \"\\\\n\"]}') == {'a': [1, True, '\\n']}"
            + " and errno.errorcode[errno.ENOENT] == 'ENOENT' and gc.mem_free() > 0 and P(1, 2).y == 2"));
    }

    [Fact]
    public void FrozenModuleImports()
    {
        using var instance = TestInstance.Create();
        Assert.Equal(1, instance.pyexec_frozen_module(TestInstance.Str("frozentest.py")));
        Assert.True(Check(instance, "import frozentest\n", "frozentest.msg == b'frozentest: compiled once, frozen'"));
    }
}
