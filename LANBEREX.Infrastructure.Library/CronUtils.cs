using System;
using System.Collections.Generic;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Quartz cron patterns (seconds, minutes, hours, day of month, month, day of week and an
    /// optional year) in words, for the screens that show a job's schedule.
    /// </summary>
    public static class CronUtils
    {
        /// <summary>
        /// E.g. "0 30 9 ? * MON" gives "At 09:30, on MON" and "0 0 18 * * ?" gives "At 18:00, every day";
        /// a pattern of fewer than six fields, or with a time that is not a number, throws FormatException.
        /// </summary>
        public static string DescribeExpression(string cronPattern)
        {
            var fields = (cronPattern ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 6)
                throw new FormatException("Not a cron pattern: " + cronPattern);

            var parts = new List<string> { string.Format("At {0:00}:{1:00}", int.Parse(fields[2]), int.Parse(fields[1])) };
            bool anyDay = IsAny(fields[3]) && IsAny(fields[5]);
            if (!IsAny(fields[5]))
                parts.Add("on " + fields[5]);
            if (!IsAny(fields[3]))
                parts.Add("on day " + fields[3] + " of the month");
            if (!IsAny(fields[4]))
                parts.Add("in month " + fields[4]);
            else if (anyDay)
                parts.Add("every day");
            if (fields.Length > 6 && !IsAny(fields[6]))
                parts.Add("in " + fields[6]);
            return string.Join(", ", parts);
        }

        private static bool IsAny(string field)
        {
            return field == "*" || field == "?";
        }
    }
}
