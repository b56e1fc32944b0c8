using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework("Program.Tests.UiThreadTestFramework", "Program.Tests")]

namespace Program.Tests
{
    /// <summary>
    /// The test run's framework: before any test, a thread of its own pumps WinForms messages and makes the first
    /// WinForms synchronization context. Mono's context sends every Send to the thread that made the first one, so
    /// the views and decorators that send their updates through the context they captured are answered by this
    /// thread, whichever test's thread captured it (else the send waits on a thread that pumps no messages).
    /// </summary>
    public class UiThreadTestFramework : XunitTestFramework
    {
        public UiThreadTestFramework(IMessageSink messageSink) : base(messageSink)
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        // Before the tests run, what the desktop has once it runs (StandInServer.Start).
        protected override ITestFrameworkExecutor CreateExecutor(AssemblyName assemblyName)
        {
            StandInServer.Start();
            return base.CreateExecutor(assemblyName);
        }
    }
}
