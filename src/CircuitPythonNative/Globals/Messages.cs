/*
 * Holds the English texts of the runtime's error messages as printf-style templates, with
 * placeholders filled from the raising call's arguments. The same wording appears as u8 literals
 * at raising sites, such as the two allocation-failure messages that m_malloc_fail picks between
 * and the int conversion error in mp_obj_get_int.
 */
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// <summary>
    /// Placeholders follow the arguments at each raising site. %s takes a C string such as a type
    /// name, and %d and %u take numbers. %q takes a qstr id, as type-&gt;name does in mp_get_index.
    /// An edited entry must keep its placeholders in the order the site passes them.
    /// </summary>
    public static readonly string[] translate_messages =
    {
        "can't convert %s to int",
        "memory allocation failed, heap is locked",
        "memory allocation failed, allocating %u bytes",
        "small int overflow", "division by zero", "negative shift count",
        "negative power with no float support", "zero step", "%q index out of range", "substring not found",
        "bad format string", "bad typecode", "object with buffer protocol required", "int too big to convert", "can't convert '%s' object to str implicitly", "empty separator",
        "not enough arguments for format string", "not all arguments converted during string formatting",
        "negative count",
        "int() arg 2 must be >= 2 and <= 36", "invalid syntax for integer", "decimal numbers not supported",
        "unexpected indent", "unindent doesn't match any outer indent level", "expected an indented block", "unterminated string literal",
        "invalid syntax", "'return' outside function", "'yield' outside function", "can't assign to expression", "identifier redefined as global", "no binding for nonlocal found",
        "function takes %d positional arguments but %d were given", 
        "unexpected keyword argument '%q'", "function missing %d required arguments",
        "local variable referenced before assignment",
        "no active exception to reraise", "generator ignored GeneratorExit", "issubclass() arg 1 must be a class", "pow() 3rd argument cannot be 0", "maximum recursion depth exceeded",
        "can't send non-None value to a just-started generator", "generator already executing", "can't pend throw to just-started generator",
        "popitem(): dictionary is empty", "object '%s' isn't a tuple or list", "requested length %d but object has length %d",
        "%q indices must be integers, not %s", "object of type '%s' has no len()", "'%s' object isn't subscriptable",
        "'%s' object doesn't support item assignment",
        "object not in sequence", "unhashable type: '%s'",
        "'%s' object has no attribute '%q'", "'%s' object isn't an iterator", "'%s' object isn't callable", "'%s' object isn't iterable", "arg is an empty sequence", "call super().__init__() first", "can't set attribute", "cannot create '%q' instances", "cannot import name %q", "chr() arg not in range(0x110000)", "exceptions must derive from BaseException", "function doesn't take keyword arguments", "function expected at most %d arguments, got %d", "name '%q' isn't defined", "need more than %d values to unpack", "no module named '%q'", "ord() expected a character, but string of length %d found", "too many values to unpack (expected %d)", "type '%s' isn't an acceptable base type", "unsupported type for %q: '%s'", "unsupported types for %q: '%s', '%s'", "argument num/types mismatch",
    };
}
