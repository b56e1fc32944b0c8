/*
 * Event payloads for the two stages of completing a Task. Both hand the task to the generic base.
 * The completing one adds a one-way cancel flag that anyone holding the arguments can read.
 */
using System;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.BusinessCore.Interface.EventArgs
{
    public class TaskCompletingEventArgs : EventArgs<Task>
    {
        /// <summary>
        /// Starts false. Only RequestCancel changes it, and only to true, so once a handler
        /// requests a cancel no member here can undo it.
        /// </summary>
        private Boolean cancelRequested;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="task"></param>
        public TaskCompletingEventArgs(Task task) : base(task)
        {
            
        }
        
        public void RequestCancel()
        {
            this.cancelRequested = true;
        }

        public Boolean Cancel
        {
            get {return this.cancelRequested; }
        }

    }

    public class TaskCompletedEventArgs : EventArgs<Task>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="task"></param>
        public TaskCompletedEventArgs(Task task)
            : base(task)
        {

        }
        
    }
}
