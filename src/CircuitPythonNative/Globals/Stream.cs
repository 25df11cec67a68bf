using System;
using System.IO;
using System.Runtime.InteropServices;
namespace CircuitPythonNative;
public static unsafe partial class Globals {
  public const byte MP_STREAM_RW_READ = 0, MP_STREAM_RW_ONCE = 1, MP_STREAM_RW_WRITE = 2;
  public const int MP_STREAM_FLUSH = 1, MP_STREAM_CLOSE = 4;
  public static long mp_stream_rw(GlobalData* data, byte* stream, byte* buf_, long size, int* errcode, byte flags) {
    var p = (_mp_stream_p_t*)mp_obj_get_type(data, stream)->protocol; long done = 0, n;
    for (*errcode = 0; size > 0 && (n = ((flags & MP_STREAM_RW_WRITE) != 0 ? p->write : p->read)(data, stream, buf_ + done, size, errcode)) > 0; size -= n)
      if ((done += n) > 0 && (flags & MP_STREAM_RW_ONCE) != 0) break;
    return done;
  }
  public static _mp_stream_p_t* mp_get_stream_raise(GlobalData* data, byte* self_in, int flags) {
    var p = (_mp_stream_p_t*)mp_obj_get_type(data, self_in)->protocol;
    if (p == null) mp_raise_msg(data, &data->objexcept.mp_type_OSError, MP_ERROR_TEXT(data, "stream operation not supported"u8));
    return p;
  }
  static long stream_rw_raise(GlobalData* data, byte* self, byte* buf, long len, byte flags) {
    int err; mp_get_stream_raise(data, self, 0); var n = mp_stream_rw(data, self, buf, len, &err, flags);
    if (err != 0) mp_raise_OSError(data, err);
    return n;
  }
  public static byte* mp_stream_write(GlobalData* data, byte* self_in, byte* buf, long len, byte flags) => MP_OBJ_NEW_SMALL_INT(stream_rw_raise(data, self_in, buf, len, (byte)(flags | MP_STREAM_RW_WRITE)));
  public static void mp_stream_write_adaptor(GlobalData* data, byte* self, byte* buf, long len) => mp_stream_write(data, self, buf, len, 0);
  public static byte* mp_stream_unbuffered_iter(GlobalData* data, byte* self) {
    var line = stream_read(data, self, -1, true); return mp_obj_is_true(data, line) != 0 ? line : MP_OBJ_STOP_ITERATION;
  }
  public static byte* mp_stream_close(GlobalData* data, byte* stream) => stream_ioctl(data, stream, MP_STREAM_CLOSE);
  public static byte* mp_stream_flush(GlobalData* data, byte* self) => stream_ioctl(data, self, MP_STREAM_FLUSH);
  static byte* stream_ioctl(GlobalData* data, byte* self, long request) {
    int err = 0; if (mp_get_stream_raise(data, self, 0)->ioctl(data, self, request, 0, &err) < 0) mp_raise_OSError(data, err);
    return mp_const_none(data);
  }
  /// size < 0: all; str for a text stream.
  static byte* stream_read(GlobalData* data, byte* self, long size, bool line) {
    vstr_t v; vstr_init(data, &v, 16);
    for (long n = 1, k; size != 0 && n > 0 && !(line && v.len > 0 && v.buf[v.len - 1] == '\n'); size -= size < 0 ? 0 : n, v.len -= k - n)
      n = stream_rw_raise(data, self, vstr_add_len(data, &v, k = line ? 1 : size < 0 ? 256 : size), k, MP_STREAM_RW_ONCE);
    return mp_obj_new_str_from_vstr(data, mp_get_stream_raise(data, self, 0)->is_text != 0 ? &data->objstr.mp_type_str : &data->objstr.mp_type_bytes, &v);
  }
  static byte* file_read(GlobalData* data, long n, byte** a) => stream_read(data, a[0], n > 1 && a[1] != mp_const_none(data) ? mp_obj_get_int(data, a[1]) : -1, false);
  static byte* file_readline(GlobalData* data, long n, byte** a) => stream_read(data, a[0], n > 1 ? mp_obj_get_int(data, a[1]) : -1, true);
  static byte* file_readlines(GlobalData* data, byte* self) {
    var r = mp_obj_new_list(data, 0, null);
    for (byte* l; (l = mp_stream_unbuffered_iter(data, self)) != MP_OBJ_STOP_ITERATION;) mp_obj_list_append(data, r, l);
    return r;
  }
  static byte* file_readinto(GlobalData* data, byte* self, byte* buf) {
    mp_buffer_info_t b; mp_get_buffer_raise(data, buf, &b, 2); return MP_OBJ_NEW_SMALL_INT(stream_rw_raise(data, self, b.buf, b.len, 0));
  }
  static byte* file_write(GlobalData* data, byte* self, byte* buf) { long n; return mp_stream_write(data, self, mp_obj_str_get_data(data, buf, &n), n, 0); }
  static byte* file_exit(GlobalData* data, long n, byte** a) => mp_stream_close(data, a[0]);
  static FileStream file_stream(byte* self) => (FileStream)GCHandle.FromIntPtr(((mp_obj_vfs_posix_file_t*)self)->handle).Target;
  static long file_rw(GlobalData* data, byte* self, byte* buf, long size, int* errcode, bool write) {
    var b = new Span<byte>(buf, (int)Math.Min(size, 1 << 30));
    try { if (!write) return file_stream(self).Read(b); file_stream(self).Write(b); return b.Length; }
    catch (Exception) { *errcode = 5; return -1; }
  }
  static long file_read_p(GlobalData* data, byte* self, byte* buf, long size, int* errcode) => file_rw(data, self, buf, size, errcode, false);
  static long file_write_p(GlobalData* data, byte* self, byte* buf, long size, int* errcode) => file_rw(data, self, buf, size, errcode, true);
  static long file_ioctl(GlobalData* data, byte* self, long request, long arg, int* errcode) {
    var o = (mp_obj_vfs_posix_file_t*)self; if (o->handle == 0) return 0;
    file_stream(self).Flush();
    if (request == MP_STREAM_CLOSE) { file_stream(self).Dispose(); GCHandle.FromIntPtr(o->handle).Free(); o->handle = 0; }
    return 0;
  }
  public static byte* mp_builtin_open(GlobalData* data, long n_args, byte** args, mp_map_t* kwargs) {
    var f = &data->vfs_posix_file; var (fm, fa) = (FileMode.Open, FileAccess.Read); var type = &f->mp_type_vfs_posix_textio;
    var kw = kwargs == null ? null : mp_map_lookup(data, kwargs, MP_OBJ_NEW_QSTR(MP_QSTR_mode), MP_MAP_LOOKUP);
    for (var m = n_args > 1 || kw != null ? mp_obj_str_get_str(data, n_args > 1 ? args[1] : kw->value) : cstr("r"u8); *m != 0; m++) {
      if (*m == 'w' || *m == 'a') (fm, fa) = (*m == 'w' ? FileMode.Create : FileMode.Append, FileAccess.Write);
      if (*m == '+') fa = FileAccess.ReadWrite;
      if (*m == 'b') type = &f->mp_type_vfs_posix_fileio;
    }
    FileStream s = null;
    try { s = new FileStream(Marshal.PtrToStringUTF8((IntPtr)mp_obj_str_get_str(data, args[0])), fm, fa); }
    catch (Exception x) { mp_raise_OSError(data, x is FileNotFoundException or DirectoryNotFoundException ? 2 : x is UnauthorizedAccessException ? 13 : 5); }
    var o = m_new_obj<mp_obj_vfs_posix_file_t>(data); o->type = type; o->handle = GCHandle.ToIntPtr(GCHandle.Alloc(s)); return (byte*)o;
  }
  static void init_stream_types(GlobalData* data) {
    var f = &data->vfs_posix_file;
    var locals = fill_table(data, &f->rawfile_locals_dict, &f->rawfile_locals_dict_table,
      funv(data, MP_QSTR_read, &f->stream_read_obj, 1, 2, &file_read), fun2(data, MP_QSTR_readinto, &f->stream_readinto_obj, &file_readinto),
      funv(data, MP_QSTR_readline, &f->stream_readline_obj, 1, 2, &file_readline), fun1(data, MP_QSTR_readlines, &f->stream_readlines_obj, &file_readlines),
      fun2(data, MP_QSTR_write, &f->stream_write_obj, &file_write), fun1(data, MP_QSTR_flush, &f->stream_flush_obj, &mp_stream_flush),
      fun1(data, MP_QSTR_close, &f->stream_close_obj, &mp_stream_close), fun1(data, MP_QSTR___enter__, &f->stream_enter_obj, &mp_identity),
      funv(data, MP_QSTR___exit__, &f->stream_exit_obj, 1, 4, &file_exit));
    fun_var(data, &f->mp_builtin_open_obj, 1, 2, (delegate*<GlobalData*, long, byte**, mp_map_t*, byte*>)&mp_builtin_open, 1);
    for (var i = 0; i < 2; i++) {
      var t = mp_init_type(data, &f->mp_type_vfs_posix_fileio + i, i == 0 ? MP_QSTR_FileIO : MP_QSTR_TextIOWrapper); var p = &f->fileio_stream_p + i;
      p->read = &file_read_p; p->write = &file_write_p; p->ioctl = &file_ioctl; p->is_text = (byte)i;
      t->getiter = &mp_identity_getiter; t->iternext = &mp_stream_unbuffered_iter; t->protocol = p; t->locals_dict = locals;
    }
  }
}
