// Stand-in for DevExpress (DevExpress.XtraScheduler.Native): reads a duration typed as people write it,
// "1:30", "1h 30m", "90 minutes", "1.5 hours", "2 days"; a bare number counts as minutes.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DevExpress.XtraScheduler.Native
{
    public static class HumanReadableTimeSpanHelper
    {
        static readonly Regex part = new Regex(@"(\d+(?:[.,]\d+)?)\s*([a-z]*)", RegexOptions.IgnoreCase);

        /// <summary>The duration the text gives, or TimeSpan.MinValue when it gives none.</summary>
        public static TimeSpan Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return TimeSpan.MinValue;
            if (TimeSpan.TryParse(text.Trim(), CultureInfo.CurrentCulture, out TimeSpan clock) && text.Contains(":"))
                return clock;
            TimeSpan total = TimeSpan.Zero;
            int at = 0;
            foreach (Match m in part.Matches(text))
            {
                if (text.Substring(at, m.Index - at).Trim().Length > 0)
                    return TimeSpan.MinValue;
                at = m.Index + m.Length;
                double value = double.Parse(m.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                string unit = m.Groups[2].Value.ToLowerInvariant();
                if (unit.Length == 0 || "minutes".StartsWith(unit) || unit == "mins")
                    total += TimeSpan.FromMinutes(value);
                else if ("hours".StartsWith(unit) || unit == "hrs")
                    total += TimeSpan.FromHours(value);
                else if ("days".StartsWith(unit))
                    total += TimeSpan.FromDays(value);
                else if ("seconds".StartsWith(unit) || unit == "secs")
                    total += TimeSpan.FromSeconds(value);
                else
                    return TimeSpan.MinValue;
            }
            return at > 0 && text.Substring(at).Trim().Length == 0 ? total : TimeSpan.MinValue;
        }
    }
}
