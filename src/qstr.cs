/*
 * Lays out 5024 bytes as 275 adjacent string regions filling offsets 0 to 2791, followed by a pool
 * record at 2792. A byte field covers only one byte, so each region is named only by its first
 * byte. The rest of a region, up to the next field's offset, is reached through that field's
 * address. The offsets rise strictly, and each region ends exactly where the next one starts, so
 * no bytes go unnamed. The region count, 275, equals the number in the pool field's type name.
 */
using System.Runtime.InteropServices;

namespace CircuitPythonNative.Modules
{
    public static class qstr
    {
        [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 5024)]
        public struct ModuleData
        {
            /// <summary>
            /// The first region runs from 0 to 2, which is three bytes. Offsets alone set every
            /// region's length, because an explicit layout places each field where its FieldOffset
            /// says and not by Pack.
            /// </summary>
            [FieldOffset(0)]
            public byte _str;

            /// <summary>
            /// This region is also three bytes, from 3 to 5, and the field at 6 closes it.
            /// </summary>
            [FieldOffset(3)]
            public byte _str_1;

            /// <summary>
            /// The gap to the field at 16 gives this region ten bytes, 6 to 15.
            /// </summary>
            [FieldOffset(6)]
            public byte _str_2;

            [FieldOffset(16)]
            public byte _str_3;

            [FieldOffset(27)]
            public byte _str_4;

            /// <summary>
            /// 56 minus 45 gives this region eleven bytes.
            /// </summary>
            [FieldOffset(45)]
            public byte _str_5;

            [FieldOffset(56)]
            public byte _str_6;

            /// <summary>
            /// This region spans fifteen bytes, from 68 up to the field at 83.
            /// </summary>
            [FieldOffset(68)]
            public byte _str_7;

            [FieldOffset(83)]
            public byte _str_8;

            [FieldOffset(97)]
            public byte _str_9;

            [FieldOffset(109)]
            public byte _str_10;

            [FieldOffset(118)]
            public byte _str_11;

            [FieldOffset(129)]
            public byte _str_12;

            [FieldOffset(140)]
            public byte _str_13;

            /// <summary>
            /// This region spans fourteen bytes, from 149 to 162.
            /// </summary>
            [FieldOffset(149)]
            public byte _str_14;

            [FieldOffset(163)]
            public byte _str_15;

            [FieldOffset(177)]
            public byte _str_16;

            [FieldOffset(186)]
            public byte _str_17;

            [FieldOffset(197)]
            public byte _str_18;

            [FieldOffset(208)]
            public byte _str_19;

            /// <summary>
            /// This region spans eleven bytes, from 221 up to 232.
            /// </summary>
            [FieldOffset(221)]
            public byte _str_20;

            [FieldOffset(232)]
            public byte _str_21;

            [FieldOffset(243)]
            public byte _str_22;

            [FieldOffset(254)]
            public byte _str_23;

            [FieldOffset(263)]
            public byte _str_24;

            [FieldOffset(273)]
            public byte _str_25;

            [FieldOffset(282)]
            public byte _str_26;

            [FieldOffset(293)]
            public byte _str_27;

            /// <summary>
            /// This region spans eleven bytes, 306 to 316, the same length as several neighbours,
            /// so lengths repeat freely.
            /// </summary>
            [FieldOffset(306)]
            public byte _str_28;

            [FieldOffset(317)]
            public byte _str_29;

            [FieldOffset(327)]
            public byte _str_30;

            [FieldOffset(338)]
            public byte _str_31;

            /// <summary>
            /// This region spans fifteen bytes, from 349 to 363.
            /// </summary>
            [FieldOffset(349)]
            public byte _str_32;

            /// <summary>
            /// This region spans seventeen bytes, from 364 up to the field at 381.
            /// </summary>
            [FieldOffset(364)]
            public byte _str_33;

            [FieldOffset(381)]
            public byte _str_34;

            [FieldOffset(392)]
            public byte _str_35;

            [FieldOffset(406)]
            public byte _str_36;

            [FieldOffset(416)]
            public byte _str_37;

            /// <summary>
            /// This region spans sixteen bytes, from 426 to 441, before a run of much shorter
            /// regions.
            /// </summary>
            [FieldOffset(426)]
            public byte _str_38;

            /// <summary>
            /// This region and the next two are four bytes each, 442, 446 and 450, so consecutive
            /// fields here sit only four apart.
            /// </summary>
            [FieldOffset(442)]
            public byte _str_39;

