/*
 * Wraps the native listener pointer in a managed listener, subscribes that listener to the current
 * dispatcher's and the app domain's unhandled-exception events, and returns it to the caller as an
 * IDisposable.
 */
using System;
using System.Windows.Threading;
using GeoModule.Dialog;

namespace GeoModuleHost
{
    public static class GeoModuleDialogHost
    {
        public static unsafe IDisposable Attach(IGeoModuleDialogEventListener* pListener)
        {
            var listener = new GeoModuleDialogEventListener(pListener);
            Dispatcher.CurrentDispatcher.UnhandledException += listener.Dispatcher_UnhandledException;
            AppDomain.CurrentDomain.UnhandledException += listener.CurrentDomain_UnhandledException;
            return listener;
        }
    }
}
