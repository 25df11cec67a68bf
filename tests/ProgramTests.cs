using System;
using System.Diagnostics;
using System.IO;
using CircuitPythonNative;
using Xunit;
using static CircuitPythonNative.Globals;

public unsafe class ProgramTests
{
    /// Runs the built program with the input on its standard input; returns its output.
    static string RunProgram(string input)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Interpreter.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using var process = Process.Start(start);
        process.StandardInput.Write(input);
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    [Fact]
    public void DoStrOnEachInputKind()
    {
        using var instance = TestInstance.Create();
        var data = instance.Data;
        Assert.True(mp_const_none(data) == instance.do_str(TestInstance.Str("x = 40\ndef f(y):\n    return x + y\n"), MP_PARSE_FILE_INPUT));
        Assert.True(mp_const_none(data) == instance.do_str(TestInstance.Str("f(1)"), MP_PARSE_SINGLE_INPUT));
        Assert.True(MP_OBJ_NEW_SMALL_INT(42) == instance.do_str(TestInstance.Str("f(2)"), MP_PARSE_EVAL_INPUT));
        Assert.True(instance.mp_obj_get_type(instance.do_str(TestInstance.Str("f(None)"), MP_PARSE_EVAL_INPUT)) == &data->objexcept.mp_type_TypeError);
        var path = Path.GetTempFileName();
        File.WriteAllText(path, "a = 1\nb = a + 1\nraise ValueError(b)\n");
        pyexec_result_t result;
        Assert.Equal(0, instance.pyexec_file(TestInstance.Str(path), &result));
        Assert.Equal(3, result.exception_line);
    }

    [Fact]
    public void PromptRunsContinuationLines()
    {
        Assert.Contains(">>> def f(x):\r\n...     return x * 2\r\n... \r\n>>> f(21)\r\n42\n>>> \r\n", RunProgram("def f(x):\n    return x * 2\n\nf(21)\n"));
    }

    [Fact]
    public void RawPromptFraming()
    {
        var output = RunProgram("\u0001print(6 * 7)\u0004\u0001x\u0004\u0002");
        Assert.Contains("raw REPL; CTRL-B to exit\r\n>OK42\n\u0004\u0004>OK\u0004Traceback", output);
        Assert.Contains("NameError", output);
    }

    [Fact]
    public void SafeModeReportedAfterRecordedReset()
    {
        using var instance = TestInstance.Create();
        instance.reset_into_safe_mode(USER_SAFE_MODE);
        Assert.Equal(USER_SAFE_MODE, instance.wait_for_safe_mode_reset());
        Assert.Equal(NO_SAFE_MODE, instance.wait_for_safe_mode_reset());
        instance.set_next_stack_size(65536);
        instance.stack_init();
        Assert.Equal(65536, instance.get_current_stack_size());
    }
}
