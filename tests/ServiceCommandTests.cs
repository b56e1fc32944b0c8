/*
 * Runs two service commands through a CommandQueue, the first throwing and the second returning
 * 42. It checks each callback's outcome, the service's timeout afterwards and that the failure's
 * message reached the trace output. Lookup adapts a delegate into a CommandWithCallback, so the
 * test sets what each command does.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using LANBEREX.SmartClient.Infrastructure.Interface.Commands;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 012's queued service commands: a failing call goes to the "Default Policy" of the
    /// configuration (App.config), its callback reports the failure and the queue runs on.
    /// </summary>
    public class ServiceCommandTests
    {
        private class Service : ISupportsTimeout
        {
            public int Timeout { get; set; }
        }

        private class Lookup : CommandWithCallback<Service, int>
        {
            /// <summary>
            /// DoCallService runs this delegate, so a test can make the call throw or return a
            /// value.
            /// </summary>
            private readonly Func<int> call;

            public Lookup(Service service, Func<int> call, CallbackType callback) : base(service, 30, callback)
            {
                this.call = call;
            }

            protected override int DoCallService()
            {
                return call();
            }
        }

        [Fact]
        public void FailedCallIsLoggedByDefaultPolicyAndQueueRunsOn()
        {
            // Trace output is captured in memory so the failure's message can be checked; the
            // listener is removed in finally, so later tests don't write into it.
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            Trace.Listeners.Add(listener);
            try
            {
                var results = new List<string>();
                var service = new Service { Timeout = 10 };
                var queue = new CommandQueue();
                // The failing command comes first, so the second one running proves the queue did
                // not stop at the exception.
                queue.Add(new Lookup(service, () => { throw new TimeoutException("server down"); }, (ok, value) => results.Add(ok + ":" + value)));
                queue.Add(new Lookup(service, () => 42, (ok, value) => results.Add(ok + ":" + value)));

                queue.Run();

                // The failed call reports false with int's default 0; the successful one reports
                // true and 42.
                Assert.Equal(new[] { "False:0", "True:42" }, results);
                // The service's timeout is 10 after the run, whatever value the commands were
                // built with.
                Assert.Equal(10, service.Timeout);
                // Flush before reading, since the listener may still hold buffered text.
                listener.Flush();
                Assert.Contains("server down", log.ToString());
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
        }
    }
}
