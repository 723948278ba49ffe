/*
 * Holds a native listener pointer given at construction and, when disposed through the standard
 * dispose pattern, clears it to zero.
 */
using System;

// For interop to the COM C++ part.
using System.Runtime.InteropServices;

class GeoModuleDialogEventListener : IDisposable
{
    IntPtr _pListener;

    public GeoModuleDialogEventListener(IntPtr pListner)
    {
        _pListener = pListner;
    }

    private void ReleaseListener()
    {
        _pListener = IntPtr.Zero;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Only a call with true zeroes the pointer; a call with false leaves it unchanged.
        if (disposing)
        {
            _pListener = IntPtr.Zero;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
