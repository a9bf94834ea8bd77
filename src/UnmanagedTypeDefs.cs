/*
 * Declares opaque value types for native data. Each StructLayout Size sets the byte size the
 * runtime allocates and copies, while the one declared field only gives the type a member and its
 * alignment. NativeCppClass marks them as native C++ types, and UnsafeValueType, where present,
 * marks them as holding an unsafe buffer. Managed code can hold, copy or pass them by pointer but
 * cannot read their contents.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The RecordN types all follow one pattern: N is the byte size from StructLayout. Record118, for
/// example, occupies 118 bytes, of which _data names only the first 8.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 118)]
[UnsafeValueType]
internal struct Record118
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 31)]
[UnsafeValueType]
internal struct Record31
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 34)]
[UnsafeValueType]
internal struct Record34
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 35)]
internal struct Record35
{
    private long _data;
}

/// <summary>
/// Record36A and Record36B are both 36 bytes but differ in their declared field, a long here and an
/// int there; only this one carries UnsafeValueType.
/// </summary>
[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct Record36A
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 37)]
internal struct Record37
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 38)]
internal struct Record38
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 39)]
internal struct Record39
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct Record40
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 41)]
internal struct Record41
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 42)]
internal struct Record42
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 43)]
internal struct Record43
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 45)]
internal struct Record45
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 47)]
[UnsafeValueType]
internal struct Record47
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 53)]
[UnsafeValueType]
internal struct Record53
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 54)]
[UnsafeValueType]
internal struct Record54
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 57)]
[UnsafeValueType]
internal struct Record57
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 58)]
[UnsafeValueType]
internal struct Record58
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 61)]
internal struct Record61
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 62)]
internal struct Record62
{
    private long _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 63)]
[UnsafeValueType]
internal struct Record63
{
    private long _data;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 67)]
internal struct Record67
{
    private long _data;
}

/// <summary>
/// These int-based records have no UnsafeValueType attribute. Record12A and Record12B have the same
/// 12-byte layout but are distinct types.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct Record12A
{
    private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct Record20
{
    private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct Record28
{
    private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct Record36B
{
    private int _data;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct Record12B
{
    private int _data;
}

/// <summary>
/// 280 bytes of opaque storage, of which only the first 4 are named.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 280)]
[UnsafeValueType]
internal struct AESCipher
{
    private int _data;
}

/// <summary>
/// Matches the Direct3D 11 structure of the same name by size only. left is its first member, and
/// the rest of the 24 bytes is unnamed.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 24)]
[UnsafeValueType]
internal struct D3D11_BOX
{
    private int left;
}

/// <summary>
/// The nested union is only declared here and is not a field; the 20-byte Size covers the whole
/// descriptor after Format.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct D3D11_RENDER_TARGET_VIEW_DESC
{
    private int Format;

    [StructLayout(LayoutKind.Explicit, Size = 12)]
    [NativeCppClass, UnsafeValueType]
    internal struct RenderTargetViewUnion
    {
        /// <summary>
        /// Explicit layout at offset 0 lets the union's members overlap; only this 4-byte slot is
        /// named within its 12 bytes.
        /// </summary>
        [FieldOffset(0x0)]
        private int _data;
    }
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct D3D11_TEXTURE1D_DESC
{
    private int Width;
}

[UnsafeValueType, NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct D3D11_TEXTURE2D_DESC
{
    private int Width;
}

[UnsafeValueType, StructLayout(LayoutKind.Sequential, Size = 36), NativeCppClass]
internal struct D3D11_TEXTURE3D_DESC
{
    private int Width;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 24)]
[UnsafeValueType]
internal struct D3D11_VIEWPORT
{
    private float TopLeftX;
}

/// <summary>
/// 64-byte record that declares a nested 32-byte parameter block type; that nested type is public
/// but marked as not CLS-compliant.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct EHExceptionRecord
{
    private long _data;

    [NativeCppClass, CLSCompliant(false), StructLayout(LayoutKind.Sequential, Size = 32)]
    public struct EHParameters
    {
        private long _data;
    }
}

/// <summary>
/// A single 4-byte float, so the Size and the only field match exactly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal struct FloatReplaceCheckNaN
{
    private float _replaceValue;
}

/// <summary>
/// Four-byte pointee types for the Win32 handle pointers such as HDC__*; their private field is not
/// read inside the struct.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HDC__
{
    private int unused;
}

[StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass]
internal struct HHOOK__
{
    private int unused;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HICON__
{
    private int unused;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__
{
    private int unused;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HKEY__
{
    private int unused;
}

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HRSRC__
{
    private int unused;
}
