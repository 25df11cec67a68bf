using System;
using CircuitPythonNative.AnonymousTypes;
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  static _mp_rom_map_elem_t fun0(GlobalData* data, long q, void* f, delegate*<GlobalData*, byte*> fun) => entry(q, fun_fixed(data, f, 0, fun));
  static _mp_rom_map_elem_t fun1(GlobalData* data, long q, void* f, delegate*<GlobalData*, byte*, byte*> fun) => entry(q, fun_fixed(data, f, 1, fun));
  static _mp_rom_map_elem_t fun2(GlobalData* data, long q, void* f, delegate*<GlobalData*, byte*, byte*, byte*> fun) => entry(q, fun_fixed(data, f, 2, fun));
  static _mp_rom_map_elem_t funv(GlobalData* data, long q, void* f, int min, int max, delegate*<GlobalData*, long, byte**, byte*> fun) => entry(q, fun_var(data, f, min, max, fun));
  static byte* fun2(GlobalData* data, void* f, delegate*<GlobalData*, byte*, byte*, byte*> fun) => fun_fixed(data, f, 2, fun);
  static byte* fun_fixed(GlobalData* data, void* f, int n, void* fun) { var o = (_mp_obj_fun_builtin_fixed_t*)f; o->type = &data->objfun.mp_type_fun_builtin_0 + n; o->fun = fun; return (byte*)f; }
  static byte* fun_var(GlobalData* data, void* f, int min, int max, void* fun, byte takes_kw = 0) {
    var o = (Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp*)f;
    o->Struct0.StructPointer0 = &data->objfun.mp_type_fun_builtin_var; o->Byte1 = takes_kw; o->Byte2 = (byte)min; o->Byte3 = (byte)max; *(void**)&o->Struct5 = fun; return (byte*)f;
  }
  static _mp_rom_map_elem_t entry(long q, void* value) => new _mp_rom_map_elem_t { key = MP_OBJ_NEW_QSTR(q), value = (byte*)value };
  static mp_obj_dict_t* fill_table(GlobalData* data, void* dict, _mp_rom_map_elem_t* table, params _mp_rom_map_elem_t[] a) {
    a.CopyTo(new Span<_mp_rom_map_elem_t>(table, a.Length)); return mp_init_fixed_dict(data, dict, table, a.Length);
  }
  static void init_module(GlobalData* data, _mp_obj_module_t* m, long name, params _mp_rom_map_elem_t[] a) {
    var t = (_mp_rom_map_elem_t*)(m + 1);
    m->type = &data->objmodule.mp_type_module; m->globals = fill_table(data, t + a.Length + 1, t, [entry(MP_QSTR___name__, MP_OBJ_NEW_QSTR(name)), .. a]);
  }
  /// Items above 9 are objects, the others small ints.
  static byte* init_tuple(GlobalData* data, void* p, params long[] a) {
    var t = (mp_obj_tuple_t*)p; t->type = &data->objtuple.mp_type_tuple; t->len = a.Length;
    for (var i = 0; i < a.Length; i++) (&t->items)[i] = a[i] > 9 ? (byte*)a[i] : MP_OBJ_NEW_SMALL_INT(a[i]);
    return (byte*)p;
  }
  static byte* init_str(GlobalData* data, mp_obj_str_t* o, byte* at, ReadOnlySpan<byte> text, bool bytes) {
    text.CopyTo(new Span<byte>(at, text.Length));
    *o = new mp_obj_str_t { type = bytes ? &data->objstr.mp_type_bytes : &data->objstr.mp_type_str, hash = qstr_compute_hash(data, at, text.Length), len = text.Length, data = at };
    return (byte*)o;
  }
  public static void init_modules(GlobalData* data) {
    var sys = &data->modsys; var s = &data->mp_state_ctx; s->mp_sys_path_obj.type = s->mp_sys_argv_obj.type = &data->objlist.mp_type_list;
    init_module(data, &sys->mp_module_sys, MP_QSTR_sys, entry(MP_QSTR_path, &s->mp_sys_path_obj), entry(MP_QSTR_argv, &s->mp_sys_argv_obj),
      entry(MP_QSTR_version, init_str(data, &sys->version_obj, &sys->_str, "3.4.0"u8, false)), entry(MP_QSTR_version_info, init_tuple(data, &sys->mp_sys_version_info_obj, 3, 4, 0)),
      entry(MP_QSTR_implementation, init_tuple(data, &sys->mp_sys_implementation_obj, (long)MP_OBJ_NEW_QSTR(MP_QSTR_dotnet), (long)init_tuple(data, &sys->mp_sys_implementation_version_info_obj, 0, 1, 0))),
      entry(MP_QSTR_byteorder, MP_OBJ_NEW_QSTR(MP_QSTR_little)), entry(MP_QSTR_maxsize, MP_OBJ_NEW_SMALL_INT(MP_SMALL_INT_MAX)),
      funv(data, MP_QSTR_exit, &sys->mp_sys_exit_obj, 0, 1, &sys_exit), funv(data, MP_QSTR_print_exception, &sys->mp_sys_print_exception_obj, 1, 2, &sys_print_exception));
    var mp = &data->modmicropython;
    init_module(data, &mp->mp_module_micropython, MP_QSTR_micropython, fun1(data, MP_QSTR_const, &mp->mp_micropython_const_obj, &mp_identity),
      funv(data, MP_QSTR_opt_level, &mp->mp_micropython_opt_level_obj, 0, 1, &micropython_opt_level),
      fun0(data, MP_QSTR_heap_lock, &mp->mp_micropython_heap_lock_obj, &micropython_heap_lock), fun0(data, MP_QSTR_heap_unlock, &mp->mp_micropython_heap_unlock_obj, &micropython_heap_unlock));
    init_stream_types(data); var f = &data->vfs_posix_file;
    init_module(data, &data->modio.mp_module_io, MP_QSTR_io, entry(MP_QSTR_open, &f->mp_builtin_open_obj), entry(MP_QSTR_FileIO, &f->mp_type_vfs_posix_fileio), entry(MP_QSTR_TextIOWrapper, &f->mp_type_vfs_posix_textio));
    var co = &data->modcollections;
    init_module(data, &co->mp_module_collections, MP_QSTR_collections, fun2(data, MP_QSTR_namedtuple, &co->mp_collections_namedtuple_obj, &collections_namedtuple));
    var ba = &data->modbinascii;
    init_module(data, &ba->mp_module_binascii, MP_QSTR_binascii, funv(data, MP_QSTR_hexlify, &ba->binascii_hexlify_obj, 1, 2, &mod_binascii_hexlify),
      fun1(data, MP_QSTR_unhexlify, &ba->binascii_unhexlify_obj, &mod_binascii_unhexlify), fun1(data, MP_QSTR_a2b_base64, &ba->binascii_a2b_base64_obj, &mod_binascii_a2b_base64),
      fun1(data, MP_QSTR_b2a_base64, &ba->binascii_b2a_base64_obj, &mod_binascii_b2a_base64));
    init_re(data); var js = &data->modjson;
    init_module(data, &js->mp_module_json, MP_QSTR_json, fun1(data, MP_QSTR_dumps, &js->mod_json_dumps_obj, &json_dumps), fun1(data, MP_QSTR_loads, &js->mod_json_loads_obj, &json_loads));
    var er = &data->moderrno; _mp_rom_map_elem_t[] codes = new _mp_rom_map_elem_t[12], names = new _mp_rom_map_elem_t[13]; names[0] = entry(MP_QSTR_errorcode, &er->mp_errno_dict);
    for (var i = 0; i < 12; i++) {
      var n = MP_OBJ_NEW_SMALL_INT(errno_table[2 * i]); codes[i] = new() { key = n, value = mp_errno_to_str(data, n) }; names[i + 1] = entry(errno_table[2 * i + 1], n);
    }
    fill_table(data, &er->mp_errno_dict, &er->errorcode_table, codes)->map.all_keys_are_qstrs = 0; init_module(data, &er->mp_module_errno, MP_QSTR_errno, names);
    var gc = &data->modgc;
    init_module(data, &gc->mp_module_gc, MP_QSTR_gc, fun0(data, MP_QSTR_collect, &gc->gc_collect_obj, &gc_collect_fun),
      fun0(data, MP_QSTR_mem_free, &gc->gc_mem_free_obj, &gc_mem_free), fun0(data, MP_QSTR_mem_alloc, &gc->gc_mem_alloc_obj, &gc_mem_alloc));
    init_frozen(data);
  }
  static byte* sys_exit(GlobalData* data, long n, byte** a) { nlr_jump(data, mp_obj_new_exception_args(data, &data->objexcept.mp_type_SystemExit, n, a)); return null; }
  static byte* sys_print_exception(GlobalData* data, long n, byte** a) {
    var p = n > 1 ? new mp_print_t { data = a[1], print_strn = &mp_stream_write_adaptor } : *mp_plat_print(data);
    mp_obj_print_exception(data, &p, a[0]); return mp_const_none(data);
  }
  static byte* micropython_opt_level(GlobalData* data, long n, byte** a) {
    if (n == 0) return MP_OBJ_NEW_SMALL_INT(data->mp_state_ctx.mp_opt_level);
    data->mp_state_ctx.mp_opt_level = mp_obj_get_int(data, a[0]); return mp_const_none(data);
  }
  static byte* micropython_heap_lock(GlobalData* data) { gc_lock(data); return mp_const_none(data); }
  static byte* micropython_heap_unlock(GlobalData* data) { gc_unlock(data); return mp_const_none(data); }
  static byte* gc_collect_fun(GlobalData* data) { gc_collect(data); return mp_const_none(data); }
  static byte* gc_mem_free(GlobalData* data) { gc_info_t i; gc_info(data, &i); return MP_OBJ_NEW_SMALL_INT(i.free); }
  static byte* gc_mem_alloc(GlobalData* data) { gc_info_t i; gc_info(data, &i); return MP_OBJ_NEW_SMALL_INT(i.used); }
  static byte* collections_namedtuple(GlobalData* data, byte* name, byte* fields) {
    long n; byte** items; mp_obj_get_array(data, dotnet_obj_is_str(data, fields) != 0 ? mp_obj_str_split(data, 1, &fields) : fields, &n, &items);
    var t = mp_obj_new_namedtuple_base(data, n, items); t->@base.name = (ushort)mp_obj_str_get_qstr(data, name); return (byte*)t;
  }
  static byte* json_dumps(GlobalData* data, byte* obj) => object_to_str(data, obj, PRINT_JSON);
  static byte* json_loads(GlobalData* data, byte* text) {
    long len; var p = mp_obj_str_get_data(data, text, &len); var v = json_value(data, &p, p + len);
    if (json_skip(data, &p, p + len) != 0) json_error(data);
    return v;
  }
  static byte json_skip(GlobalData* data, byte** p, byte* end) { while (*p < end && unichar_isspace(data, **p) != 0) (*p)++; return *p < end ? **p : (byte)0; }
  static void json_error(GlobalData* data) => mp_raise_ValueError(data, MP_ERROR_TEXT(data, "syntax error in JSON"u8));
  static byte* json_value(GlobalData* data, byte** p, byte* end) {
    var c = json_skip(data, p, end); var s = *p;
    if (c == '{' || c == '[') {
      var r = c == '{' ? mp_obj_new_dict(data, 0) : mp_obj_new_list(data, 0, null);
      for (++*p; json_skip(data, p, end) != c + 2; ++*p) {
        var k = json_value(data, p, end);
        if (c == '[') mp_obj_list_append(data, r, k);
        else if (json_skip(data, p, end) != ':') json_error(data);
        else { ++*p; mp_obj_dict_store(data, r, k, json_value(data, p, end)); }
        if (json_skip(data, p, end) != ',') break;
      }
      if (json_skip(data, p, end) != c + 2) json_error(data);
      ++*p; return r;
    }
    if (c == '"') {
      vstr_t v; vstr_init(data, &v, 8);
      for (s++; s < end && *s != '"'; s++) {
        int ch = *s, k = 0;
        if (ch == '\\' && ++s < end && (k = "\"\\/bfnrtu"u8.IndexOf(*s)) < 0) json_error(data);
        if (ch == '\\' && k < 8) ch = "\"\\/\b\f\n\r\t"u8[k];
        else if (ch == '\\') for (ch = 0; k < 12 && s + 1 < end; k++) ch = ch * 16 + hex_digit_value(data, *++s);
        vstr_add_char(data, &v, ch);
      }
      if (s >= end) json_error(data);
      *p = s + 1; return mp_obj_new_str_from_vstr(data, &data->objstr.mp_type_str, &v);
    }
    if (c == 't' || c == 'f' || c == 'n') {
      var w = c == 't' ? "true"u8 : c == 'f' ? "false"u8 : "null"u8;
      if (!new ReadOnlySpan<byte>(s, (int)(end - s)).StartsWith(w)) json_error(data);
      *p = s + w.Length; return c == 't' ? mp_const_true(data) : c == 'f' ? mp_const_false(data) : mp_const_none(data);
    }
    for (*p += c == '-' ? 1 : 0; *p < end && unichar_isdigit(data, **p) != 0;) (*p)++;
    return mp_parse_num_integer(data, s, *p - s, 10, null);
  }
  static int hex_digit_value(GlobalData* data, byte c) {
    if (unichar_isxdigit(data, c) == 0) mp_raise_ValueError(data, MP_ERROR_TEXT(data, "non-hex digit found"u8));
    return (int)unichar_xdigit_value(data, c);
  }
}
