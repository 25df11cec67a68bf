/*
 * Classifies ASCII characters through a 128-entry bit table filled by init_unicode, with bit 1 for
 * whitespace, 2 for digit, 4 for upper, 8 for lower and 16 for hex digit.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    static void init_unicode(GlobalData* data)
    {
        for (char c = '\0'; c < 128; c++) (&data->unicode.attr)[c] = (byte)(("\t\n\v\f\r ".Contains(c) ? 1 : 0) | (char.IsAsciiDigit(c) ? 2 : 0) | (char.IsAsciiLetterUpper(c) ? 4 : 0) | (char.IsAsciiLetterLower(c) ? 8 : 0) | (char.IsAsciiHexDigit(c) ? 16 : 0));
    }
    /// <summary>
    /// The uint cast makes negative values huge, so anything outside ASCII belongs to no class.
    /// </summary>
    static byte unichar_is(GlobalData* data, int c, int classes) => (byte)((uint)c < 128 && ((&data->unicode.attr)[c] & classes) != 0 ? 1 : 0);
    public static byte unichar_isspace(GlobalData* data, int c) => unichar_is(data, c, 1);
    public static byte unichar_isalpha(GlobalData* data, int c) => unichar_is(data, c, 12);
    public static byte unichar_isdigit(GlobalData* data, int c) => unichar_is(data, c, 2);
    public static byte unichar_isxdigit(GlobalData* data, int c) => unichar_is(data, c, 16);
    /// <summary>
    /// 14 combines digit, upper and lower, and the underscore is added separately.
    /// </summary>
    public static byte unichar_isident(GlobalData* data, int c) => c == '_' ? (byte)1 : unichar_is(data, c, 14);
    public static byte unichar_isupper(GlobalData* data, int c) => unichar_is(data, c, 4);
    public static byte unichar_islower(GlobalData* data, int c) => unichar_is(data, c, 8);
    /// <summary>
    /// Shifts by 32 only for uppercase letters; every other value comes back unchanged.
    /// </summary>
    public static int unichar_tolower(GlobalData* data, int c) => c + 32 * unichar_is(data, c, 4);
    public static int unichar_toupper(GlobalData* data, int c) => c - 32 * unichar_is(data, c, 8);
    /// <summary>
    /// Expects a hex digit: OR-ing with 32 lowercases letters, so 'F' and 'f' both give 15.
    /// </summary>
    public static long unichar_xdigit_value(GlobalData* data, int c) => c <= '9' ? c - '0' : (c | 32) - 'a' + 10;
}
