// Stands in for the native application: it hands its own listener to the host, then throws an error nothing handles.
using System;
using System.Windows.Threading;
using GeoModule.Dialog;
using GeoModuleHost;

static class Program
{
    static unsafe void Main(string[] args)
    {
        IGeoModuleDialogEventListener listener;
        using (GeoModuleDialogHost.Attach(&listener))
        {
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => throw new InvalidOperationException(args[0])));
            Dispatcher.Run();
        }
    }
}
