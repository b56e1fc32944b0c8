using System;
using System.Collections.Generic;
using System.Linq;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Date helpers for posting dates.
    /// </summary>
    public static class DateUtils
    {
        /// <summary>
        /// The smallest step between two posting times that the database keeps apart: SQL Server's
        /// datetime rounds to 1/300 s, so 10 ms always stays after the original.
        /// </summary>
        private static readonly TimeSpan Quantum = TimeSpan.FromMilliseconds(10);

        /// <summary>
        /// The first posting time after the given one.
        /// </summary>
        public static DateTime NextQuanta(this DateTime date)
        {
            return date.Add(Quantum);
        }

        /// <summary>
        /// Whether both times fall on the same day on the client's (local) calendar.
        /// </summary>
        public static bool IsOnSameClientDate(this DateTime date, DateTime other)
        {
            return ToClientTime(date).Date == ToClientTime(other).Date;
        }

        /// <summary>
        /// A date taken from a date editor (no time of day) at the time of day it is now, so that
        /// entries of one day keep the order they were made in.
        /// </summary>
        public static DateTime UpdateTimeComponent(this DateTime date)
        {
            return date.Date + DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// The first day of the financial year, starting in the given month, that holds the date.
        /// </summary>
        public static DateTime FinancialYearStart(int startMonth, DateTime date)
        {
            return new DateTime(date.Month >= startMonth ? date.Year : date.Year - 1, startMonth, 1);
        }

        /// <summary>The working days (Monday to Friday) from the first day to the last, both counted.</summary>
        public static int BusinessDaysInPeriod(DateTime first, DateTime last)
        {
            int days = 0;
            for (DateTime day = first.Date; day <= last.Date; day = day.AddDays(1))
            {
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                    days++;
            }
            return days;
        }

        /// <summary>The public holidays that fall on working days from the first day to the last, both counted.</summary>
        public static int PublicHolidaysInPeriod(DateTime first, DateTime last, IEnumerable<DateTime> holidays)
        {
            return holidays.Select(h => h.Date).Distinct()
                .Count(h => h >= first.Date && h <= last.Date && h.DayOfWeek != DayOfWeek.Saturday && h.DayOfWeek != DayOfWeek.Sunday);
        }

        /// <summary>
        /// The date the given number of weekdays (Monday to Friday) after the date; Saturdays and
        /// Sundays are not counted.
        /// </summary>
        public static DateTime AddWeekday(this DateTime date, int weekdays)
        {
            while (weekdays > 0)
            {
                date = date.AddDays(1);
                if (date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                    weekdays--;
            }
            return date;
        }

        /// <summary>
        /// The first day (midnight) of the week the date falls in, the week starting on the
        /// culture's first day of the week.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime date)
        {
            var firstDay = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            return date.Date.AddDays(-(((int)date.DayOfWeek - (int)firstDay + 7) % 7));
        }

        /// <summary>Whether the date is a weekday (Monday to Friday).</summary>
        public static bool IsWeekday(DateTime date)
        {
            return date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday;
        }

        /// <summary>The first day (midnight) of the month the date falls in.</summary>
        public static DateTime GetFirstDayOfMonth(DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        private static DateTime ToClientTime(DateTime date)
        {
            return date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date;
        }
    }
}
