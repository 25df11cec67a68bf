using System;

namespace CircuitPythonNative
{
    public static unsafe partial class Globals
    {
        public static void vstr_init(GlobalData* data, vstr_t* vstr, long alloc) => throw new NotImplementedException();

        public static void vstr_init_len(GlobalData* data, vstr_t* vstr, long len) => throw new NotImplementedException();

        public static void vstr_init_fixed_buf(GlobalData* data, vstr_t* vstr, long alloc, byte* buf) => throw new NotImplementedException();

        public static void vstr_init_print(GlobalData* data, vstr_t* vstr, long alloc, mp_print_t* print) => throw new NotImplementedException();

        public static void vstr_add_strn(GlobalData* data, vstr_t* vstr, byte* str, long len) => throw new NotImplementedException();

        public static void vstr_clear(GlobalData* data, vstr_t* vstr) => throw new NotImplementedException();

        public static vstr_t* vstr_new(GlobalData* data, long alloc) => throw new NotImplementedException();

        public static void vstr_free(GlobalData* data, vstr_t* vstr) => throw new NotImplementedException();

        public static byte* vstr_extend(GlobalData* data, vstr_t* vstr, long size) => throw new NotImplementedException();

        public static void vstr_hint_size(GlobalData* data, vstr_t* vstr, long size) => throw new NotImplementedException();

        public static byte* vstr_add_len(GlobalData* data, vstr_t* vstr, long len) => throw new NotImplementedException();

        public static byte* vstr_null_terminated_str(GlobalData* data, vstr_t* vstr) => throw new NotImplementedException();

        public static void vstr_add_byte(GlobalData* data, vstr_t* vstr, byte b) => throw new NotImplementedException();

        public static void vstr_add_char(GlobalData* data, vstr_t* vstr, int c) => throw new NotImplementedException();

        public static void vstr_add_str(GlobalData* data, vstr_t* vstr, byte* str) => throw new NotImplementedException();

        public static void vstr_ins_byte(GlobalData* data, vstr_t* vstr, long byte_pos, byte b) => throw new NotImplementedException();

        public static void vstr_ins_char(GlobalData* data, vstr_t* vstr, long char_pos, int chr) => throw new NotImplementedException();

        public static void vstr_cut_head_bytes(GlobalData* data, vstr_t* vstr, long bytes_to_cut) => throw new NotImplementedException();

        public static void vstr_cut_out_bytes(GlobalData* data, vstr_t* vstr, long byte_pos, long bytes_to_cut) => throw new NotImplementedException();

        public static void vstr_cut_tail_bytes(GlobalData* data, vstr_t* vstr, long len) => throw new NotImplementedException();
    }
}
