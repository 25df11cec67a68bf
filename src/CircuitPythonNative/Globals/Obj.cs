/*
 * Defines the operator, print-kind, map-lookup and parse-mode codes and the tagged encoding of
 * object values. A pointer-sized word is a small int when bit 0 is set, a qstr when the low three
 * bits are 010, and otherwise an object pointer. Also holds helpers that turn statically placed
 * memory into types, fixed dicts and builtin function objects.
 */
using System.Runtime.CompilerServices;
namespace CircuitPythonNative;
public static unsafe partial class Globals
{
    public const int MP_UNARY_OP_POSITIVE = 0, MP_UNARY_OP_NEGATIVE = 1, MP_UNARY_OP_INVERT = 2, MP_UNARY_OP_NOT = 3,
        MP_UNARY_OP_BOOL = 4, MP_UNARY_OP_LEN = 5, MP_UNARY_OP_HASH = 6, MP_UNARY_OP_ABS = 7;
    public const int MP_BINARY_OP_LESS = 0, MP_BINARY_OP_MORE = 1, MP_BINARY_OP_EQUAL = 2, MP_BINARY_OP_NOT_EQUAL = 5, MP_BINARY_OP_IN = 6, MP_BINARY_OP_IS = 7,
        MP_BINARY_OP_EXCEPTION_MATCH = 8, MP_BINARY_OP_NOT_IN = 9, MP_BINARY_OP_IS_NOT = 10,
        MP_BINARY_OP_INPLACE_OR = 11, MP_BINARY_OP_INPLACE_ADD = 16, MP_BINARY_OP_INPLACE_MULTIPLY = 18,
        MP_BINARY_OP_INPLACE_POWER = 23,
        MP_BINARY_OP_OR = 24, MP_BINARY_OP_XOR = 25, MP_BINARY_OP_AND = 26, MP_BINARY_OP_LSHIFT = 27,
        MP_BINARY_OP_RSHIFT = 28, MP_BINARY_OP_ADD = 29, MP_BINARY_OP_SUBTRACT = 30, MP_BINARY_OP_MULTIPLY = 31, MP_BINARY_OP_FLOOR_DIVIDE = 33,
        MP_BINARY_OP_MODULO = 35, MP_BINARY_OP_POWER = 36, MP_BINARY_OP_DIVMOD = 37, MP_BINARY_OP_CONTAINS = 38,
        MP_BINARY_OP_INPLACE_OFFSET = 13;
    public const int PRINT_STR = 0, PRINT_REPR = 1, PRINT_EXC = 2, PRINT_JSON = 3;
    public const int MP_MAP_LOOKUP = 0, MP_MAP_LOOKUP_ADD_IF_NOT_FOUND = 1, MP_MAP_LOOKUP_REMOVE_IF_FOUND = 2;
    public const int MP_PARSE_SINGLE_INPUT = 0, MP_PARSE_FILE_INPUT = 1, MP_PARSE_EVAL_INPUT = 2;
    /// <summary>
    /// Small ints carry 63 bits, so the range is -2^62 to 2^62 - 1 and the shifted value still fits
    /// in a word.
    /// </summary>
    public const long MP_SMALL_INT_MAX = (1L << 62) - 1, MP_SMALL_INT_MIN = -(1L << 62);
    public static readonly byte* MP_OBJ_SENTINEL = (byte*)4;
    public static byte* MP_OBJ_STOP_ITERATION => MP_OBJ_SENTINEL;
    /// <summary>
    /// Example: 5 encodes as 11 and -3 as -5; the arithmetic shift in MP_OBJ_SMALL_INT_VALUE
    /// restores the sign.
    /// </summary>
    public static byte* MP_OBJ_NEW_SMALL_INT(long value) => (byte*)((value << 1) | 1);
    public static long MP_OBJ_SMALL_INT_VALUE(byte* o) => (long)o >> 1;
    public static bool MP_SMALL_INT_FITS(long value) => value >= MP_SMALL_INT_MIN && value <= MP_SMALL_INT_MAX;
    public static bool mp_obj_is_small_int(byte* o) => ((long)o & 1) != 0;
    /// <summary>
    /// Example: qstr 7 encodes as 58. Tag 2 never has bit 0 set, so a qstr never reads as a small
    /// int.
    /// </summary>
    public static byte* MP_OBJ_NEW_QSTR(long q) => (byte*)((q << 3) | 2);
    public static long MP_OBJ_QSTR_VALUE(byte* o) => (long)o >> 3;
    public static bool mp_obj_is_qstr(byte* o) => ((long)o & 7) == 2;
    public static bool mp_obj_is_obj(byte* o) => ((long)o & 3) == 0 && o != null;
    public static bool mp_obj_is_type(byte* o, _mp_obj_type_t* type) => mp_obj_is_obj(o) && ((mp_obj_base_t*)o)->type == type;
    public static byte* mp_const_none(GlobalData* data) => (byte*)&data->objnone.mp_const_none_obj;
    public static byte* mp_const_true(GlobalData* data) => (byte*)&data->objbool.mp_const_true_obj;
    public static byte* mp_const_false(GlobalData* data) => (byte*)&data->objbool.mp_const_false_obj;
    public static byte* mp_obj_new_bool(GlobalData* data, bool value) => value ? mp_const_true(data) : mp_const_false(data);
    public static byte* mp_const_empty_tuple(GlobalData* data) => (byte*)&data->objtuple.mp_const_empty_tuple_obj;
    /// <summary>
    /// The pointer stays valid only because u8 literals live in static data that never moves. A
    /// span over stack or heap memory must not be passed here.
    /// </summary>
    public static byte* cstr(ReadOnlySpan<byte> text) => (byte*)Unsafe.AsPointer(ref MemoryMarshal.GetReference(text));
    public static compressed_string_t* MP_ERROR_TEXT(GlobalData* data, ReadOnlySpan<byte> original) => translate(data, cstr(original));
    /// <summary>
    /// Allocation failure raises MemoryError through m_malloc, and the memory comes back zeroed.
    /// </summary>
    public static T* m_new_obj<T>(GlobalData* data) where T : unmanaged => (T*)m_malloc(data, sizeof(T), 0);
    public static T* m_new<T>(GlobalData* data, long count) where T : unmanaged => (T*)m_malloc(data, sizeof(T) * count, 0);
    /// <summary>
    /// The qstr name is truncated to 16 bits.
    /// </summary>
    public static _mp_obj_type_t* mp_init_type(GlobalData* data, _mp_obj_type_t* type, long name) { type->type = &data->objtype.mp_type_type; type->name = (ushort)name; return type; }
    public static mp_obj_dict_t* mp_init_fixed_dict(GlobalData* data, void* dict, _mp_rom_map_elem_t* table, long n)
    { var d = (mp_obj_dict_t*)dict; d->type = &data->objdict.mp_type_dict; mp_map_init_fixed_table(data, &d->map, n, (byte**)table); return d; }
    static byte* fun2(GlobalData* data, void* f, delegate*<GlobalData*, byte*, byte*, byte*> fun) => fun_fixed(data, f, 2, fun);
    /// <summary>
    /// The type is picked by offset from mp_type_fun_builtin_0, so n selects among consecutive
    /// fixed-arity function types; fun2 passes 2.
    /// </summary>
    static byte* fun_fixed(GlobalData* data, void* f, int n, void* fun) { var o = (_mp_obj_fun_builtin_fixed_t*)f; o->type = &data->objfun.mp_type_fun_builtin_0 + n; o->fun = fun; return (byte*)f; }
    static byte* fun_var(GlobalData* data, void* f, int min, int max, void* fun, byte takes_kw = 0) {
        var o = (Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp*)f;
        // Fills f as a variable-arity builtin: the var function type, the takes_kw flag, the
        // minimum and maximum argument counts as bytes, then the function pointer.
        o->Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_var; o->Byte1 = takes_kw; o->Byte2 = (byte)min; o->Byte3 = (byte)max; *(void**)&o->Struct5 = fun; return (byte*)f;
    }
    /// <summary>
    /// Map keys are stored as qstr objects, not raw ids.
    /// </summary>
    static _mp_rom_map_elem_t entry(long q, void* value) => new _mp_rom_map_elem_t { key = MP_OBJ_NEW_QSTR(q), value = (byte*)value };
}
