/*
 * Keeps a first-in, first-out queue of commands that several threads share, guarded by a private
 * lock. Add enqueues a command and signals an auto-reset event that is exposed as
 * NewCommandWaitHandle. Run drains the queue one command at a time. It passes each exception to
 * the Enterprise Library "Default Policy" and disposes any command that implements IDisposable.
 */
using System.Collections.Generic;
using System.Threading;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Commands
{
    public class CommandQueue
    {
        private Queue<ICommand> _commandQueue;
        private AutoResetEvent _newCommandsEvent = new AutoResetEvent(false);
        private object _lockObject = new object();

        public CommandQueue()
        {
            _commandQueue = new Queue<ICommand>();
        }

        public WaitHandle NewCommandWaitHandle { get { return _newCommandsEvent; } }

        public void Add(ICommand command)
        {
            lock (_lockObject)
            {
                _commandQueue.Enqueue(command);
            }
            // The event is set after the lock is released. Several Adds before a wait leave only
            // one signal, which is enough because Run keeps going until the queue is empty.
            _newCommandsEvent.Set();
        }

        public void Run()
        {
            ICommand command;
            // The loop ends the first time the queue is found empty, so commands added after that
            // wait for the next Run. A null command that was enqueued also ends the loop.
            while (TryGetNextCommand(out command))
            {
                try
                {
                    command.Execute();
                }
                catch (System.Exception ex)
                {
                    Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "Default Policy");
                }
                (command as System.IDisposable)?.Dispose();
            }
        }

        private bool TryGetNextCommand(out ICommand command)
        {
            command = null;
            lock (_lockObject)
            {
                // The Count check and the Dequeue share one lock, so another thread cannot empty
                // the queue between them.
                if (_commandQueue.Count > 0) command = _commandQueue.Dequeue();
            }

            return (command != null);
        }
    }
}
