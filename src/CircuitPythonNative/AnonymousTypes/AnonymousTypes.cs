/*
 * Declares fixed-layout value types whose field offsets and total sizes are pinned by FieldOffset
 * and an explicit Size, so each one matches a set memory layout byte for byte. Larger types are
 * built by embedding smaller ones at set offsets: the one-field wrappers, the function-pointer
 * holders and other composites here. Where a type holds a run of bytes or pointers, only the first
 * element is a named field and the explicit Size reserves the rest. Each function-pointer holder
 * carries one managed function pointer whose first parameter is a GlobalData pointer.
 */
using System;
using System.Runtime.InteropServices;
using CircuitPythonNative.Modules;

namespace CircuitPythonNative.AnonymousTypes
{
    /// <summary>
    /// Sixteen bytes: the Int64 fills offsets 0–7 and the mp_parse_chunk_t pointer starts at 8, so
    /// there is no gap between the two fields.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct2_i64__mp_parse_chunk_tp
    {
        [FieldOffset(0)] public Int64 Integer0;
        [FieldOffset(8)] public unsafe mp_parse_chunk_t* StructPointer1;
    }

    /// <summary>
    /// Size 9 declares nine bytes: the Int64 at 0–7 and the single Byte at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 9)]
    public struct Struct2_i64_i1
    {
        [FieldOffset(0)] public Int64 Integer0;
        [FieldOffset(8)] public Byte Integer1;
    }

