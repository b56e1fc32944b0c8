/*
 * Base for proxies that run queued commands against a service on a worker thread. The constructor
 * starts the thread, which blocks until either the shutdown event or the queue's new-command
 * handle is signalled. It runs the queue after each new-command signal and exits on shutdown.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using LANBEREX.SmartClient.Infrastructure.Interface.Commands;

namespace LANBEREX.SmartClient.Infrastructure.Interface {

    public abstract class ServiceProxy<TService> where TService : ISupportsTimeout {

        private TService _service;

        protected ServiceProxy(TService service) {
            _service = service;
            _thread = new Thread(ThreadHandler);
            // A background thread does not keep the process alive if Dispose is never called.
            _thread.IsBackground = true; // It is "ok" to crash.
            _thread.Start();
        }
        
        // Provide access to the service for inherited proxies.
        protected TService Service {
            get { return _service; }
        }


        private CommandQueue _queue = new CommandQueue();

        protected CommandQueue Queue {
            get { return _queue; }
        }

        #region Threading

        private Thread _thread;
        private ManualResetEvent _shutdownEvent = new ManualResetEvent(false);


        ~ServiceProxy() {
            Dispose(false);
        }


        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                // Signals shutdown, then waits for the thread to finish any queue run already
                // under way.
                _shutdownEvent.Set();
                _thread.Join();
            }
        }


        private void ThreadHandler() {
            WaitHandle[] waitHandles = new WaitHandle[] { _shutdownEvent, _queue.NewCommandWaitHandle };

            // WaitAny returns the lowest signalled index, so shutdown at index 0 wins when both
            // handles are set.
            while (WaitHandle.WaitAny(waitHandles) != 0) {
                _queue.Run();
            }
        }
        #endregion
    }
}
