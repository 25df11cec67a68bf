/*
 * Defines the qstr ids as MP_QSTR_ constants and derives each one's text from the constant's own
 * name by reflection. Ids below 275 become qstr_static_names, which init_text writes into the
 * const pool at exactly those slots. Ids from 275 up become qstr_extra_names, which qstr_init
 * interns in order, so each must receive the next free id for its constant to match.
 */
using System.Linq;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    /// <summary>
    /// The extras run without gaps from 275 to 291 and repeat no static name. A gap would hand
    /// qstr_init a null name, and a repeat would make qstr_from_strn return the older id and shift
    /// every later one.
    /// </summary>
    public static readonly string[] qstr_static_names = qstr_names_from_constants(0, 275), qstr_extra_names = qstr_names_from_constants(275, -1);
    static string[] qstr_names_from_constants(long first, long count)
    {
        // MP_QSTRnull lacks the underscore after the prefix, so it is skipped. The text is the
        // name minus its 8-character prefix. Two constants sharing a value would make ToDictionary
        // throw during type initialization, and the unboxing cast needs every such constant to be
        // a long.
        var constants = typeof(Globals).GetFields().Where(f => f.IsLiteral && f.Name.StartsWith("MP_QSTR_")).ToDictionary(f => (long)f.GetValue(null), f => f.Name[8..]);
        // With count -1 the array runs up to the highest id: 291 + 1 - 275 gives 17 extras.
        var names = new string[count < 0 ? constants.Keys.Max() + 1 - first : count];
        for (var i = 0; i < names.Length; i++)
            if (constants.TryGetValue(first + i, out var n)) names[i] = (n.StartsWith("_lt_") ? "<" + n[4..^4] + ">" : n).Replace("_star_", "*");
        return names;
    }
    /// <summary>
    /// These values are the ids other code passes around, and each must equal its string's position
    /// in the pools; only the numbers matter, not the declaration order. MP_QSTR_ is the empty
    /// string at id 1.
    /// </summary>
    public const long MP_QSTRnull = 0, MP_QSTR_ = 1, MP_QSTR___main__ = 3, MP_QSTR___build_class__ = 4,
        MP_QSTR_builtins = 5, MP_QSTR___enter__ = 6, MP_QSTR___contains__ = 7, MP_QSTR___class__ = 9,
        MP_QSTR___eq__ = 10, MP_QSTR___init__ = 12, MP_QSTR___ne__ = 13, MP_QSTR___getitem__ = 15,
        MP_QSTR___lt__ = 16, MP_QSTR___call__ = 17, MP_QSTR___repr__ = 18, MP_QSTR___lshift__ = 19,
        MP_QSTR___iter__ = 20, MP_QSTR___next__ = 21, MP_QSTR___exit__ = 22, MP_QSTR___le__ = 23,
        MP_QSTR___str__ = 24, MP_QSTR___gt__ = 25, MP_QSTR___bool__ = 26, MP_QSTR___rshift__ = 27,
        MP_QSTR___hash__ = 28, MP_QSTR___len__ = 29, MP_QSTR___iadd__ = 30, MP_QSTR___isub__ = 31,
        MP_QSTR___floordiv__ = 32, MP_QSTR___repl_print__ = 33, MP_QSTR___imul__ = 34, MP_QSTR___setitem__ = 35,
        MP_QSTR___add__ = 36, MP_QSTR___sub__ = 37, MP_QSTR_BaseException = 38, MP_QSTR_abs = 43,
        MP_QSTR_errno = 44, MP_QSTR___name__ = 49, MP_QSTR___invert__ = 50, MP_QSTR___module__ = 51,
        MP_QSTR___file__ = 54, MP_QSTR___mul__ = 55, MP_QSTR_print = 56, MP_QSTR_ArithmeticError = 57,
        MP_QSTR_AssertionError = 58, MP_QSTR_AttributeError = 59, MP_QSTR_StopIteration = 60, MP_QSTR___mod__ = 61,
        MP_QSTR_bytes = 62, MP_QSTR___ge__ = 63, MP_QSTR___or__ = 65, MP_QSTR_tuple = 67,
        MP_QSTR___qualname__ = 68, MP_QSTR_bound_method = 69, MP_QSTR_staticmethod = 72, MP_QSTR___delitem__ = 73,
        MP_QSTR_all = 75, MP_QSTR_sorted = 76, MP_QSTR___pow__ = 77, MP_QSTR_object = 78, MP_QSTR_module = 79,
        MP_QSTR__lt_module_gt_ = 81, MP_QSTR__lt_lambda_gt_ = 82, MP_QSTR__lt_listcomp_gt_ = 83,
        MP_QSTR_range = 84, MP_QSTR__lt_genexpr_gt_ = 85, MP_QSTR__lt_string_gt_ = 86, MP_QSTR_GeneratorExit = 88,
        MP_QSTR___getattr__ = 89, MP_QSTR_IndentationError = 90, MP_QSTR__lt_dictcomp_gt_ = 91,
        MP_QSTR_callable = 92, MP_QSTR_KeyboardInterrupt = 93, MP_QSTR_function = 96, MP_QSTR_generator = 97,
        MP_QSTR_property = 98, MP_QSTR_NotImplementedError = 99, MP_QSTR___and__ = 100,
        MP_QSTR_OverflowError = 101, MP_QSTR_ReloadException = 102, MP_QSTR_RuntimeError = 103,
        MP_QSTR_NoneType = 105, MP_QSTR___truediv__ = 106, MP_QSTR_isinstance = 107,
        MP_QSTR_ZeroDivisionError = 111, MP_QSTR_any = 112, MP_QSTR_chr = 114, MP_QSTR_eval = 117,
        MP_QSTR_exec = 119, MP_QSTR_ellipsis = 121, MP_QSTR_Ellipsis = 122, MP_QSTR_slice = 124,
        MP_QSTR_iterator = 125, MP_QSTR_EOFError = 126, MP_QSTR_classmethod = 129, MP_QSTR_super = 130,
        MP_QSTR_split = 131, MP_QSTR___xor__ = 132, MP_QSTR___neg__ = 134, MP_QSTR_index = 137,
        MP_QSTR___pos__ = 138, MP_QSTR_iter = 139, MP_QSTR_Exception = 140, MP_QSTR_len = 141,
        MP_QSTR_lstrip = 142, MP_QSTR_max = 143, MP_QSTR_next = 144, MP_QSTR_count = 145, MP_QSTR_min = 146,
        MP_QSTR_KeyError = 147, MP_QSTR_repr = 149, MP_QSTR_bool = 150, MP_QSTR_rstrip = 151, MP_QSTR_list = 152,
        MP_QSTR_strip = 153, MP_QSTR_format = 154, MP_QSTR_endswith = 156, MP_QSTR_fromkeys = 157,
        MP_QSTR_NameError = 158, MP_QSTR___abs__ = 160, MP_QSTR_ImportError = 161, MP_QSTR_lower = 165,
        MP_QSTR_dict = 167, MP_QSTR_TypeError = 168, MP_QSTR_LookupError = 169, MP_QSTR_ord = 170,
        MP_QSTR_upper = 173, MP_QSTR_pow = 175, MP_QSTR___del__ = 177, MP_QSTR_SystemExit = 178,
        MP_QSTR___int__ = 179, MP_QSTR__lt_stdin_gt_ = 180, MP_QSTR_IndexError = 181, MP_QSTR_getattr = 182,
        MP_QSTR_clear = 183, MP_QSTR_type = 184, MP_QSTR_cell = 186, MP_QSTR_sum = 187, MP_QSTR_join = 188,
        MP_QSTR_int = 189, MP_QSTR_find = 190, MP_QSTR_append = 191, MP_QSTR_copy = 192, MP_QSTR_items = 193,
        MP_QSTR_extend = 194, MP_QSTR_str = 197, MP_QSTR_MemoryError = 199, MP_QSTR_remove = 200,
        MP_QSTR_globals = 201, MP_QSTR_ValueError = 202, MP_QSTR_sort = 203, MP_QSTR_values = 204,
        MP_QSTR_pop = 205, MP_QSTR_keys = 206, MP_QSTR_get = 208, MP_QSTR_send = 209, MP_QSTR_args = 211,
        MP_QSTR_startswith = 213, MP_QSTR_key = 214, MP_QSTR_hasattr = 215, MP_QSTR_sep = 216, MP_QSTR_value = 217,
        MP_QSTR_file = 220, MP_QSTR_update = 225, MP_QSTR_closure = 228, MP_QSTR_getter = 230, MP_QSTR_name = 236,
        MP_QSTR_end = 238, MP_QSTR_OSError = 239, MP_QSTR_setdefault = 240, MP_QSTR_match = 245,
        MP_QSTR_self = 248, MP_QSTR_isdigit = 256, MP_QSTR_step = 258, MP_QSTR_SyntaxError = 262,
        MP_QSTR_replace = 265, MP_QSTR_isspace = 267, MP_QSTR_isalpha = 271, MP_QSTR_reverse = 275,
        MP_QSTR_popitem = 276, MP_QSTR__star_ = 277, MP_QSTR_little = 241, MP_QSTR_to_bytes = 163, MP_QSTR_from_bytes = 246,
        MP_QSTR_rfind = 135, MP_QSTR_rindex = 115, MP_QSTR_decode = 174, MP_QSTR_rsplit = 80, MP_QSTR_encode = 162, MP_QSTR_insert = 196,
        MP_QSTR_dict_view = 109, MP_QSTR_dict_items = 155, MP_QSTR_dict_keys = 123, MP_QSTR_dict_values = 133, MP_QSTR_isupper = 278, MP_QSTR_islower = 279,
        MP_QSTR_EPERM = 257, MP_QSTR_ENOENT = 263, MP_QSTR_EIO = 252, MP_QSTR_EBADF = 260, MP_QSTR_EAGAIN = 268, MP_QSTR_ENOMEM = 270,
        MP_QSTR_EACCES = 280, MP_QSTR_EEXIST = 281, MP_QSTR_ENODEV = 282, MP_QSTR_EISDIR = 283, MP_QSTR_EINVAL = 284, MP_QSTR_ENOSPC = 285,
        MP_QSTR_throw = 195, MP_QSTR_close = 198, MP_QSTR_pend_throw = 247, MP_QSTR_setter = 232,
        MP_QSTR_deleter = 286, MP_QSTR_fget = 287, MP_QSTR_fset = 288, MP_QSTR_fdel = 289, MP_QSTR_doc = 290, MP_QSTR_default = 291,
        MP_QSTR_dir = 118, MP_QSTR_hash = 136, MP_QSTR_id = 266, MP_QSTR_hex = 127, MP_QSTR_oct = 159, MP_QSTR_bin = 113, MP_QSTR_divmod = 71,
        MP_QSTR_issubclass = 110, MP_QSTR_setattr = 226, MP_QSTR_locals = 74, MP_QSTR___import__ = 64, MP_QSTR___path__ = 66;
}
