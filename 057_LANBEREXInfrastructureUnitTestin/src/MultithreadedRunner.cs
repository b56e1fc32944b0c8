/*
 * Runs a test action and then an assert action concurrently on several threads, each with its own
 * newly constructed TState, and lets the caller block until every thread is done. Start must come
 * before WaitForCompletion, which waits on the per-thread events that Start creates.
 */
using System;
using System.Threading;

namespace LANBEREX.Infrastructure.UnitTesting
{
    public class MultithreadedRunner<TState> where TState : new()
    {
        private readonly Action<TState> _assertAction;
        private ManualResetEvent[] _completes;
        private Exception[] _exceptions;
        private readonly Action<TState> _testAction;
        private Thread[] _threads;

        public MultithreadedRunner(Action<TState> testAction, Action<TState> assertAction)
        {
            _testAction = testAction;
            _assertAction = assertAction;
        }

        /// <summary>
        /// Each thread receives its index as state and stores any exception in its own slot. It
        /// always signals its event in finally, so the wait also completes for a thread that
        /// failed.
        /// </summary>
        private void RunAction(object state)
        {
            var n = (int) state;
            var testState = new TState();
            try
            {
                _testAction(testState);
                _assertAction(testState);
            }
            catch (Exception e)
            {
                _exceptions[n] = e;
                Console.Error.WriteLine(e);
            }
            finally
            {
                _completes[n].Set();
            }
        }

        public void Start(int numOfThreads)
        {
            _completes = new ManualResetEvent[numOfThreads];
            _threads = new Thread[numOfThreads];
            _exceptions = new Exception[numOfThreads];
            for (var i = 0; i < numOfThreads; i++)
            {
                _threads[i] = new Thread(RunAction) {Name = "TestThread" + (i + 1)};
                _completes[i] = new ManualResetEvent(false);
            }
            for (var i = 0; i < numOfThreads; i++)
            {
                _threads[i].Start(i);
            }
        }

        public void WaitForCompletion()
        {
            var handles = _completes;

            WaitHandle.WaitAll(handles);
        }
    }
}