            [FieldOffset(446)]
            public byte _str_40;

            [FieldOffset(450)]
            public byte _str_41;

            /// <summary>
            /// This region spans six bytes, from 454 to 459, and the following one at 460 is six
            /// bytes too.
            /// </summary>
            [FieldOffset(454)]
            public byte _str_42;

            [FieldOffset(460)]
            public byte _str_43;

            /// <summary>
            /// This region spans eight bytes, from 466 to 473.
            /// </summary>
            [FieldOffset(466)]
            public byte _str_44;

            [FieldOffset(474)]
            public byte _str_45;

            [FieldOffset(478)]
            public byte _str_46;

            /// <summary>
            /// This region spans thirty-five bytes, from 482 to 516, far longer than the four-byte
            /// regions just before it.
            /// </summary>
            [FieldOffset(482)]
            public byte _str_47;

            [FieldOffset(517)]
            public byte _str_48;

            [FieldOffset(528)]
            public byte _str_49;

            [FieldOffset(539)]
            public byte _str_50;

            [FieldOffset(552)]
            public byte _str_51;

            [FieldOffset(565)]
            public byte _str_52;

            [FieldOffset(577)]
            public byte _str_53;

            [FieldOffset(589)]
            public byte _str_54;

            [FieldOffset(600)]
            public byte _str_55;

            [FieldOffset(610)]
            public byte _str_56;

            [FieldOffset(618)]
            public byte _str_57;

            /// <summary>
            /// This region spans seventeen bytes, from 636 up to 653.
            /// </summary>
            [FieldOffset(636)]
            public byte _str_58;

            [FieldOffset(653)]
            public byte _str_59;

            [FieldOffset(670)]
            public byte _str_60;

            /// <summary>
            /// This region spans ten bytes, from 686 to 695.
            /// </summary>
            [FieldOffset(686)]
            public byte _str_61;

            [FieldOffset(696)]
            public byte _str_62;

            [FieldOffset(704)]
            public byte _str_63;

            [FieldOffset(713)]
            public byte _str_64;

            [FieldOffset(726)]
            public byte _str_65;

            [FieldOffset(735)]
            public byte _str_66;

            [FieldOffset(746)]
            public byte _str_67;

            /// <summary>
            /// This region spans fifteen bytes, from 754 to 768.
            /// </summary>
            [FieldOffset(754)]
            public byte _str_68;

            [FieldOffset(769)]
            public byte _str_69;

            [FieldOffset(784)]
            public byte _str_70;

            [FieldOffset(797)]
            public byte _str_71;

            [FieldOffset(806)]
            public byte _str_72;

            [FieldOffset(821)]
            public byte _str_73;

            [FieldOffset(835)]
            public byte _str_74;

            /// <summary>
            /// This region spans only six bytes, 844 to 849, while the next one, from 850, runs
            /// nine.
            /// </summary>
            [FieldOffset(844)]
            public byte _str_75;

            [FieldOffset(850)]
            public byte _str_76;

            [FieldOffset(859)]
            public byte _str_77;

            [FieldOffset(869)]
            public byte _str_78;

            [FieldOffset(878)]
            public byte _str_79;

            [FieldOffset(887)]
            public byte _str_80;

            [FieldOffset(896)]
            public byte _str_81;

            [FieldOffset(907)]
            public byte _str_82;

            [FieldOffset(918)]
            public byte _str_83;

            [FieldOffset(931)]
            public byte _str_84;

            [FieldOffset(939)]
            public byte _str_85;

            [FieldOffset(951)]
            public byte _str_86;

            [FieldOffset(962)]
            public byte _str_87;

            [FieldOffset(974)]
            public byte _str_88;

            /// <summary>
            /// This region spans fourteen bytes, 990 to 1003, and the next one from 1004 runs
            /// nineteen.
            /// </summary>
            [FieldOffset(990)]
            public byte _str_89;

            [FieldOffset(1004)]
            public byte _str_90;

            [FieldOffset(1023)]
            public byte _str_91;

            [FieldOffset(1036)]
            public byte _str_92;

            [FieldOffset(1047)]
            public byte _str_93;

            /// <summary>
            /// This region spans fourteen bytes, from 1067 up to 1081.
            /// </summary>
            [FieldOffset(1067)]
            public byte _str_94;

            [FieldOffset(1081)]
            public byte _str_95;

            [FieldOffset(1095)]
            public byte _str_96;

            [FieldOffset(1106)]
            public byte _str_97;

