/*
 * Tests the exception listener and Attach against the shared GeoModule.log by calling the handlers
 * directly with hand-built event args and looking for unique exception text. An IL reader checks
 * the pointer that Attach stores.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Threading;
using GeoModule.Common;
using GeoModule.Dialog;
using GeoModuleHost;
using Xunit;

// One class: every test shares GeoModule.log.
public class HostTests
{
    static readonly string Log = Path.Combine(Path.GetTempPath(), "GeoModule.log");
    /// <summary>
    /// The listener is built over a null native pointer because the logging tests call its handlers
    /// directly rather than through Attach.
    /// </summary>
    readonly unsafe GeoModuleHost.GeoModuleDialogEventListener listener = new GeoModuleHost.GeoModuleDialogEventListener(null);

    static Exception Thrown()
    {
        // The exception is thrown and caught so it carries a stack trace, and its GUID message
        // keeps it unique in the log that accumulates across tests.
        try { throw new InvalidOperationException(Guid.NewGuid().ToString()); }
        catch (Exception e) { return e; }
    }

    [Fact]
    public void AnyThreadsExceptionIsLogged()
    {
        var ex = Thrown();
        listener.CurrentDomain_UnhandledException(this, new UnhandledExceptionEventArgs(ex, true));
        Assert.Contains("Host Dll - Dispatcher_UnhandledException: " + Environment.NewLine + ex, File.ReadAllText(Log));
    }

    [Fact]
    public void DispatchersExceptionIsLogged()
    {
        var ex = Thrown();
        // The event args type has no public constructor, so its non-public (dispatcher, exception)
        // constructor is invoked by reflection.
        var e = (DispatcherUnhandledExceptionEventArgs)Activator.CreateInstance(typeof(DispatcherUnhandledExceptionEventArgs),
            BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { Dispatcher.CurrentDispatcher, ex }, null);
        listener.Dispatcher_UnhandledException(Dispatcher.CurrentDispatcher, e);
        Assert.Contains("Host Dll - Dispatcher_UnhandledException:" + Environment.NewLine + ex, File.ReadAllText(Log));
    }

    [Fact]
    public void EventWithoutExceptionWritesNothing()
    {
        var mark = Guid.NewGuid().ToString();
        ErrorHandler.WriteToFile(mark);
        // With a null exception nothing may be appended, so the log must still end with the unique
        // mark written just before.
        listener.CurrentDomain_UnhandledException(this, new UnhandledExceptionEventArgs(null, false));
        Assert.EndsWith(mark + Environment.NewLine, File.ReadAllText(Log));
    }

    // Mono's FieldInfo.GetValue misreads pointers: read _pListener through IL.
    static IntPtr Held(IDisposable attached)
    {
        var type = typeof(GeoModuleHost.GeoModuleDialogEventListener);
        // The dynamic method is owned by the listener type, which lets its IL read that type's
        // private field.
        var read = new DynamicMethod("Held", typeof(IntPtr), new[] { typeof(object) }, type);
        var il = read.GetILGenerator();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldfld, type.GetField("_pListener", BindingFlags.NonPublic | BindingFlags.Instance));
        il.Emit(OpCodes.Ret);
        return (IntPtr)read.Invoke(null, new object[] { attached });
    }

    [Fact]
    public unsafe void AttachHoldsTheNativeListenerUntilDisposed()
    {
        IGeoModuleDialogEventListener native;
        var attached = GeoModuleDialogHost.Attach(&native);
        // Attach keeps the exact address passed in, and Dispose resets it to zero.
        Assert.Equal((IntPtr)(&native), Held(attached));
        attached.Dispose();
        Assert.Equal(IntPtr.Zero, Held(attached));
    }
}
