/*
 * Holds a raw pointer to a native dialog event listener and offers two unhandled-exception
 * handlers that log through ErrorHandler; disposing only clears the pointer.
 */
using System;
using GeoModule.Common;
using GeoModule.Dialog;
using System.Runtime.InteropServices;
using System.Windows.Threading;


namespace GeoModuleHost
{
    class GeoModuleDialogEventListener : IDisposable
    {
        /// <summary>
        /// Set by the constructor and cleared by Dispose(true); this class never frees the native
        /// object it points to.
        /// </summary>
        unsafe IGeoModuleDialogEventListener* _pListener;

        public unsafe GeoModuleDialogEventListener(IGeoModuleDialogEventListener* pListener)
        {
            _pListener = pListener;
        }

        private unsafe void ResetpListener()
        {
            _pListener = null;
        }

        public void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception ex = e.Exception;
            if (ex != null)
            {
                ErrorHandler.WriteToFile( "Host Dll - Dispatcher_UnhandledException:");
                // The header line is written first so the exception details that follow are
                // labelled with their source.
                ErrorHandler.WriteException(ex, true);
            }
        }

        public void CurrentDomain_UnhandledException(Object sender, UnhandledExceptionEventArgs e)
        {
            // A null ExceptionObject casts to null and is then skipped by the check below.
            Exception ex = (Exception)e.ExceptionObject;
            if (ex != null)
            {
                ErrorHandler.WriteToFile( "Host Dll - Dispatcher_UnhandledException: ");
                ErrorHandler.WriteException(ex, true);
            }
        }

        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
        {
            if (disposing)
            {
                _pListener=null;
            }
        }
        #region IDisposable implementation
        public void Dispose()
        {
            Dispose(true);
            // This class declares no finalizer, so suppressing finalization only matters for a
            // subclass that adds one.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
