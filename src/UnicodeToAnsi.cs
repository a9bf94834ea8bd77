/*
 * Holds an unmanaged ANSI copy of a string from construction until Dispose; op_Implicit returns a
 * raw pointer to that copy.
 */
using System;
using System.Runtime.InteropServices;

public class UnicodeToAnsi : IDisposable
{
    IntPtr ptr;

    public UnicodeToAnsi(string s)
    {
        ptr = Marshal.StringToHGlobalAnsi(s);
    }

    public unsafe sbyte* op_Implicit()
    {
        return (sbyte*)ptr.ToPointer();
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            Marshal.FreeHGlobal(ptr);
            // Zeroing the handle after freeing makes op_Implicit return a null pointer afterwards.
            ptr = IntPtr.Zero;
        }
        else
        {
            ((IDisposable)this).Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
