using System;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void init_front(GlobalData* data)
    {
        "int() arg 2 must be >= 2 and <= 36"u8.CopyTo(new Span<byte>(&data->parsenum._str, 35));
        "invalid syntax for integer"u8.CopyTo(new Span<byte>(&data->parsenum._str_1, 27));
        "decimal numbers not supported"u8.CopyTo(new Span<byte>(&data->parsenum._str_2, 30));
    }
    /// Raises ValueError, or SyntaxError at the lexer's line for a literal of the source.
    static void parse_num_error(GlobalData* data, mp_lexer_t* lex, byte* message)
    {
        if (lex == null) mp_raise_ValueError(data, translate(data, message));
        mp_lexer_raise(data, lex, &data->objexcept.mp_type_SyntaxError, translate(data, message));
    }
    /// Skips a 0x, 0o or 0b prefix agreeing with *base (0: any, then 10 without one); returns its length.
    public static long mp_parse_num_base(GlobalData* data, byte* str, long len, int* @base)
    {
        int c = len >= 2 && str[0] == '0' ? str[1] | 0x20 : 0, prefix = c == 'x' ? 16 : c == 'o' ? 8 : c == 'b' ? 2 : 0;
        bool match = prefix != 0 && (*@base == 0 || *@base == prefix);
        if (*@base == 0) *@base = match ? prefix : 10;
        return match ? 2 : 0;
    }
    /// An integer from text with spaces, sign, prefix and underscores; past the small ints raises OverflowError.
    public static byte* mp_parse_num_integer(GlobalData* data, byte* str_, long len, int @base, mp_lexer_t* lex)
    {
        if (@base != 0 && (@base < 2 || @base > 36)) mp_raise_ValueError(data, translate(data, &data->parsenum._str));
        static bool space(int c) => c == ' ' || c is >= '\t' and <= '\r';
        byte* end = str_ + len;
        while (str_ < end && space(*str_)) str_++;
        bool negative = str_ < end && *str_ == '-', digits = false, overflow = false;
        if (str_ < end && *str_ is (byte)'-' or (byte)'+') str_++;
        long prefix = mp_parse_num_base(data, str_, end - str_, &@base), value = 0;
        for (str_ += prefix; str_ < end; str_++)
        {
            int d = digit_value(*str_);
            if (*str_ == '_' && (digits || prefix > 0) && str_ + 1 < end && digit_value(str_[1]) < @base) continue;
            if (d >= @base) break;
            digits = true;
            overflow |= value > ((1L << 62) - d) / @base;
            value = overflow ? 0 : value * @base + d;
        }
        while (str_ < end && space(*str_)) str_++;
        if (!digits || str_ != end) parse_num_error(data, lex, &data->parsenum._str_1);
        if (overflow || !negative && value > MP_SMALL_INT_MAX) mp_raise_msg(data, &data->objexcept.mp_type_OverflowError, MP_ERROR_TEXT(data, "small int overflow"u8));
        return MP_OBJ_NEW_SMALL_INT(negative ? -value : value);
    }
    /// This build has no float type: a decimal or imaginary literal raises the error that says so.
    public static byte* mp_parse_num_decimal(GlobalData* data, byte* str, long len, byte allow_imag, byte force_complex, mp_lexer_t* lex)
    {
        parse_num_error(data, lex, &data->parsenum._str_2);
        return null;
    }
}
