/*
 * Event data for an operation's progress: percentage, message, cancel and completion flags, and
 * any exception.
 */
using System;

namespace LANBEREX.Infrastructure.Interface
{
    public class ProgressCallbackArgs : System.EventArgs
    {
        public ProgressCallbackArgs()
        {
            Percentage = 0;
            Cancelled = false;
            Message = null;
        }

        /// <summary>
        /// Both constructors start Percentage at 0 and Message at null. Completed and Exception
        /// keep their defaults.
        /// </summary>
        public ProgressCallbackArgs(bool cancelled)
        {
            Percentage = 0;
            Cancelled = cancelled;
            Message = null;
        }

        public int Percentage { get; set; }
        public string Message { get; set; }

        public bool Cancelled { get; set; }
        public bool Completed { get; set; }

        public Exception Exception { get; set; }
    }
}