    /// <summary>
    /// Twenty-seven bytes: the Int16 at 0–1, then 25 bytes that begin at ByteArray1. Only the first
    /// of those bytes is a named field; the explicit Size reserves offsets 3–26 for the rest.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 27)]
    public struct Struct2_i16_a25i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        /// <summary>
        /// Later bytes of the run have no field of their own, so they can only be reached from this
        /// field's address plus an offset, here up to offset 26.
        /// </summary>
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Same shape with 26 trailing bytes: Size 28 = 2 + 26.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 28)]
    public struct Struct2_i16_a26i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Twenty-seven bytes follow the Int16, giving Size 29.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 29)]
    public struct Struct2_i16_a27i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Twenty-eight trailing bytes from offset 2 make Size 30.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 30)]
    public struct Struct2_i16_a28i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 31 = 2 + 29.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 31)]
    public struct Struct2_i16_a29i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Thirty bytes from offset 2 fill the struct to 32.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 32)]
    public struct Struct2_i16_a30i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 33 = 2 + 31, with the last byte at offset 32.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 33)]
    public struct Struct2_i16_a31i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Thirty-two trailing bytes make Size 34.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 34)]
    public struct Struct2_i16_a32i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 35 = 2 + 33.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 35)]
    public struct Struct2_i16_a33i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Thirty-four bytes after the Int16, giving Size 36.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 36)]
    public struct Struct2_i16_a34i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Thirty-six trailing bytes make Size 38.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 38)]
    public struct Struct2_i16_a36i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 41 = 2 + 39.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 41)]
    public struct Struct2_i16_a39i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Forty-one trailing bytes make Size 43, the largest of this family.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 43)]
    public struct Struct2_i16_a41i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Smallest of this family: six bytes after the Int16, Size 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public struct Struct2_i16_a6i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 9 = 2 + 7.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 9)]
    public struct Struct2_i16_a7i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Eight trailing bytes make Size 10.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 10)]
    public struct Struct2_i16_a8i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 11 = 2 + 9.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 11)]
    public struct Struct2_i16_a9i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// One Byte at 0, then seven bytes from offset 1 through 7, for eight in all.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public struct Struct2_i8_a7i8
    {
        [FieldOffset(0)] public Byte Byte0;
        [FieldOffset(1)] public Byte ByteArray1;
    }

    /// <summary>
    /// A Byte pointer at 0 and an Int64 pointer at 8, sixteen bytes together.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct2_i8p_i64p
    {
        [FieldOffset(0)] public unsafe Byte* BytePointer0;
        [FieldOffset(8)] public unsafe Int64* IntegerPointer1;
    }

    /// <summary>
    /// Two Struct1_i64 wrappers back to back at 0 and 8, each eight bytes, so the layout is that of
    /// two plain Int64 values.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct2_si64_si64
    {
        [FieldOffset(0)] public Struct1_i64 Struct0;
        [FieldOffset(8)] public Struct1_i64 Struct1;
    }

    /// <summary>
    /// Two Int16 values fill offsets 0–3. Offsets 4–7 are left unused so that the Struct1_i8p
    /// pointer wrapper starts on an eight-byte boundary at 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct3_i16_i16_si8p
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Int16 Integer1;
        [FieldOffset(8)] public Struct1_i8p Struct2;
    }

    /// <summary>
    /// The first sixteen bytes have the same layout as Struct2_i8p_i64p, followed by an Int64 at
    /// 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
    public struct Struct3_i8p_i64p_i64
    {
        [FieldOffset(0)] public unsafe Byte* BytePointer0;
        [FieldOffset(8)] public unsafe Int64* IntegerPointer1;
        [FieldOffset(16)] public Int64 Integer2;
    }

    /// <summary>
    /// A type-pointer wrapper at 0, an Int64 at 8, then Byte pointers from 16. Only the first
    /// pointer is named; Size 32 = 16 + 2 × 8 reserves the second at 24.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 32)]
    public struct Struct3_s_mp_obj_type_tp_i64_a2i8p
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Int64 Integer1;
        /// <summary>
        /// Later pointers of the run have no field and sit at eight-byte steps after this one.
        /// </summary>
        [FieldOffset(16)] public unsafe Byte* BytePointerArray2;
    }

    /// <summary>
    /// As the struct above but with three pointers from offset 16: Size 40 = 16 + 3 × 8, so offsets
    /// 24 and 32 hold the unnamed ones.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 40)]
    public struct Struct3_s_mp_obj_type_tp_i64_a3i8p
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Int64 Integer1;
        [FieldOffset(16)] public unsafe Byte* BytePointerArray2;
    }

    /// <summary>
    /// A qstr_pool_t pointer and three Int64 values fill offsets 0–31. The Byte pointer run starts
    /// at 32, and Size 56 leaves room for three pointers (32 + 3 × 8).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 56)]
    public struct Struct5__qstr_pool_tp_i64_i64_i64_a3i8p
    {
        [FieldOffset(0)] public unsafe qstr_pool_t* StructPointer0;
        [FieldOffset(8)] public Int64 Integer1;
        [FieldOffset(16)] public Int64 Integer2;
        [FieldOffset(24)] public Int64 Integer3;
        [FieldOffset(32)] public unsafe Byte* BytePointerArray4;
    }

    /// <summary>
    /// Same 32-byte header as the 56-byte variant, but Size 2232 = 32 + 275 × 8 holds 275 Byte
    /// pointers from offset 32.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 2232)]
    public struct Struct5__qstr_pool_tp_i64_i64_i64_a275i8p
    {
        [FieldOffset(0)] public unsafe qstr_pool_t* StructPointer0;
        [FieldOffset(8)] public Int64 Integer1;
        [FieldOffset(16)] public Int64 Integer2;
        [FieldOffset(24)] public Int64 Integer3;
        [FieldOffset(32)] public unsafe Byte* BytePointerArray4;
    }

    /// <summary>
    /// A type-pointer wrapper at 0 followed by the 24-byte Struct10 at 8, for 32 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 32)]
    public struct Struct2_s_mp_obj_type_tp_si8i8i8i8i8i8i8i8i64_mp_map_elem_tp
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Struct10_i8_i8_i8_i8_i8_i8_i8_i8_i64__mp_map_elem_tp Struct1;
    }

    /// <summary>
    /// A type-pointer wrapper at 0 and, at 8, a holder for a function that takes a GlobalData
    /// pointer and one Byte pointer and returns a Byte pointer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct2_s_mp_obj_type_tp_sf1i8pi8pp
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Struct1_f1i8pi8pp Struct1;
    }

    /// <summary>
    /// Same sixteen-byte layout, but the function pointer takes two Byte pointer arguments after
    /// the GlobalData pointer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct2_s_mp_obj_type_tp_sf2i8pi8pi8pp
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Struct1_f2i8pi8pi8pp Struct1;
    }

    /// <summary>
    /// A type-pointer wrapper at 0, four single bytes at 8–11 and four unused bytes. At 16 comes a
    /// function pointer that takes an Int64 and a Byte pointer-to-pointer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
    public struct Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Byte Byte1;
        [FieldOffset(9)] public Byte Byte2;
        [FieldOffset(10)] public Byte Byte3;
        [FieldOffset(11)] public Byte Byte4;
        [FieldOffset(16)] public Struct1_f2i8pi64i8ppp Struct5;
    }

    /// <summary>
    /// Same 24-byte layout as the struct above, except that the function pointer at 16 also takes
    /// an mp_map_t pointer before returning a Byte pointer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
    public struct Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf3i8pi64i8pp_mp_map_tpp
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Byte Byte1;
        [FieldOffset(9)] public Byte Byte2;
        [FieldOffset(10)] public Byte Byte3;
        [FieldOffset(11)] public Byte Byte4;
        [FieldOffset(16)] public Struct1_f3i8pi64i8pp_mp_map_tpp Struct5;
    }

    /// <summary>
    /// A type-pointer wrapper plus a function pointer that takes three Byte pointers after
    /// GlobalData, sixteen bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct2_s_mp_obj_type_tp_sf3i8pi8pi8pi8pp
    {
        [FieldOffset(0)] public Struct1__mp_obj_type_tp Struct0;
        [FieldOffset(8)] public Struct1_f3i8pi8pi8pi8pp Struct1;
    }

    /// <summary>
    /// Sixteen bytes of Struct2_i8p_i64p, then eight bytes starting at ByteArray1: Size 24 = 16 +
    /// 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
    public struct Struct2_si8pi64p_a8i8
    {
        [FieldOffset(0)] public Struct2_i8p_i64p Struct0;
        [FieldOffset(16)] public Byte ByteArray1;
    }

    /// <summary>
    /// Two Int16 values at 0 and 2, four bytes from ByteArray2 covering offsets 4–7, then the
    /// eight-byte Struct2_i8_a7i8 at 8, for Size 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct4_i16_i16_a4i8_si8a7i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Int16 Integer1;
        [FieldOffset(4)] public Byte ByteArray2;
        [FieldOffset(8)] public Struct2_i8_a7i8 Struct3;
    }

    /// <summary>
    /// Three single bytes at 0–2, unused bytes through offset 7, then the 24-byte
    /// Struct2_si8pi64p_a8i8 at 8, giving 8 + 24 = 32.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 32)]
    public struct Struct4_i8_i8_i8_sanona8i8
    {
        [FieldOffset(0)] public Byte Byte0;
        [FieldOffset(1)] public Byte Byte1;
        [FieldOffset(2)] public Byte Byte2;
        [FieldOffset(8)] public Struct2_si8pi64p_a8i8 Struct3;
    }

    /// <summary>
    /// Ten trailing bytes make Size 12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 12)]
    public struct Struct2_i16_a10i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 13 = 2 + 11.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 13)]
    public struct Struct2_i16_a11i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Twelve bytes after the Int16, giving Size 14.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 14)]
    public struct Struct2_i16_a12i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 15 = 2 + 13.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 15)]
    public struct Struct2_i16_a13i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Fourteen trailing bytes make Size 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 16)]
    public struct Struct2_i16_a14i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 17 = 2 + 15.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 17)]
    public struct Struct2_i16_a15i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Sixteen bytes from offset 2 give Size 18.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 18)]
    public struct Struct2_i16_a16i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 19 = 2 + 17.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 19)]
    public struct Struct2_i16_a17i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Eighteen trailing bytes make Size 20.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 20)]
    public struct Struct2_i16_a18i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 21 = 2 + 19.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 21)]
    public struct Struct2_i16_a19i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Twenty bytes after the Int16, giving Size 22.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 22)]
    public struct Struct2_i16_a20i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 23 = 2 + 21.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 23)]
    public struct Struct2_i16_a21i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Twenty-two trailing bytes make Size 24.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
    public struct Struct2_i16_a22i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Size 25 = 2 + 23.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 25)]
    public struct Struct2_i16_a23i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Twenty-four bytes from offset 2 give Size 26.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 26)]
    public struct Struct2_i16_a24i8
    {
        [FieldOffset(0)] public Int16 Integer0;
        [FieldOffset(2)] public Byte ByteArray1;
    }

    /// <summary>
    /// Eight single bytes fill offsets 0–7 with no padding, then an Int64 at 8 and an mp_map_elem_t
    /// pointer at 16, for 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 24)]
    public struct Struct10_i8_i8_i8_i8_i8_i8_i8_i8_i64__mp_map_elem_tp
    {
        [FieldOffset(0)] public Byte Byte0;
        [FieldOffset(1)] public Byte Byte1;
        [FieldOffset(2)] public Byte Byte2;
        [FieldOffset(3)] public Byte Byte3;
        [FieldOffset(4)] public Byte Byte4;
        [FieldOffset(5)] public Byte Byte5;
        [FieldOffset(6)] public Byte Byte6;
        [FieldOffset(7)] public Byte Byte7;
        [FieldOffset(8)] public Int64 Integer8;
        [FieldOffset(16)] public unsafe mp_map_elem_t* StructPointer9;
    }

    /// <summary>
    /// An eight-byte wrapper for one _mp_obj_type_t pointer. Every type here that embeds it places
    /// it at offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public struct Struct1__mp_obj_type_tp
    {
        [FieldOffset(0)] public unsafe _mp_obj_type_t* StructPointer0;
    }

    /// <summary>
    /// An eight-byte wrapper for one Int64; Struct2_si64_si64 holds two of these.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public struct Struct1_i64
    {
        [FieldOffset(0)] public Int64 Integer0;
    }

    /// <summary>
    /// An eight-byte wrapper for one Byte pointer, embedded at offset 8 in Struct3_i16_i16_si8p.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public struct Struct1_i8p
    {
        [FieldOffset(0)] public unsafe Byte* BytePointer0;
    }

    /// <summary>
    /// Holds one managed function pointer. The last type argument is the return type, so this one
    /// takes GlobalData* and Byte* and returns Byte*.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public unsafe struct Struct1_f1i8pi8pp
    {
        [FieldOffset(0)] public delegate*<GlobalData*, Byte*, Byte*> FunctionPointer0;
    }

    /// <summary>
    /// The function takes GlobalData* and two Byte pointers and returns Byte*.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public unsafe struct Struct1_f2i8pi8pi8pp
    {
        [FieldOffset(0)] public delegate*<GlobalData*, Byte*, Byte*, Byte*> FunctionPointer0;
    }

    /// <summary>
    /// Three Byte pointer arguments after GlobalData*; returns Byte*.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public unsafe struct Struct1_f3i8pi8pi8pi8pp
    {
        [FieldOffset(0)] public delegate*<GlobalData*, Byte*, Byte*, Byte*, Byte*> FunctionPointer0;
    }

    /// <summary>
    /// Takes GlobalData*, an Int64 and a Byte** and returns Byte*. Embedded at offset 16 of
    /// Struct6_s_mp_obj_type_tp_i8_i8_i8_i8_sf2i8pi64i8ppp.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public unsafe struct Struct1_f2i8pi64i8ppp
    {
        [FieldOffset(0)] public delegate*<GlobalData*, Int64, Byte**, Byte*> FunctionPointer0;
    }

    /// <summary>
    /// Like the Int64 and Byte** signature above, plus an mp_map_t* argument before the Byte*
    /// result.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 8, Size = 8)]
    public unsafe struct Struct1_f3i8pi64i8pp_mp_map_tpp
    {
        [FieldOffset(0)] public delegate*<GlobalData*, Int64, Byte**, mp_map_t*, Byte*> FunctionPointer0;
    }
}
