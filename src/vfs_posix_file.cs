using System.Runtime.InteropServices;
using CircuitPythonNative.AnonymousTypes;

namespace CircuitPythonNative.Modules
{
    public static class vfs_posix_file
    {
        /// <summary>
        /// The two file types share one locals table of nine methods (304 to 448) and the stream routines.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 680)]
        public struct ModuleData
        {
            [FieldOffset(0)] public _mp_obj_type_t mp_type_vfs_posix_fileio;
            [FieldOffset(120)] public _mp_obj_type_t mp_type_vfs_posix_textio;
            [FieldOffset(240)] public _mp_stream_p_t fileio_stream_p;
            [FieldOffset(272)] public _mp_stream_p_t textio_stream_p;
            [FieldOffset(304)] public _mp_rom_map_elem_t rawfile_locals_dict_table;
            [FieldOffset(448)] public Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp rawfile_locals_dict;
            [FieldOffset(480)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp stream_read_obj;
            [FieldOffset(504)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp stream_readinto_obj;
            [FieldOffset(528)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp stream_readline_obj;
            [FieldOffset(552)] public _mp_obj_fun_builtin_fixed_t stream_readlines_obj;
            [FieldOffset(568)] public _mp_obj_fun_builtin_fixed_t stream_write_obj;
            [FieldOffset(584)] public _mp_obj_fun_builtin_fixed_t stream_flush_obj;
            [FieldOffset(600)] public _mp_obj_fun_builtin_fixed_t stream_close_obj;
            [FieldOffset(616)] public _mp_obj_fun_builtin_fixed_t stream_enter_obj;
            [FieldOffset(632)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp stream_exit_obj;
            [FieldOffset(656)] public Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf3i8pi64i8pp_mp_map_tpp mp_builtin_open_obj;
        }
    }
}
