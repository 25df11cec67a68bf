/*
 * Fixed-layout structs for the object model and runtime state. Objects start with a pointer to an
 * _mp_obj_type_t, whose function-pointer slots handle print, construction, calls, operators,
 * attributes, subscripts, iteration and buffers for that type. Explicit offsets fix each size,
 * matching the offsets that the module data blocks use. Every function pointer takes GlobalData*,
 * the one struct that holds each module's state.
 */
namespace CircuitPythonNative;
/// <summary>
/// prev links these buffers into a stack whose top is kept in mp_state_ctx_t.nlr_top.
/// </summary>
public unsafe struct nlr_buf_t { public nlr_buf_t* prev; public byte* ret_val; }
/// <summary>
/// The struct is 120 bytes. flags and name share the word at offset 8 (flags at 8–9, name at
/// 10–11), and offsets 12–15 are padding.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 120)] public unsafe struct _mp_obj_type_t
{
    /// <summary>
    /// Offset 0 holds a type pointer, matching the layout of the object structs below.
    /// </summary>
    [FieldOffset(0)] public _mp_obj_type_t* type;
    [FieldOffset(8)] public ushort flags;
    [FieldOffset(10)] public ushort name;
    [FieldOffset(16)] public delegate*<GlobalData*, mp_print_t*, byte*, int, void> print;
    [FieldOffset(24)] public delegate*<GlobalData*, _mp_obj_type_t*, long, byte**, mp_map_t*, byte*> make_new;
    [FieldOffset(32)] public delegate*<GlobalData*, byte*, long, long, byte**, byte*> call;
    [FieldOffset(40)] public delegate*<GlobalData*, int, byte*, byte*> unary_op;
    [FieldOffset(48)] public delegate*<GlobalData*, int, byte*, byte*, byte*> binary_op;
    [FieldOffset(56)] public delegate*<GlobalData*, byte*, long, byte**, void> attr;
    [FieldOffset(64)] public delegate*<GlobalData*, byte*, byte*, byte*, byte*> subscr;
    [FieldOffset(72)] public delegate*<GlobalData*, byte*, mp_obj_iter_buf_t*, byte*> getiter;
    [FieldOffset(80)] public delegate*<GlobalData*, byte*, byte*> iternext;
    /// <summary>
    /// Takes an mp_buffer_info_t to fill and a long, and returns a long.
    /// </summary>
    [FieldOffset(88)] public delegate*<GlobalData*, byte*, mp_buffer_info_t*, long, long> buffer_p;
    [FieldOffset(96)] public void* protocol;
    [FieldOffset(104)] public void* parent;
    [FieldOffset(112)] public mp_obj_dict_t* locals_dict;
}
/// <summary>
/// Reading an object through this view yields its type, because the object structs here put the
/// type pointer at offset 0.
/// </summary>
public unsafe struct mp_obj_base_t { public _mp_obj_type_t* type; }
/// <summary>
/// 16 bytes: the type, then the value as a long; objbool holds the two instances.
/// </summary>
public unsafe struct _mp_obj_bool_t { public _mp_obj_type_t* type; public long value; }
public unsafe struct mp_map_elem_t { public byte* key, value; }
public unsafe struct _mp_rom_map_elem_t { public byte* key, value; }
/// <summary>
/// 24 bytes: three one-byte flags at 0–2, used as an int at 4, alloc as a long at 8 and the entry
/// table at 16.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)] public unsafe struct mp_map_t
{
    [FieldOffset(0)] public byte all_keys_are_qstrs;
    [FieldOffset(1)] public byte is_fixed;
    [FieldOffset(2)] public byte is_ordered;
    [FieldOffset(4)] public int used;
    [FieldOffset(8)] public long alloc;
    [FieldOffset(16)] public mp_map_elem_t* table;
}
/// <summary>
/// The map is embedded at offset 8, so the size is 8 + 24 = 32 bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 32)] public unsafe struct mp_obj_dict_t { [FieldOffset(0)] public _mp_obj_type_t* type; [FieldOffset(8)] public mp_map_t map; }
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 32)] public unsafe struct mp_obj_str_t
{
    [FieldOffset(0)] public _mp_obj_type_t* type;
    [FieldOffset(8)] public long hash;
    [FieldOffset(16)] public long len;
    [FieldOffset(24)] public byte* data;
}
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)] public unsafe struct mp_obj_tuple_t { [FieldOffset(0)] public _mp_obj_type_t* type; [FieldOffset(8)] public long len; [FieldOffset(16)] public byte* items; }
public unsafe struct mp_obj_list_t { public _mp_obj_type_t* type; public long alloc, len; public byte** items; }
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)] public unsafe struct _mp_obj_module_t { [FieldOffset(0)] public _mp_obj_type_t* type; [FieldOffset(8)] public mp_obj_dict_t* globals; }
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)] public unsafe struct _mp_obj_none_t { [FieldOffset(0)] public _mp_obj_type_t* type; }
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)] public unsafe struct _mp_obj_singleton_t { [FieldOffset(0)] public _mp_obj_type_t* type; [FieldOffset(8)] public long name; }
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)] public unsafe struct _mp_obj_fun_builtin_fixed_t { [FieldOffset(0)] public _mp_obj_type_t* type; [FieldOffset(8)] public void* fun; }
/// <summary>
/// A nonzero fixed_buf marks a caller-owned buffer that the vstr code never frees or grows. len of
/// the alloc bytes are in use.
/// </summary>
public unsafe struct vstr_t { public long alloc, len; public byte* buf; public byte fixed_buf; }
/// <summary>
/// data is passed back as the second argument of print_strn; vstr_printer stores the vstr pointer
/// there.
/// </summary>
public unsafe struct mp_print_t { public byte* data; public delegate*<GlobalData*, byte*, byte*, long, void> print_strn; }
public struct __va_list_tag { public IntPtr handle; public long index; }
/// <summary>
/// Three bytes: length fills the first two, then a single data byte sits at offset 2.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 3)] public struct compressed_string_t { [FieldOffset(0)] public ushort length; [FieldOffset(2)] public byte data; }
/// <summary>
/// 40 bytes; prev chains each pool to the one before it.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 40)] public unsafe struct qstr_pool_t
{
    [FieldOffset(0)] public qstr_pool_t* prev;
    [FieldOffset(8)] public long total_prev_len;
    [FieldOffset(16)] public long alloc;
    [FieldOffset(24)] public long len;
    [FieldOffset(32)] public byte* qstrs;
}
public struct gc_info_t { public long total, used, free, max_free, num_1block, num_2block, max_block; }
/// <summary>
/// Holds a buffer pointer, its length and a typecode.
/// </summary>
public unsafe struct mp_buffer_info_t { public byte* buf; public long len, typecode; }
public unsafe struct mp_obj_iter_buf_t { public _mp_obj_type_t* type; public byte* buf0, buf1, buf2; }
public struct mp_bound_slice_t { public long start, stop, step; }
/// <summary>
/// qst and flags pack into the first four bytes. defval starts at 8 after padding, which gives 16
/// bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)] public unsafe struct _mp_arg_t { [FieldOffset(0)] public ushort qst; [FieldOffset(2)] public ushort flags; [FieldOffset(8)] public byte* defval; }
public unsafe struct mp_arg_val_t { public byte* u_obj; }
public unsafe struct mp_obj_property_t { public _mp_obj_type_t* type; public byte* getter, setter, deleter; }
/// <summary>
/// Starts with a full 120-byte type object, so a pointer to it also works as an _mp_obj_type_t*.
/// n_fields and fields follow at 120 and 128.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 8, Size = 136)] public unsafe struct _mp_obj_namedtuple_type_t
{
    [FieldOffset(0)] public _mp_obj_type_t @base;
    [FieldOffset(120)] public long n_fields;
    [FieldOffset(128)] public long fields;
}
public unsafe partial struct mp_state_ctx_t { public nlr_buf_t* nlr_top; }
/// <summary>
/// The layout is sequential, so field order is memory order. Each field is one module's ModuleData,
/// plus mp_state_ctx, with the large main block last.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 8)] public struct GlobalData
{
    public Modules.qstr.ModuleData qstr;
    public Modules.translate.ModuleData translate;
    public Modules.unicode.ModuleData unicode;
    public Modules.objnone.ModuleData objnone;
    public Modules.objsingleton.ModuleData objsingleton;
    public Modules.objfun.ModuleData objfun;
    public Modules.objgenerator.ModuleData objgenerator;
    public Modules.objproperty.ModuleData objproperty;
    public Modules.objmodule.ModuleData objmodule;
    public Modules.modsys.ModuleData modsys;
    public Modules._frozen_mpy.ModuleData _frozen_mpy;
    public Modules.scope.ModuleData scope;
    public Modules.gc.ModuleData gc;
    public Modules.objclosure.ModuleData objclosure;
    public Modules.objpolyiter.ModuleData objpolyiter;
    public Modules.stdout_helpers.ModuleData stdout_helpers;
    public Modules.binary.ModuleData binary;
    public Modules.emitglue.ModuleData emitglue;
    public Modules.frozenmod.ModuleData frozenmod;
    public Modules.opmethods.ModuleData opmethods;
    public Modules.abort_.ModuleData abort_;
    public Modules.argcheck.ModuleData argcheck;
    public Modules.objattrtuple.ModuleData objattrtuple;
    public Modules.modmicropython.ModuleData modmicropython;
    public Modules.objcell.ModuleData objcell;
    public Modules.modcollections.ModuleData modcollections;
    public Modules.modio.ModuleData modio;
    public Modules.parsenum.ModuleData parsenum;
    public Modules.objgetitemiter.ModuleData objgetitemiter;
    public Modules.sequence.ModuleData sequence;
    public Modules.objtype.ModuleData objtype;
    public Modules.objbool.ModuleData objbool;
    public Modules.objint.ModuleData objint;
    public Modules.objstr.ModuleData objstr;
    public Modules.objtuple.ModuleData objtuple;
    public Modules.objlist.ModuleData objlist;
    public Modules.objdict.ModuleData objdict;
    public Modules.objslice.ModuleData objslice;
    public Modules.objrange.ModuleData objrange;
    public Modules.objexcept.ModuleData objexcept;
    public Modules.modbuiltins.ModuleData modbuiltins;
    /// <summary>
    /// Declared partial across files: nlr_top is declared here, parser_state alongside the parser
    /// types.
    /// </summary>
    public mp_state_ctx_t mp_state_ctx;
    public Modules.main.ModuleData main;
}
