/*
 * Lays out a fixed 9918-byte block of memory as one value type, ModuleData, in which every field
 * sits at an explicit byte offset rather than following declaration order. The block opens with
 * the byte fields lengths and values, 69 and 256 bytes apart. From _str onward it alternates a
 * byte field with a translate_v field of one of the AnonymousTypes structs, up to translate_v_374
 * at the end. Each byte field names only the first byte of its span; the bytes up to the next
 * offset have no field of their own. The containing class adds no code, so the offsets are the
 * whole contract.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    /// <summary>
    /// Holds no members of its own; it serves only as the enclosing scope for ModuleData.
    /// </summary>
    public static class translate
    {
        /// <summary>
        /// Explicit layout means each field's position comes only from its FieldOffset, so
        /// reordering declarations changes nothing, while editing an offset moves that data for
        /// anything that reads the block by position. Size pins the struct at 9918 bytes, which
        /// makes the unnamed bytes after each single-byte field part of the value when it is copied
        /// or sized. Explicit layout also lets value-type fields overlap without a compile error,
        /// so a wrong offset shows up only as corrupted neighbouring data.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 9918)]
        public struct ModuleData
        {
            /// <summary>
            /// Declared as one byte at offset 0, but the next field starts at 69, so offsets 0 to
            /// 68 (69 bytes) belong to this span. Only the first byte is readable through the field
            /// itself; the other 68 are reachable only through its address.
            /// </summary>
            [FieldOffset(0)]
            public byte lengths;

            /// <summary>
            /// Spans offsets 69 to 324, which is 325 - 69 = 256 bytes, ending where _str begins. As
            /// with lengths, only the first byte has a name.
            /// </summary>
            [FieldOffset(69)]
            public byte values;

            /// <summary>
            /// Spans 325 to 357 (33 bytes). The following struct field starts at the even offset
            /// 358, and every translate_v field in this layout starts at an even offset, while the
            /// byte fields may start at odd ones.
            /// </summary>
            [FieldOffset(325)]
            public byte _str;

            /// <summary>
            /// Its type name carries 20, and _str_1 begins at 358 + 22 = 380, so this field is
            /// treated as 2 + 20 bytes long. The same 2 + N spacing holds for every translate_v
            /// field here, so resizing one without shifting the offsets after it makes it overlap
            /// the next field.
            /// </summary>
            [FieldOffset(358)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v;

            /// <summary>
            /// Covers 380 to 397, an 18-byte span ending at the even offset 398 where translate_v_2
            /// starts.
            /// </summary>
            [FieldOffset(380)]
            public byte _str_1;

            /// <summary>
            /// N is 10 here, so the field takes 398 to 409 and _str_3 starts at 398 + 12 = 410.
            /// </summary>
            [FieldOffset(398)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_2;

            /// <summary>
            /// Covers 410 to 421, a 12-byte span.
            /// </summary>
            [FieldOffset(410)]
            public byte _str_3;

            /// <summary>
            /// With N = 9 the field ends after 2 + 9 = 11 bytes, so _str_5 starts at the odd offset
            /// 422 + 11 = 433; an odd N always gives the next byte field an odd start.
            /// </summary>
            [FieldOffset(422)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_4;

            /// <summary>
            /// Runs from the odd offset 433 to 461 (29 bytes), so the next struct field can start
            /// at the even offset 462.
            /// </summary>
            [FieldOffset(433)]
            public byte _str_5;

            [FieldOffset(462)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_6;

            [FieldOffset(480)]
            public byte _str_7;

            /// <summary>
            /// With N = 18 it ends at 510 + 20 = 530, exactly where _str_9 begins, with no gap.
            /// </summary>
            [FieldOffset(510)]
            public AnonymousTypes.Struct2_i16_a18i8 translate_v_8;

            [FieldOffset(530)]
            public byte _str_9;

            [FieldOffset(558)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_10;

            [FieldOffset(577)]
            public byte _str_11;

            [FieldOffset(614)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_12;

            [FieldOffset(636)]
            public byte _str_13;

            [FieldOffset(666)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_14;

            [FieldOffset(684)]
            public byte _str_15;

            [FieldOffset(716)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_16;

            [FieldOffset(734)]
            public byte _str_17;

            [FieldOffset(754)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_18;

            [FieldOffset(768)]
            public byte _str_19;

            /// <summary>
            /// N = 23 is odd, so the field ends at 812 + 25 = 837 and _str_21 starts on an odd
            /// offset.
            /// </summary>
            [FieldOffset(812)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_20;

            [FieldOffset(837)]
            public byte _str_21;

            [FieldOffset(876)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_22;

            [FieldOffset(901)]
            public byte _str_23;

            [FieldOffset(940)]
            public AnonymousTypes.Struct2_i16_a24i8 translate_v_24;

            [FieldOffset(966)]
            public byte _str_25;

            [FieldOffset(994)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_26;

            [FieldOffset(1012)]
            public byte _str_27;

            [FieldOffset(1030)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_28;

            [FieldOffset(1041)]
            public byte _str_29;

            [FieldOffset(1066)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_30;

            [FieldOffset(1081)]
            public byte _str_31;

            [FieldOffset(1098)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_32;

            [FieldOffset(1109)]
            public byte _str_33;

            /// <summary>
            /// With N = 26 the field occupies 1156 to 1183, and _str_35 starts at 1184.
            /// </summary>
            [FieldOffset(1156)]
            public AnonymousTypes.Struct2_i16_a26i8 translate_v_34;

            /// <summary>
            /// Covers 1184 to 1227, a 44-byte span before translate_v_36 at 1228.
            /// </summary>
            [FieldOffset(1184)]
            public byte _str_35;

            [FieldOffset(1228)]
            public AnonymousTypes.Struct2_i16_a25i8 translate_v_36;

            [FieldOffset(1255)]
            public byte _str_37;

            [FieldOffset(1276)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_38;

            [FieldOffset(1289)]
            public byte _str_39;

            /// <summary>
            /// With N = 34 this is one of the longer struct fields: 1348 + 36 = 1384, where _str_41
            /// starts.
            /// </summary>
            [FieldOffset(1348)]
            public AnonymousTypes.Struct2_i16_a34i8 translate_v_40;

            [FieldOffset(1384)]
            public byte _str_41;

            [FieldOffset(1406)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_42;

            [FieldOffset(1420)]
            public byte _str_43;

            [FieldOffset(1450)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_44;

            [FieldOffset(1469)]
            public byte _str_45;

            [FieldOffset(1512)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_46;

            [FieldOffset(1537)]
            public byte _str_47;

            [FieldOffset(1562)]
            public AnonymousTypes.Struct2_i16_a15i8 translate_v_48;

            [FieldOffset(1579)]
            public byte _str_49;

            [FieldOffset(1626)]
            public AnonymousTypes.Struct2_i16_a26i8 translate_v_50;

            [FieldOffset(1654)]
            public byte _str_51;

            [FieldOffset(1684)]
            public AnonymousTypes.Struct2_i16_a18i8 translate_v_52;

            [FieldOffset(1704)]
            public byte _str_53;

            [FieldOffset(1748)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_54;

            [FieldOffset(1773)]
            public byte _str_55;

            [FieldOffset(1790)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_56;

            [FieldOffset(1802)]
            public byte _str_57;

            [FieldOffset(1826)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_58;

            [FieldOffset(1840)]
            public byte _str_59;

            [FieldOffset(1868)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_60;

            [FieldOffset(1887)]
            public byte _str_61;

            [FieldOffset(1940)]
            public AnonymousTypes.Struct2_i16_a31i8 translate_v_62;

            [FieldOffset(1973)]
            public byte _str_63;

            [FieldOffset(2008)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_64;

            [FieldOffset(2029)]
            public byte _str_65;

            [FieldOffset(2064)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_66;

            [FieldOffset(2086)]
            public byte _str_67;

            [FieldOffset(2104)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_68;

            /// <summary>
            /// Spans 2115 to 2183, 2184 - 2115 = 69 bytes, starting odd and ending just before an
            /// even struct offset.
            /// </summary>
            [FieldOffset(2115)]
            public byte _str_69;

            /// <summary>
            /// N = 39 makes the field 41 bytes long, 2184 to 2224, so _str_71 opens at the odd
            /// offset 2225.
            /// </summary>
            [FieldOffset(2184)]
            public AnonymousTypes.Struct2_i16_a39i8 translate_v_70;

            [FieldOffset(2225)]
            public byte _str_71;

            [FieldOffset(2272)]
            public AnonymousTypes.Struct2_i16_a27i8 translate_v_72;

            [FieldOffset(2301)]
            public byte _str_73;

            [FieldOffset(2322)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_74;

            [FieldOffset(2335)]
            public byte _str_75;

            [FieldOffset(2350)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_76;

            [FieldOffset(2361)]
            public byte _str_77;

            [FieldOffset(2380)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_78;

            [FieldOffset(2392)]
            public byte _str_79;

            [FieldOffset(2436)]
            public AnonymousTypes.Struct2_i16_a26i8 translate_v_80;

            [FieldOffset(2464)]
            public byte _str_81;

            [FieldOffset(2496)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_82;

            [FieldOffset(2515)]
            public byte _str_83;

            [FieldOffset(2568)]
            public AnonymousTypes.Struct2_i16_a27i8 translate_v_84;

            [FieldOffset(2597)]
            public byte _str_85;

            [FieldOffset(2618)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_86;

            [FieldOffset(2633)]
            public byte _str_87;

            [FieldOffset(2664)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_88;

            [FieldOffset(2683)]
            public byte _str_89;

            [FieldOffset(2728)]
            public AnonymousTypes.Struct2_i16_a24i8 translate_v_90;

            [FieldOffset(2754)]
            public byte _str_91;

            [FieldOffset(2790)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_92;

            [FieldOffset(2811)]
            public byte _str_93;

            [FieldOffset(2832)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_94;

            [FieldOffset(2848)]
            public byte _str_95;

            /// <summary>
            /// With N = 32 it runs 2906 to 2939, and _str_97 follows at 2906 + 34 = 2940.
            /// </summary>
            [FieldOffset(2906)]
            public AnonymousTypes.Struct2_i16_a32i8 translate_v_96;

            [FieldOffset(2940)]
            public byte _str_97;

            [FieldOffset(2956)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_98;

            [FieldOffset(2968)]
            public byte _str_99;

            [FieldOffset(2992)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_100;

            /// <summary>
            /// Only 10 bytes long, 3008 to 3017, because translate_v_102 starts at 3018.
            /// </summary>
            [FieldOffset(3008)]
            public byte _str_101;

            /// <summary>
            /// N = 6 gives an 8-byte field, 3018 to 3025, with _str_103 at 3026.
            /// </summary>
            [FieldOffset(3018)]
            public AnonymousTypes.Struct2_i16_a6i8 translate_v_102;

            [FieldOffset(3026)]
            public byte _str_103;

            [FieldOffset(3044)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_104;

            [FieldOffset(3056)]
            public byte _str_105;

            [FieldOffset(3076)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_106;

            [FieldOffset(3089)]
            public byte _str_107;

            [FieldOffset(3112)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_108;

            [FieldOffset(3128)]
            public byte _str_109;

            [FieldOffset(3164)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_110;

            [FieldOffset(3185)]
            public byte _str_111;

            [FieldOffset(3226)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_112;

            /// <summary>
            /// Spans 3251 to 3325, which is 3326 - 3251 = 75 bytes.
            /// </summary>
            [FieldOffset(3251)]
            public byte _str_113;

            /// <summary>
            /// With N = 41 the field spans 43 bytes, 3326 to 3368, so _str_115 begins at 3369.
            /// </summary>
            [FieldOffset(3326)]
            public AnonymousTypes.Struct2_i16_a41i8 translate_v_114;

            [FieldOffset(3369)]
            public byte _str_115;

            [FieldOffset(3396)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_116;

            [FieldOffset(3412)]
            public byte _str_117;

            [FieldOffset(3446)]
            public AnonymousTypes.Struct2_i16_a21i8 translate_v_118;

            [FieldOffset(3469)]
            public byte _str_119;

            [FieldOffset(3502)]
            public AnonymousTypes.Struct2_i16_a18i8 translate_v_120;

            [FieldOffset(3522)]
            public byte _str_121;

            [FieldOffset(3542)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_122;

            [FieldOffset(3554)]
            public byte _str_123;

            [FieldOffset(3584)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_124;

            [FieldOffset(3602)]
            public byte _str_125;

            [FieldOffset(3628)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_126;

            [FieldOffset(3644)]
            public byte _str_127;

            [FieldOffset(3674)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_128;

            [FieldOffset(3693)]
            public byte _str_129;

            [FieldOffset(3742)]
            public AnonymousTypes.Struct2_i16_a29i8 translate_v_130;

            [FieldOffset(3773)]
            public byte _str_131;

            [FieldOffset(3810)]
            public AnonymousTypes.Struct2_i16_a24i8 translate_v_132;

            [FieldOffset(3836)]
            public byte _str_133;

            [FieldOffset(3854)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_134;

            [FieldOffset(3866)]
            public byte _str_135;

            [FieldOffset(3882)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_136;

            [FieldOffset(3893)]
            public byte _str_137;

            [FieldOffset(3920)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_138;

            [FieldOffset(3941)]
            public byte _str_139;

            [FieldOffset(3988)]
            public AnonymousTypes.Struct2_i16_a26i8 translate_v_140;

            [FieldOffset(4016)]
            public byte _str_141;

            [FieldOffset(4060)]
            public AnonymousTypes.Struct2_i16_a24i8 translate_v_142;

            [FieldOffset(4086)]
            public byte _str_143;

            [FieldOffset(4120)]
            public AnonymousTypes.Struct2_i16_a18i8 translate_v_144;

            [FieldOffset(4140)]
            public byte _str_145;

            [FieldOffset(4182)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_146;

            [FieldOffset(4207)]
            public byte _str_147;

            [FieldOffset(4258)]
            public AnonymousTypes.Struct2_i16_a28i8 translate_v_148;

            [FieldOffset(4288)]
            public byte _str_149;

            [FieldOffset(4342)]
            public AnonymousTypes.Struct2_i16_a30i8 translate_v_150;

            [FieldOffset(4374)]
            public byte _str_151;

            [FieldOffset(4406)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_152;

            [FieldOffset(4425)]
            public byte _str_153;

            [FieldOffset(4444)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_154;

            [FieldOffset(4456)]
            public byte _str_155;

            [FieldOffset(4486)]
            public AnonymousTypes.Struct2_i16_a18i8 translate_v_156;

            [FieldOffset(4506)]
            public byte _str_157;

            [FieldOffset(4532)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_158;

            [FieldOffset(4548)]
            public byte _str_159;

            [FieldOffset(4566)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_160;

            [FieldOffset(4577)]
            public byte _str_161;

            [FieldOffset(4590)]
            public AnonymousTypes.Struct2_i16_a7i8 translate_v_162;

            /// <summary>
            /// Covers 4599 to 4635, 37 bytes, starting odd and ending before the even offset 4636.
            /// </summary>
            [FieldOffset(4599)]
            public byte _str_163;

            [FieldOffset(4636)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_164;

            [FieldOffset(4658)]
            public byte _str_165;

            [FieldOffset(4684)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_166;

            [FieldOffset(4700)]
            public byte _str_167;

            [FieldOffset(4728)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_168;

            [FieldOffset(4746)]
            public byte _str_169;

            [FieldOffset(4796)]
            public AnonymousTypes.Struct2_i16_a29i8 translate_v_170;

            [FieldOffset(4827)]
            public byte _str_171;

            [FieldOffset(4846)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_172;

            [FieldOffset(4859)]
            public byte _str_173;

            [FieldOffset(4880)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_174;

            [FieldOffset(4893)]
            public byte _str_175;

            [FieldOffset(4934)]
            public AnonymousTypes.Struct2_i16_a25i8 translate_v_176;

            [FieldOffset(4961)]
            public byte _str_177;

            /// <summary>
            /// Same N = 41 shape as translate_v_114: 5036 + 43 = 5079, where _str_179 starts.
            /// </summary>
            [FieldOffset(5036)]
            public AnonymousTypes.Struct2_i16_a41i8 translate_v_178;

            /// <summary>
            /// Covers 5079 to 5099, a 21-byte span.
            /// </summary>
            [FieldOffset(5079)]
            public byte _str_179;

            [FieldOffset(5100)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_180;

            [FieldOffset(5113)]
            public byte _str_181;

            [FieldOffset(5154)]
            public AnonymousTypes.Struct2_i16_a22i8 translate_v_182;

            [FieldOffset(5178)]
            public byte _str_183;

            [FieldOffset(5220)]
            public AnonymousTypes.Struct2_i16_a24i8 translate_v_184;

            [FieldOffset(5246)]
            public byte _str_185;

            [FieldOffset(5274)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_186;

            [FieldOffset(5290)]
            public byte _str_187;

            [FieldOffset(5316)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_188;

            [FieldOffset(5331)]
            public byte _str_189;

            [FieldOffset(5350)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_190;

            [FieldOffset(5362)]
            public byte _str_191;

            [FieldOffset(5382)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_192;

            [FieldOffset(5395)]
            public byte _str_193;

            [FieldOffset(5444)]
            public AnonymousTypes.Struct2_i16_a28i8 translate_v_194;

            [FieldOffset(5474)]
            public byte _str_195;

            [FieldOffset(5498)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_196;

            [FieldOffset(5513)]
            public byte _str_197;

            [FieldOffset(5552)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_198;

            [FieldOffset(5574)]
            public byte _str_199;

            [FieldOffset(5598)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_200;

            [FieldOffset(5613)]
            public byte _str_201;

            [FieldOffset(5648)]
            public AnonymousTypes.Struct2_i16_a25i8 translate_v_202;

            [FieldOffset(5675)]
            public byte _str_203;

            /// <summary>
            /// N = 7 is odd, so the field ends at 5688 + 9 = 5697 and _str_205 starts on an odd
            /// offset.
            /// </summary>
            [FieldOffset(5688)]
            public AnonymousTypes.Struct2_i16_a7i8 translate_v_204;

            [FieldOffset(5697)]
            public byte _str_205;

            [FieldOffset(5750)]
            public AnonymousTypes.Struct2_i16_a29i8 translate_v_206;

            [FieldOffset(5781)]
            public byte _str_207;

            [FieldOffset(5818)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_208;

            [FieldOffset(5843)]
            public byte _str_209;

            [FieldOffset(5872)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_210;

            [FieldOffset(5890)]
            public byte _str_211;

            [FieldOffset(5912)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_212;

            [FieldOffset(5925)]
            public byte _str_213;

            [FieldOffset(5946)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_214;

            [FieldOffset(5960)]
            public byte _str_215;

            [FieldOffset(5976)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_216;

            [FieldOffset(5987)]
            public byte _str_217;

            [FieldOffset(6014)]
            public AnonymousTypes.Struct2_i16_a15i8 translate_v_218;

            [FieldOffset(6031)]
            public byte _str_219;

            [FieldOffset(6052)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_220;

            [FieldOffset(6065)]
            public byte _str_221;

            [FieldOffset(6122)]
            public AnonymousTypes.Struct2_i16_a32i8 translate_v_222;

            [FieldOffset(6156)]
            public byte _str_223;

            [FieldOffset(6210)]
            public AnonymousTypes.Struct2_i16_a28i8 translate_v_224;

            [FieldOffset(6240)]
            public byte _str_225;

            /// <summary>
            /// With N = 33 the field runs 6294 to 6328, and _str_227 starts at 6329.
            /// </summary>
            [FieldOffset(6294)]
            public AnonymousTypes.Struct2_i16_a33i8 translate_v_226;

            [FieldOffset(6329)]
            public byte _str_227;

            [FieldOffset(6344)]
            public AnonymousTypes.Struct2_i16_a8i8 translate_v_228;

            /// <summary>
            /// Spans 6354 to 6393, 40 bytes, up to translate_v_230 at 6394.
            /// </summary>
            [FieldOffset(6354)]
            public byte _str_229;

            [FieldOffset(6394)]
            public AnonymousTypes.Struct2_i16_a21i8 translate_v_230;

            [FieldOffset(6417)]
            public byte _str_231;

            [FieldOffset(6448)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_232;

            [FieldOffset(6466)]
            public byte _str_233;

            [FieldOffset(6484)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_234;

            [FieldOffset(6496)]
            public byte _str_235;

            [FieldOffset(6518)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_236;

            [FieldOffset(6531)]
            public byte _str_237;

            [FieldOffset(6560)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_238;

            [FieldOffset(6578)]
            public byte _str_239;

            /// <summary>
            /// N = 8 gives a 10-byte field, 6588 to 6597, with _str_241 at 6598.
            /// </summary>
            [FieldOffset(6588)]
            public AnonymousTypes.Struct2_i16_a8i8 translate_v_240;

            /// <summary>
            /// Covers 6598 to 6613, a 16-byte span.
            /// </summary>
            [FieldOffset(6598)]
            public byte _str_241;

            [FieldOffset(6614)]
            public AnonymousTypes.Struct2_i16_a9i8 translate_v_242;

            [FieldOffset(6625)]
            public byte _str_243;

            [FieldOffset(6648)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_244;

            [FieldOffset(6662)]
            public byte _str_245;

            [FieldOffset(6694)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_246;

            [FieldOffset(6713)]
            public byte _str_247;

            [FieldOffset(6736)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_248;

            [FieldOffset(6750)]
            public byte _str_249;

            [FieldOffset(6776)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_250;

            [FieldOffset(6792)]
            public byte _str_251;

            [FieldOffset(6816)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_252;

            [FieldOffset(6830)]
            public byte _str_253;

            /// <summary>
            /// With N = 30 it spans 6882 to 6913, so _str_255 begins at 6882 + 32 = 6914.
            /// </summary>
            [FieldOffset(6882)]
            public AnonymousTypes.Struct2_i16_a30i8 translate_v_254;

            [FieldOffset(6914)]
            public byte _str_255;

            [FieldOffset(6940)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_256;

            [FieldOffset(6955)]
            public byte _str_257;

            [FieldOffset(6988)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_258;

            [FieldOffset(7009)]
            public byte _str_259;

            [FieldOffset(7044)]
            public AnonymousTypes.Struct2_i16_a21i8 translate_v_260;

            [FieldOffset(7067)]
            public byte _str_261;

            [FieldOffset(7092)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_262;

            [FieldOffset(7107)]
            public byte _str_263;

            [FieldOffset(7138)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_264;

            [FieldOffset(7157)]
            public byte _str_265;

            [FieldOffset(7182)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_266;

            [FieldOffset(7198)]
            public byte _str_267;

            [FieldOffset(7230)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_268;

            [FieldOffset(7248)]
            public byte _str_269;

            [FieldOffset(7266)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_270;

            [FieldOffset(7278)]
            public byte _str_271;

            [FieldOffset(7310)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_272;

            [FieldOffset(7328)]
            public byte _str_273;

            [FieldOffset(7374)]
            public AnonymousTypes.Struct2_i16_a25i8 translate_v_274;

            /// <summary>
            /// Covers 7401 to 7445, 45 bytes, ending just before the even offset 7446.
            /// </summary>
            [FieldOffset(7401)]
            public byte _str_275;

            [FieldOffset(7446)]
            public AnonymousTypes.Struct2_i16_a26i8 translate_v_276;

            [FieldOffset(7474)]
            public byte _str_277;

            [FieldOffset(7500)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_278;

            [FieldOffset(7516)]
            public byte _str_279;

            [FieldOffset(7550)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_280;

            [FieldOffset(7572)]
            public byte _str_281;

            [FieldOffset(7594)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_282;

            [FieldOffset(7608)]
            public byte _str_283;

            [FieldOffset(7638)]
            public AnonymousTypes.Struct2_i16_a15i8 translate_v_284;

            [FieldOffset(7655)]
            public byte _str_285;

            [FieldOffset(7682)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_286;

            [FieldOffset(7701)]
            public byte _str_287;

            [FieldOffset(7740)]
            public AnonymousTypes.Struct2_i16_a21i8 translate_v_288;

            [FieldOffset(7763)]
            public byte _str_289;

            [FieldOffset(7784)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_290;

            [FieldOffset(7798)]
            public byte _str_291;

            [FieldOffset(7820)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_292;

            [FieldOffset(7834)]
            public byte _str_293;

            [FieldOffset(7868)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_294;

            [FieldOffset(7887)]
            public byte _str_295;

            [FieldOffset(7918)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_296;

            [FieldOffset(7939)]
            public byte _str_297;

            [FieldOffset(7978)]
            public AnonymousTypes.Struct2_i16_a22i8 translate_v_298;

            /// <summary>
            /// Spans 8002 to 8035, 34 bytes, up to translate_v_300 at 8036.
            /// </summary>
            [FieldOffset(8002)]
            public byte _str_299;

            [FieldOffset(8036)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_300;

            [FieldOffset(8058)]
            public byte _str_301;

            [FieldOffset(8084)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_302;

            [FieldOffset(8100)]
            public byte _str_303;

            [FieldOffset(8124)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_304;

            [FieldOffset(8139)]
            public byte _str_305;

            [FieldOffset(8168)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_306;

            [FieldOffset(8187)]
            public byte _str_307;

            [FieldOffset(8228)]
            public AnonymousTypes.Struct2_i16_a23i8 translate_v_308;

            [FieldOffset(8253)]
            public byte _str_309;

            [FieldOffset(8270)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_310;

            [FieldOffset(8282)]
            public byte _str_311;

            [FieldOffset(8320)]
            public AnonymousTypes.Struct2_i16_a22i8 translate_v_312;

            [FieldOffset(8344)]
            public byte _str_313;

            /// <summary>
            /// N = 28 makes a 30-byte field, 8396 to 8425, with _str_315 at 8426.
            /// </summary>
            [FieldOffset(8396)]
            public AnonymousTypes.Struct2_i16_a28i8 translate_v_314;

            [FieldOffset(8426)]
            public byte _str_315;

            [FieldOffset(8460)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_316;

            [FieldOffset(8481)]
            public byte _str_317;

            [FieldOffset(8506)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_318;

            [FieldOffset(8522)]
            public byte _str_319;

            [FieldOffset(8550)]
            public AnonymousTypes.Struct2_i16_a15i8 translate_v_320;

            [FieldOffset(8567)]
            public byte _str_321;

            [FieldOffset(8592)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_322;

            [FieldOffset(8608)]
            public byte _str_323;

            [FieldOffset(8648)]
            public AnonymousTypes.Struct2_i16_a24i8 translate_v_324;

            [FieldOffset(8674)]
            public byte _str_325;

            [FieldOffset(8712)]
            public AnonymousTypes.Struct2_i16_a19i8 translate_v_326;

            /// <summary>
            /// Only 11 bytes, 8733 to 8743, because translate_v_328 starts at 8744.
            /// </summary>
            [FieldOffset(8733)]
            public byte _str_327;

            /// <summary>
            /// Like translate_v_102, N = 6 gives 8 bytes: 8744 to 8751, with _str_329 at 8752.
            /// </summary>
            [FieldOffset(8744)]
            public AnonymousTypes.Struct2_i16_a6i8 translate_v_328;

            /// <summary>
            /// Covers 8752 to 8781, a 30-byte span.
            /// </summary>
            [FieldOffset(8752)]
            public byte _str_329;

            [FieldOffset(8782)]
            public AnonymousTypes.Struct2_i16_a17i8 translate_v_330;

            [FieldOffset(8801)]
            public byte _str_331;

            [FieldOffset(8826)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_332;

            [FieldOffset(8842)]
            public byte _str_333;

            [FieldOffset(8872)]
            public AnonymousTypes.Struct2_i16_a16i8 translate_v_334;

            [FieldOffset(8890)]
            public byte _str_335;

            [FieldOffset(8908)]
            public AnonymousTypes.Struct2_i16_a11i8 translate_v_336;

            [FieldOffset(8921)]
            public byte _str_337;

            [FieldOffset(8944)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_338;

            [FieldOffset(8959)]
            public byte _str_339;

            [FieldOffset(9004)]
            public AnonymousTypes.Struct2_i16_a24i8 translate_v_340;

            [FieldOffset(9030)]
            public byte _str_341;

            [FieldOffset(9054)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_342;

            [FieldOffset(9068)]
            public byte _str_343;

            /// <summary>
            /// With N = 36 the field takes 38 bytes, 9124 to 9161, and _str_345 starts at 9162.
            /// </summary>
            [FieldOffset(9124)]
            public AnonymousTypes.Struct2_i16_a36i8 translate_v_344;

            [FieldOffset(9162)]
            public byte _str_345;

            [FieldOffset(9186)]
            public AnonymousTypes.Struct2_i16_a13i8 translate_v_346;

            [FieldOffset(9201)]
            public byte _str_347;

            [FieldOffset(9230)]
            public AnonymousTypes.Struct2_i16_a15i8 translate_v_348;

            [FieldOffset(9247)]
            public byte _str_349;

            [FieldOffset(9280)]
            public AnonymousTypes.Struct2_i16_a18i8 translate_v_350;

            [FieldOffset(9300)]
            public byte _str_351;

            [FieldOffset(9318)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_352;

            [FieldOffset(9330)]
            public byte _str_353;

            [FieldOffset(9370)]
            public AnonymousTypes.Struct2_i16_a21i8 translate_v_354;

            [FieldOffset(9393)]
            public byte _str_355;

            [FieldOffset(9416)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_356;

            [FieldOffset(9430)]
            public byte _str_357;

            [FieldOffset(9448)]
            public AnonymousTypes.Struct2_i16_a10i8 translate_v_358;

            [FieldOffset(9460)]
            public byte _str_359;

            [FieldOffset(9498)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_360;

            /// <summary>
            /// Spans 9520 to 9573, 54 bytes, before translate_v_362 at 9574.
            /// </summary>
            [FieldOffset(9520)]
            public byte _str_361;

            /// <summary>
            /// N = 29 is odd, so the field ends at 9574 + 31 = 9605 and _str_363 begins on an odd
            /// offset.
            /// </summary>
            [FieldOffset(9574)]
            public AnonymousTypes.Struct2_i16_a29i8 translate_v_362;

            [FieldOffset(9605)]
            public byte _str_363;

            [FieldOffset(9634)]
            public AnonymousTypes.Struct2_i16_a20i8 translate_v_364;

            [FieldOffset(9656)]
            public byte _str_365;

            [FieldOffset(9682)]
            public AnonymousTypes.Struct2_i16_a15i8 translate_v_366;

            [FieldOffset(9699)]
            public byte _str_367;

            [FieldOffset(9722)]
            public AnonymousTypes.Struct2_i16_a14i8 translate_v_368;

            [FieldOffset(9738)]
            public byte _str_369;

            [FieldOffset(9774)]
            public AnonymousTypes.Struct2_i16_a21i8 translate_v_370;

            [FieldOffset(9797)]
            public byte _str_371;

            [FieldOffset(9818)]
            public AnonymousTypes.Struct2_i16_a12i8 translate_v_372;

            /// <summary>
            /// Covers 9832 to 9885, 54 bytes, the last byte-field span in the block.
            /// </summary>
            [FieldOffset(9832)]
            public byte _str_373;

            /// <summary>
            /// With N = 30 the field occupies 9886 + 32 = 9918 bytes' worth of offsets, which
            /// matches Size exactly, so the final field ends at the last byte of the struct and
            /// leaves no trailing space. Growing it or moving it later would need a larger Size as
            /// well.
            /// </summary>
            [FieldOffset(9886)]
            public AnonymousTypes.Struct2_i16_a30i8 translate_v_374;
        }
    }
}
