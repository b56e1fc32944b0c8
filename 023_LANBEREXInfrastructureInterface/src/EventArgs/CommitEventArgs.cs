/*
 * Event data carrying a State value and a settable Handled flag, which stays false until someone
 * sets it.
 */
using System;

namespace LANBEREX.Infrastructure.Interface.EventArgs
{
    public class CommitEventArgs<T> : System.EventArgs
    {
        public CommitEventArgs(T state)
        {
            State = state;
        }

        public bool Handled { get; set; }
        public T State { get; set; }
    }
}