            [FieldOffset(1118)]
            public byte _str_98;

            /// <summary>
            /// This region spans twenty-two bytes, from 1129 to 1150.
            /// </summary>
            [FieldOffset(1129)]
            public byte _str_99;

            [FieldOffset(1151)]
            public byte _str_100;

            [FieldOffset(1161)]
            public byte _str_101;

            /// <summary>
            /// This region spans eighteen bytes, from 1177 to 1194.
            /// </summary>
            [FieldOffset(1177)]
            public byte _str_102;

            [FieldOffset(1195)]
            public byte _str_103;

            [FieldOffset(1210)]
            public byte _str_104;

            [FieldOffset(1226)]
            public byte _str_105;

            [FieldOffset(1237)]
            public byte _str_106;

            [FieldOffset(1251)]
            public byte _str_107;

            [FieldOffset(1264)]
            public byte _str_108;

            [FieldOffset(1279)]
            public byte _str_109;

            [FieldOffset(1291)]
            public byte _str_110;

            /// <summary>
            /// This region spans twenty bytes, from 1304 up to the field at 1324.
            /// </summary>
            [FieldOffset(1304)]
            public byte _str_111;

            /// <summary>
            /// This region and the next two each span six bytes, at 1324, 1330 and 1336.
            /// </summary>
            [FieldOffset(1324)]
            public byte _str_112;

            [FieldOffset(1330)]
            public byte _str_113;

            [FieldOffset(1336)]
            public byte _str_114;

            [FieldOffset(1342)]
            public byte _str_115;

            [FieldOffset(1351)]
            public byte _str_116;

            [FieldOffset(1358)]
            public byte _str_117;

            [FieldOffset(1365)]
            public byte _str_118;

            [FieldOffset(1371)]
            public byte _str_119;

            /// <summary>
            /// This region spans fifteen bytes, from 1378 to 1392.
            /// </summary>
            [FieldOffset(1378)]
            public byte _str_120;

            [FieldOffset(1393)]
            public byte _str_121;

            [FieldOffset(1404)]
            public byte _str_122;

            [FieldOffset(1415)]
            public byte _str_123;

            [FieldOffset(1427)]
            public byte _str_124;

            [FieldOffset(1435)]
            public byte _str_125;

            [FieldOffset(1446)]
            public byte _str_126;

            [FieldOffset(1457)]
            public byte _str_127;

            /// <summary>
            /// This region spans sixteen bytes, from 1463 to 1478.
            /// </summary>
            [FieldOffset(1463)]
            public byte _str_128;

            [FieldOffset(1479)]
            public byte _str_129;

            [FieldOffset(1493)]
            public byte _str_130;

            [FieldOffset(1501)]
            public byte _str_131;

            [FieldOffset(1509)]
            public byte _str_132;

            [FieldOffset(1519)]
            public byte _str_133;

            [FieldOffset(1533)]
            public byte _str_134;

            [FieldOffset(1543)]
            public byte _str_135;

            [FieldOffset(1551)]
            public byte _str_136;

            [FieldOffset(1558)]
            public byte _str_137;

            [FieldOffset(1566)]
            public byte _str_138;

            [FieldOffset(1576)]
            public byte _str_139;

            [FieldOffset(1583)]
            public byte _str_140;

            /// <summary>
            /// This region spans six bytes, from 1595 to 1600.
            /// </summary>
            [FieldOffset(1595)]
            public byte _str_141;

            [FieldOffset(1601)]
            public byte _str_142;

            [FieldOffset(1610)]
            public byte _str_143;

            [FieldOffset(1616)]
            public byte _str_144;

            [FieldOffset(1623)]
            public byte _str_145;

            [FieldOffset(1631)]
            public byte _str_146;

            [FieldOffset(1637)]
            public byte _str_147;

            [FieldOffset(1648)]
            public byte _str_148;

            [FieldOffset(1655)]
            public byte _str_149;

            /// <summary>
            /// This region spans seven bytes, from 1662 to 1668.
            /// </summary>
            [FieldOffset(1662)]
            public byte _str_150;

            [FieldOffset(1669)]
            public byte _str_151;

            [FieldOffset(1678)]
            public byte _str_152;

            [FieldOffset(1685)]
            public byte _str_153;

            [FieldOffset(1693)]
            public byte _str_154;

            [FieldOffset(1702)]
            public byte _str_155;

            [FieldOffset(1715)]
            public byte _str_156;

            [FieldOffset(1726)]
            public byte _str_157;

