/*
 * Parses integer literals for both source code and int(). mp_parse_num_base detects a 0x, 0o or 0b
 * prefix and settles the base; mp_parse_num_integer then checks sign, digits, underscores and
 * surrounding spaces before building the int. Errors are ValueError at run time and SyntaxError
 * with a source position while lexing; decimal and imaginary literals are always refused.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// <summary>
    /// The three messages are stored back to back with NUL separators, and _str, _str_1 and _str_2
    /// are read as the start of each one.
    /// </summary>
    static void init_front(GlobalData* data) => "int() arg 2 must be >= 2 and <= 36\0invalid syntax for integer\0decimal numbers not supported"u8.CopyTo(new Span<byte>(&data->parsenum._str, 92));
    static void parse_num_error(GlobalData* data, mp_lexer_t* lex, byte* message) =>
        mp_lexer_raise(data, lex, lex == null ? &data->objexcept.mp_type_ValueError : &data->objexcept.mp_type_SyntaxError, translate(data, message));
    public static long mp_parse_num_base(GlobalData* data, byte* str, long len, int* @base)
    {
        // OR-ing 0x20 lowercases the prefix letter, so "0X1F" with base 0 becomes base 16 and
        // returns 2 to skip the prefix; with base 10, the prefix does not match and 0 is returned.
        int c = len >= 2 && str[0] == '0' ? str[1] | 0x20 : 0, prefix = c == 'x' ? 16 : c == 'o' ? 8 : c == 'b' ? 2 : 0;
        bool match = prefix != 0 && (*@base == 0 || *@base == prefix);
        if (*@base == 0) *@base = match ? prefix : 10;
        return match ? 2 : 0;
    }
    public static byte* mp_parse_num_integer(GlobalData* data, byte* str_, long len, int @base, mp_lexer_t* lex)
    {
        // The base must be 0 or 2..36. This error always uses a null lexer, so it is a ValueError
        // even during parsing.
        if (@base is < 0 or 1 or > 36) parse_num_error(data, null, &data->parsenum._str);
        byte* s = str_, end = s + len;
        while (s < end && unichar_isspace(data, *s) != 0) s++;
        bool negative = s < end && *s == '-';
        if (negative || s < end && *s == '+') s++;
        long prefix = mp_parse_num_base(data, s, end - s, &@base);
        byte* digits = s += prefix;
        while (s < end && (digit_value(*s) < @base || *s == '_' && (s > digits || prefix > 0) && s + 1 < end && digit_value(s[1]) < @base)) s++;
        long n = s - digits;
        while (s < end && unichar_isspace(data, *s) != 0) s++;
        // No digits, or anything left after the trailing spaces, is an error; n counts the
        // underscores too.
        if (n == 0 || s != end) parse_num_error(data, lex, &data->parsenum._str_1);
        return mp_obj_new_int_from_str_len(data, &digits, n, (byte)(negative ? 1 : 0), @base);
    }
    public static byte* mp_parse_num_decimal(GlobalData* data, byte* str, long len, byte allow_imag, byte force_complex, mp_lexer_t* lex) { parse_num_error(data, lex, &data->parsenum._str_2); return null; }
}
