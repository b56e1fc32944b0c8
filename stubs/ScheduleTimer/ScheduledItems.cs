// Stand-in for the ScheduleTimer library (namespace Schedule; no package served): the schedule items that
// the server tasks, the offline session and the purge managers hand to ScheduleTimer.
using System;
using System.Globalization;

namespace Schedule
{
    /// <summary>A schedule: tells when it next runs.</summary>
    public interface IScheduledItem
    {
        /// <summary>
        /// The first run time at or after <paramref name="time"/>; strictly after it when
        /// <paramref name="includeStartTime"/> is false.
        /// </summary>
        DateTime NextRunTime(DateTime time, bool includeStartTime);
    }

    /// <summary>
    /// A run once in every period. The base names the period: "ByMinute", "Hourly", "Daily", "Weekly" or
    /// "Monthly" (any case). The offset places the run inside the period: seconds for ByMinute
    /// ("15"), minutes[:seconds] for Hourly ("30"), a time of day for Daily ("10:55:00 PM"), a day of the
    /// week (0 = Sunday) and a time for Weekly ("0, 10:52 PM"), a day of the month (1 = first) and a time
    /// for Monthly ("1, 03:00 AM").
    /// </summary>
    public class ScheduledTime : IScheduledItem
    {
        private enum Period { ByMinute, Hourly, Daily, Weekly, Monthly }

        private readonly Period _period;
        private readonly TimeSpan _offset;

        public ScheduledTime(string timeBase, string timeOffset)
        {
            if (timeBase == null)
            {
                throw new ArgumentNullException("timeBase");
            }

            if (timeOffset == null)
            {
                throw new ArgumentNullException("timeOffset");
            }

            try
            {
                _period = (Period)Enum.Parse(typeof(Period), timeBase.Trim(), true);
            }
            catch (ArgumentException)
            {
                throw new ArgumentException("Unknown schedule base '" + timeBase + "'.", "timeBase");
            }

            _offset = ParseOffset(_period, timeOffset.Trim());
        }

        public DateTime NextRunTime(DateTime time, bool includeStartTime)
        {
            DateTime start = PeriodStart(time);
            while (true)
            {
                DateTime run = start + _offset;
                if (run > time || (includeStartTime && run == time))
                {
                    return run;
                }

                start = NextPeriodStart(start);
            }
        }

        private DateTime PeriodStart(DateTime time)
        {
            switch (_period)
            {
                case Period.ByMinute:
                    return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0, time.Kind);
                case Period.Hourly:
                    return new DateTime(time.Year, time.Month, time.Day, time.Hour, 0, 0, time.Kind);
                case Period.Daily:
                    return time.Date;
                case Period.Weekly:
                    return time.Date.AddDays(-(int)time.DayOfWeek);
                default:
                    return new DateTime(time.Year, time.Month, 1, 0, 0, 0, time.Kind);
            }
        }

        private DateTime NextPeriodStart(DateTime start)
        {
            switch (_period)
            {
                case Period.ByMinute:
                    return start.AddMinutes(1);
                case Period.Hourly:
                    return start.AddHours(1);
                case Period.Daily:
                    return start.AddDays(1);
                case Period.Weekly:
                    return start.AddDays(7);
                default:
                    return start.AddMonths(1);
            }
        }

        private static TimeSpan ParseOffset(Period period, string offset)
        {
            switch (period)
            {
                case Period.ByMinute:
                    return TimeSpan.FromSeconds(int.Parse(offset, CultureInfo.InvariantCulture));
                case Period.Hourly:
                    string[] parts = offset.Split(':');
                    TimeSpan minutes = TimeSpan.FromMinutes(int.Parse(parts[0], CultureInfo.InvariantCulture));
                    return parts.Length > 1 ? minutes + TimeSpan.FromSeconds(int.Parse(parts[1], CultureInfo.InvariantCulture)) : minutes;
                case Period.Daily:
                    return TimeOfDay(offset);
                default:
                    int comma = offset.IndexOf(',');
                    if (comma < 0)
                    {
                        throw new FormatException("'" + offset + "' needs a day and a time, such as \"0, 10:52 PM\".");
                    }

                    int day = int.Parse(offset.Substring(0, comma).Trim(), CultureInfo.InvariantCulture);
                    // Days of the month count from 1, days of the week from 0 (Sunday).
                    int days = period == Period.Monthly ? day - 1 : day;
                    return TimeSpan.FromDays(days) + TimeOfDay(offset.Substring(comma + 1).Trim());
            }
        }

        private static TimeSpan TimeOfDay(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture).TimeOfDay;
        }
    }

    /// <summary>A run every <c>interval</c>, counted from <c>startTime</c>.</summary>
    public class SimpleInterval : IScheduledItem
    {
        private readonly DateTime _startTime;
        private readonly TimeSpan _interval;

        public SimpleInterval(DateTime startTime, TimeSpan interval)
        {
            if (interval <= TimeSpan.Zero)
            {
                throw new ArgumentOutOfRangeException("interval", "The interval must be positive.");
            }

            _startTime = startTime;
            _interval = interval;
        }

        public DateTime NextRunTime(DateTime time, bool includeStartTime)
        {
            if (time < _startTime)
            {
                return _startTime;
            }

            long periods = (time - _startTime).Ticks / _interval.Ticks;
            DateTime run = _startTime + TimeSpan.FromTicks(periods * _interval.Ticks);
            return run > time || (includeStartTime && run == time) ? run : run + _interval;
        }
    }
}