            [FieldOffset(1737)]
            public byte _str_158;

            [FieldOffset(1749)]
            public byte _str_159;

            [FieldOffset(1755)]
            public byte _str_160;

            [FieldOffset(1765)]
            public byte _str_161;

            [FieldOffset(1779)]
            public byte _str_162;

            [FieldOffset(1788)]
            public byte _str_163;

            [FieldOffset(1799)]
            public byte _str_164;

            [FieldOffset(1809)]
            public byte _str_165;

            [FieldOffset(1817)]
            public byte _str_166;

            [FieldOffset(1827)]
            public byte _str_167;

            [FieldOffset(1834)]
            public byte _str_168;

            [FieldOffset(1846)]
            public byte _str_169;

            /// <summary>
            /// This region spans six bytes, from 1860 to 1865.
            /// </summary>
            [FieldOffset(1860)]
            public byte _str_170;

            /// <summary>
            /// This region spans five bytes, from 1866 to 1870.
            /// </summary>
            [FieldOffset(1866)]
            public byte _str_171;

            /// <summary>
            /// This region spans seventeen bytes, from 1871 up to 1888.
            /// </summary>
            [FieldOffset(1871)]
            public byte _str_172;

            [FieldOffset(1888)]
            public byte _str_173;

            [FieldOffset(1896)]
            public byte _str_174;

            [FieldOffset(1905)]
            public byte _str_175;

            [FieldOffset(1911)]
            public byte _str_176;

            [FieldOffset(1921)]
            public byte _str_177;

            [FieldOffset(1931)]
            public byte _str_178;

            [FieldOffset(1944)]
            public byte _str_179;

            /// <summary>
            /// This region spans ten bytes, from 1954 to 1963.
            /// </summary>
            [FieldOffset(1954)]
            public byte _str_180;

            [FieldOffset(1964)]
            public byte _str_181;

            [FieldOffset(1977)]
            public byte _str_182;

            [FieldOffset(1987)]
            public byte _str_183;

            [FieldOffset(1995)]
            public byte _str_184;

            [FieldOffset(2002)]
            public byte _str_185;

            [FieldOffset(2013)]
            public byte _str_186;

            [FieldOffset(2020)]
            public byte _str_187;

            /// <summary>
            /// This region spans seven bytes, from 2026 to 2032.
            /// </summary>
            [FieldOffset(2026)]
            public byte _str_188;

            [FieldOffset(2033)]
            public byte _str_189;

            [FieldOffset(2039)]
            public byte _str_190;

            [FieldOffset(2046)]
            public byte _str_191;

            [FieldOffset(2055)]
            public byte _str_192;

            [FieldOffset(2062)]
            public byte _str_193;

            [FieldOffset(2070)]
            public byte _str_194;

            [FieldOffset(2079)]
            public byte _str_195;

            [FieldOffset(2087)]
            public byte _str_196;

            [FieldOffset(2096)]
            public byte _str_197;

            [FieldOffset(2102)]
            public byte _str_198;

            /// <summary>
            /// This region spans fourteen bytes, from 2110 to 2123.
            /// </summary>
            [FieldOffset(2110)]
            public byte _str_199;

            [FieldOffset(2124)]
            public byte _str_200;

            [FieldOffset(2133)]
            public byte _str_201;

            [FieldOffset(2143)]
            public byte _str_202;

            [FieldOffset(2156)]
            public byte _str_203;

            [FieldOffset(2163)]
            public byte _str_204;

            [FieldOffset(2172)]
            public byte _str_205;

            [FieldOffset(2178)]
            public byte _str_206;

            [FieldOffset(2185)]
            public byte _str_207;

            [FieldOffset(2197)]
            public byte _str_208;

            [FieldOffset(2203)]
            public byte _str_209;

            [FieldOffset(2210)]
            public byte _str_210;

            [FieldOffset(2222)]
            public byte _str_211;

            [FieldOffset(2229)]
            public byte _str_212;

            [FieldOffset(2240)]
            public byte _str_213;

            [FieldOffset(2253)]
            public byte _str_214;

            [FieldOffset(2259)]
            public byte _str_215;

            [FieldOffset(2269)]
            public byte _str_216;

            [FieldOffset(2275)]
            public byte _str_217;

            /// <summary>
            /// This region spans eighteen bytes, from 2283 up to 2301.
            /// </summary>
            [FieldOffset(2283)]
            public byte _str_218;

            [FieldOffset(2301)]
            public byte _str_219;

