using System;

namespace LANBEREX.Infrastructure.Library.Threading
{
    /// <summary>
    /// The state of a task run by AsyncTaskQueue: what the work needs and produces (in subclasses),
    /// the error it raised, and whether a newer task with the same id cancelled it.
    /// </summary>
    public class ExecutionState
    {
        public Exception Error { get; set; }

        public bool Cancelled { get; set; }
    }
}
