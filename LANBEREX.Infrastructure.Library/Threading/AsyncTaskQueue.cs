/*
 * Runs a load step on a thread-pool thread, then the completion step on the synchronization
 * context of the thread that called LoadAsync, or on the pool thread when that thread had none.
 * The running dictionary maps each task id to the state of its latest request. Complete removes an
 * entry only while it still belongs to that request.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace LANBEREX.Infrastructure.Library.Threading
{
    /// <summary>
    /// Runs work on the thread pool and then its completion on the thread that asked for it (the
    /// UI thread, through its synchronization context). A task given the id of a task that has not
    /// completed yet supersedes it: the older task's state is marked Cancelled.
    /// </summary>
    public class AsyncTaskQueue
    {
        public delegate void TaskEventHandler(ExecutionState state);

        private readonly Dictionary<string, ExecutionState> running = new Dictionary<string, ExecutionState>();

        public event TaskEventHandler TaskStarted;

        public event TaskEventHandler TaskCompleted;

        public void LoadAsync(Action<ExecutionState> loadAction, Action<ExecutionState> completeAction, ExecutionState state)
        {
            // A fresh id on each call, so these tasks never supersede one another.
            LoadAsync(Guid.NewGuid().ToString(), loadAction, completeAction, state);
        }

        public void LoadAsync(string taskId, Action<ExecutionState> loadAction, Action<ExecutionState> completeAction, ExecutionState state)
        {
            state = state ?? new ExecutionState();
            lock (this.running)
            {
                ExecutionState previous;
                if (this.running.TryGetValue(taskId, out previous))
                {
                    // Cancelled only marks the older request. Its load keeps running and its
                    // completeAction is still called, so that action must check the flag itself.
                    previous.Cancelled = true;
                }

                this.running[taskId] = state;
            }

            var context = SynchronizationContext.Current;
            TaskStarted?.Invoke(state);
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    loadAction?.Invoke(state);
                }
                catch (Exception ex)
                {
                    // Load errors are kept in state.Error and never rethrown, and the completion
                    // still runs.
                    state.Error = ex;
                }

                if (context != null)
                {
                    context.Post(s => Complete(taskId, completeAction, state), null);
                }
                else
                {
                    Complete(taskId, completeAction, state);
                }
            });
        }

        private void Complete(string taskId, Action<ExecutionState> completeAction, ExecutionState state)
        {
            lock (this.running)
            {
                ExecutionState current;
                // For example, A and then B start under id "x". A's completion finds B registered
                // and leaves the entry, and B's completion removes it.
                if (this.running.TryGetValue(taskId, out current) && current == state)
                {
                    this.running.Remove(taskId);
                }
            }

            try
            {
                completeAction?.Invoke(state);
            }
            finally
            {
                // Raised even when completeAction throws; that exception then leaves Complete.
                TaskCompleted?.Invoke(state);
            }
        }
    }
}