            [FieldOffset(2312)]
            public byte _str_220;

            [FieldOffset(2319)]
            public byte _str_221;

            [FieldOffset(2327)]
            public byte _str_222;

            [FieldOffset(2334)]
            public byte _str_223;

            [FieldOffset(2345)]
            public byte _str_224;

            [FieldOffset(2356)]
            public byte _str_225;

            [FieldOffset(2365)]
            public byte _str_226;

            [FieldOffset(2375)]
            public byte _str_227;

            [FieldOffset(2382)]
            public byte _str_228;

            [FieldOffset(2392)]
            public byte _str_229;

            /// <summary>
            /// This region spans nine bytes, from 2400 to 2408.
            /// </summary>
            [FieldOffset(2400)]
            public byte _str_230;

            [FieldOffset(2409)]
            public byte _str_231;

            [FieldOffset(2417)]
            public byte _str_232;

            [FieldOffset(2426)]
            public byte _str_233;

            [FieldOffset(2435)]
            public byte _str_234;

            [FieldOffset(2444)]
            public byte _str_235;

            [FieldOffset(2451)]
            public byte _str_236;

            [FieldOffset(2458)]
            public byte _str_237;

            [FieldOffset(2465)]
            public byte _str_238;

            [FieldOffset(2471)]
            public byte _str_239;

            [FieldOffset(2481)]
            public byte _str_240;

            [FieldOffset(2494)]
            public byte _str_241;

            [FieldOffset(2503)]
            public byte _str_242;

            [FieldOffset(2510)]
            public byte _str_243;

            [FieldOffset(2519)]
            public byte _str_244;

            [FieldOffset(2527)]
            public byte _str_245;

            [FieldOffset(2535)]
            public byte _str_246;

            /// <summary>
            /// This region spans fifteen bytes, from 2548 to 2562.
            /// </summary>
            [FieldOffset(2548)]
            public byte _str_247;

            [FieldOffset(2563)]
            public byte _str_248;

            [FieldOffset(2570)]
            public byte _str_249;

            [FieldOffset(2577)]
            public byte _str_250;

            [FieldOffset(2583)]
            public byte _str_251;

            [FieldOffset(2591)]
            public byte _str_252;

            [FieldOffset(2597)]
            public byte _str_253;

            [FieldOffset(2605)]
            public byte _str_254;

            /// <summary>
            /// This region spans eight bytes, from 2611 to 2618.
            /// </summary>
            [FieldOffset(2611)]
            public byte _str_255;

            [FieldOffset(2619)]
            public byte _str_256;

            [FieldOffset(2630)]
            public byte _str_257;

            [FieldOffset(2638)]
            public byte _str_258;

            [FieldOffset(2645)]
            public byte _str_259;

            [FieldOffset(2651)]
            public byte _str_260;

            [FieldOffset(2659)]
            public byte _str_261;

            [FieldOffset(2668)]
            public byte _str_262;

            /// <summary>
            /// This region spans nine bytes, from 2682 to 2690.
            /// </summary>
            [FieldOffset(2682)]
            public byte _str_263;

            [FieldOffset(2691)]
            public byte _str_264;

            [FieldOffset(2699)]
            public byte _str_265;

            [FieldOffset(2709)]
            public byte _str_266;

            [FieldOffset(2715)]
            public byte _str_267;

            [FieldOffset(2725)]
            public byte _str_268;

            [FieldOffset(2734)]
            public byte _str_269;

            [FieldOffset(2742)]
            public byte _str_270;

            [FieldOffset(2751)]
            public byte _str_271;

            [FieldOffset(2761)]
            public byte _str_272;

            /// <summary>
            /// This region spans eight bytes, from 2776 to 2783.
            /// </summary>
            [FieldOffset(2776)]
            public byte _str_273;

            /// <summary>
            /// This is the 275th region, counting _str as the first, and it spans eight bytes, from
            /// 2784 to 2791. Lengthening or inserting any region means moving every later offset,
            /// including the pool's.
            /// </summary>
            [FieldOffset(2784)]
            public byte _str_274;

            /// <summary>
            /// 2792 is 8 × 349, so the pool starts on an 8-byte boundary even though the byte
            /// regions before it are unaligned. It takes the remaining 2232 bytes up to the
            /// declared 5024.
            /// </summary>
            [FieldOffset(2792)]
            public CircuitPythonNative.AnonymousTypes.Struct5__qstr_pool_tp_i64_i64_i64_a275i8p mp_qstr_const_pool;
        }
    }
}
