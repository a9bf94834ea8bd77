/*
 * Sixteen-byte opaque native exception holder; its copy and release operations are passed by
 * pointer to native functions on KH1View.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
    [NativeCppClass, StructLayout(LayoutKind.Sequential, Size = 16)]
    unsafe internal struct exception_ptr
    {
        private long opaque;

        public static void CopyFrom(exception_ptr* _this, exception_ptr* source) => KH1View.ExceptionPtrCopy(_this, source);

        public static void Release(exception_ptr* _this) => KH1View.ExceptionPtrDestroy(_this);
    }
}
