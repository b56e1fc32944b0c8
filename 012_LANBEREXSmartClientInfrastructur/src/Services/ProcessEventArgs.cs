using System;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    /// <summary>
    /// Handlers may set Cancel to stop the process and store any exception in Exception.
    /// </summary>
    public class ProcessEventArgs : EventArgs
    { 
        /// <summary>
        /// Occurs when the process is completed with outcome ok
        /// </summary>
        public event ProcessEventHandler Completed;

        /// <summary>
        /// Gets set to true when the process should not continue.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets set to contain any exception thrown by event handlers.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Raises the Completed event.
        /// </summary>
        public void OnCompleted(object sender)
        {
            // Handlers receive this same args object, so they can read Cancel and Exception set
            // earlier.
            if (Completed != null)
                Completed(sender, this);
        }
    }
}
