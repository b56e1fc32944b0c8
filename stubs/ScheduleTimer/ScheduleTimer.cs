// Stand-in for the ScheduleTimer library (namespace Schedule; no package served): the timer that runs the
// server's scheduled tasks and the client's purge jobs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Schedule
{
    public class ScheduledEventArgs : EventArgs
    {
    }

    public delegate void ScheduledEventHandler(object sender, ScheduledEventArgs e);

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; private set; }
    }

    public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);

    /// <summary>
    /// Raises Elapsed, on a pool thread, once for each item whose run time has come; a handler's exception
    /// is passed to Error. Items are added with AddEvent; nothing runs before Start or after Stop.
    /// </summary>
    public class ScheduleTimer
    {
        // A System.Threading.Timer waits at most about 49 days; longer waits are taken in steps.
        private static readonly TimeSpan MaxWait = TimeSpan.FromDays(1);

        private readonly object _lock = new object();
        private readonly List<IScheduledItem> _items = new List<IScheduledItem>();
        private Timer _timer;
        private bool _running;
        private DateTime _lastCheck;

        public event ScheduledEventHandler Elapsed;

        public event ExceptionEventHandler Error;

        public void AddEvent(IScheduledItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            lock (_lock)
            {
                _items.Add(item);
                ScheduleNext();
            }
        }

        public void ClearJobs()
        {
            lock (_lock)
            {
                _items.Clear();
                ScheduleNext();
            }
        }

        public void Start()
        {
            lock (_lock)
            {
                if (_running)
                {
                    return;
                }

                _running = true;
                _lastCheck = DateTime.Now;
                ScheduleNext();
            }
        }

        public void Stop()
        {
            lock (_lock)
            {
                _running = false;
                ScheduleNext();
            }
        }

        // Called under the lock: sets the timer to the earliest run time after the last check.
        private void ScheduleNext()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            if (!_running || _items.Count == 0)
            {
                return;
            }

            DateTime next = DateTime.MaxValue;
            foreach (IScheduledItem item in _items)
            {
                DateTime run = item.NextRunTime(_lastCheck, false);
                if (run < next)
                {
                    next = run;
                }
            }

            TimeSpan wait = next - DateTime.Now;
            if (wait < TimeSpan.Zero)
            {
                wait = TimeSpan.Zero;
            }
            else if (wait > MaxWait)
            {
                wait = MaxWait;
            }

            _timer = new Timer(OnTimer, null, wait, Timeout.InfiniteTimeSpan);
        }

        private void OnTimer(object state)
        {
            int due = 0;
            lock (_lock)
            {
                if (!_running)
                {
                    return;
                }

                DateTime now = DateTime.Now;
                foreach (IScheduledItem item in _items)
                {
                    if (item.NextRunTime(_lastCheck, false) <= now)
                    {
                        due++;
                    }
                }

                if (due > 0)
                {
                    _lastCheck = now;
                }

                ScheduleNext();
            }

            for (int i = 0; i < due; i++)
            {
                try
                {
                    ScheduledEventHandler elapsed = Elapsed;
                    if (elapsed != null)
                    {
                        elapsed(this, new ScheduledEventArgs());
                    }
                }
                catch (Exception ex)
                {
                    ExceptionEventHandler error = Error;
                    if (error != null)
                    {
                        error(this, new ExceptionEventArgs(ex));
                    }
                }
            }
        }
    }
}
