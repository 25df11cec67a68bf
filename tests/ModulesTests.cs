using System.IO;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;

public unsafe class ModulesTests
{
    static bool Check(Instance i, string s, string e)
    {
        i.do_str(TestInstance.Str(s), MP_PARSE_FILE_INPUT);
        return i.do_str(TestInstance.Str(e), MP_PARSE_EVAL_INPUT) == mp_const_true(i.Data);
    }

    [Fact]
    public void FileWrittenIsReadBack()
    {
        using var t = TestInstance.Create();
        var p = $"('{Path.GetTempFileName()}'";
        Assert.True(Check(t, $"import io, sys\nf = io.open{p}, 'w')\nf.write('ab\\ncd\\n')\nf.close()\nwith open{p}) as f:\n    lines = f.readlines()\n"
            + $"with open{p}, 'rb') as f:\n    b = f.read(2)\ntry:\n    sys.print_exception(ValueError(), 5)\nexcept OSError:\n    b += b'!'\n",
            "lines == ['ab\\n', 'cd\\n'] and b == b'ab!'"));
        var buffer = stackalloc byte[8];
        int err;
        Assert.Equal(6, t.mp_stream_rw(t.do_str(TestInstance.Str($"open{p})"), MP_PARSE_EVAL_INPUT), buffer, 8, &err, 0));
    }

    [Fact]
    public void RegexGroupsAndAlternation()
    {
        using var t = TestInstance.Create();
        Assert.Equal(15, t.re1_5_sizecode(TestInstance.Str("a|b")));
        Assert.True(Check(t, "import re\nm = re.match(r'(a|bc)+(\\d+)', 'abca42x')\np = re.compile('c(a*?)t$')\n",
            "m.group(0) == 'abca42' and m.group(1) == 'a' and m.group(2) == '42' and p.search('xcaat').group(1) == 'aa'"));
    }

    [Fact]
    public void BinasciiAndBadBase64()
    {
        using var t = TestInstance.Create();
        Assert.True(Check(t, "import binascii as b\ntry:\n    b.a2b_base64(b'abc')\nexcept ValueError:\n    bad = 1\n",
            "bad and b.hexlify(b'\\x01\\xab', b'-') == b'01-ab' and b.unhexlify('01ab') == b'\\x01\\xab' and b.b2a_base64(b'hi!?') == b'aGkhPw==\\n'"));
    }

    [Fact]
    public void VirtualPinKeepsLevel()
    {
        using var t = TestInstance.Create(false);
        var pin = virtual_pin_new(t.Data, 0);
        t.mp_virtual_pin_write(pin, 1);
        Assert.Equal(1, t.mp_virtual_pin_read(pin));
    }

    [Fact]
    public void BuiltinModulesAndFrozenImport()
    {
        using var t = TestInstance.Create();
        Assert.Equal(1, t.pyexec_frozen_module(TestInstance.Str("frozentest.py")));
        Assert.True(Check(t, "import sys, collections as c, json, errno, frozentest\nP = c.namedtuple('P', 'x y')\n",
            "sys.version_info[0] == 3 and sys.implementation[0] == 'dotnet' and json.dumps([1, 'a', None]) == '[1, \"a\", null]'"
            + " and json.loads(' {\"a\": [1, true, \"\\\\n\"]}') == {'a': [1, True, '\\n']} and errno.errorcode[errno.ENOENT] == 'ENOENT'"
            + " and P(1, 2).y == 2 and frozentest.msg == b'frozentest: compiled once, frozen'"));
    }
}
