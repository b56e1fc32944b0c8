using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using CMS.Business.User;
using ValvaTor;
using VallaVel;

namespace CMS.Business.Util
{
	/// <summary>
	/// DateTimeUtil provides helper methods for common Date and Time conversions.
	/// </summary>
	public static class DateTimeUtil
	{
		//Add static method to invoke the Windows API
		[DllImport("kernel32.dll")]
		public static extern bool SetSystemTime(ref SystemTime systemTime);

		/// <summary>
		/// Default string representation of Invalid Date
		/// </summary>
		public static DateTime INVALID_DATE = new DateTime().Date;

		/// <summary>
		/// Min Value of a valid date
		/// </summary>
		public static DateTime MIN_VALUE = new DateTime(1900, 1, 1, 0, 0, 0, 0).Date;

		/// <summary>
		/// Min Value in UTC.
		/// </summary>
		public static DateTime MIN_VALUE_UTC = new DateTime(1900, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc).Date;

		/// <summary>
		/// Max Value of a valid date
		/// </summary>
		public static DateTime MAX_VALUE = ToDateTime(999999999999999999);

		/// <summary>
		/// The maximum DateTime allowed by the CMS.
		/// </summary>
		public static DateTime MaxValueUtc = new DateTime(9999, 12, 31, 20, 0, 0, DateTimeKind.Utc); // the max year accepted by SQL Server is 9999
		
		/// <summary>
		/// Maximum value for smalldatetime in SQL Server
		/// </summary>
		public static DateTime SQL_SERVER_SMALLDATETIME_MAX_VALUE = new DateTime(2079, 6, 6, 23, 59, 0); // expiry data for smalldatetime in sql server 

		/// <summary>
		/// A timespan that represents 1 millisecond.
		/// </summary>
		public static TimeSpan ONE_MILLISECOND = new TimeSpan(0, 0, 0, 0, 1);

		/// <summary>
		/// Preferred date format to parse a string into date
		/// </summary>
		public static IFormatProvider DATE_FORMAT = null;

		/// <summary>
		/// Represents the current culture used in the database 
		/// (i.e. when a select is done, the regional settings of the sql
		/// database are used for the results). Needed to able to do string comparisons
		/// if they are necessary
		/// </summary>
		public static CultureInfo currentCulture = null;


		public static string GetCustomFormat(CMSDateTimePattern pattern)
		{
			switch (pattern)
			{
				case CMSDateTimePattern.ShortDatePattern_HH_mm:
					// The "HH:mm" part is always a 24-hour clock, whatever the culture's own time
					// pattern.
					return DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortDatePattern + " HH:mm";
				case CMSDateTimePattern.ddd_ShortDatePattern:
					return "ddd " + DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortDatePattern;
				case CMSDateTimePattern.LongDatePattern:
					return DateTimeUtil.DateTimeCulture.DateTimeFormat.LongDatePattern;
				case CMSDateTimePattern.LongTimePattern:
					return DateTimeUtil.DateTimeCulture.DateTimeFormat.LongTimePattern;
				case CMSDateTimePattern.ShortDatePattern:
				case CMSDateTimePattern.DateOnly:
					return DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortDatePattern;
				case CMSDateTimePattern.ShortTimePattern:
				case CMSDateTimePattern.TimeOnlyShort:
					return DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortTimePattern;
				case CMSDateTimePattern.ShortDateTimePattern:
					return DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortDatePattern + " " + DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortTimePattern;
				case CMSDateTimePattern.ddMMMyyyyHHmmsstt:
					return "dd MMM yyyy HH:mm:ss tt";
				case CMSDateTimePattern.DateTimePattern_24Hour_12Sec:
					return "HH:mm:ss";
				case CMSDateTimePattern.ddMMMyyyy:
					return "dd MMM yyyy";
				case CMSDateTimePattern.ddddddMMMMyyyy:
					return "dddd dd MMMM yyyy";
				case CMSDateTimePattern.hhmm:
					return "hh:mm";
				case CMSDateTimePattern.DateFormatUK:
					return "dd/MM/yyyy";
				case CMSDateTimePattern.HoursFormat:
					return "HH:mm";
				case CMSDateTimePattern.NONE_DATE_TIME_12H:
					return DateTimeUtil.DateTimeCulture.DateTimeFormat.ShortDatePattern + " hh:mm tt";
				case CMSDateTimePattern.MonthDayYear:
					return "MMMM d yyyy";
				default:
					// Unknown patterns give an empty format string, and DateTime.ToString then
					// uses its general format.
					return string.Empty;
			}
		}

		public static CultureInfo DateTimeCulture
		{
			get
			{
				// The culture name is read from configuration on every access, and an unknown name
				// throws CultureNotFoundException. The configured default is used when the key is
				// absent.
				return CultureInfo.GetCultureInfo(CMS.Config.CMSConfigurationSettings.GetConfigString("cms.datetime.format", CMSSharedClientServerLibConfigKeys.CMS_DATETIME_FORMAT_DEFAULT));
			}
		}
		
		/// <summary>
		/// Rounds the timespan to the nearest minute
		/// </summary>
		/// <param name="timeSpan"></param>
		/// <returns></returns>
		public static TimeSpan RoundToMinute(this TimeSpan timeSpan)
		{
			// 30 seconds or more rounds up, and milliseconds are dropped. A result of 60 minutes
			// is carried into the hours by the TimeSpan constructor, so 01:59:45 gives 02:00:00.
			int minutes = (timeSpan.Seconds > 29) ? timeSpan.Minutes + 1 : timeSpan.Minutes;
			return new TimeSpan(timeSpan.Days, timeSpan.Hours, minutes, 0);
		}

		public static DateTime RoundDown(DateTime dateTime, TimeSpan timeSpan)
		{
			// Integer division truncates to a whole multiple of the span. For example, 10:07:30
			// with a 5-minute span gives 10:05:00. A zero span throws DivideByZeroException. The
			// result is always Unspecified, because the Kind is not carried over.
			return new DateTime(dateTime.Ticks / timeSpan.Ticks * timeSpan.Ticks);
		}

		/// <summary>
		/// Determine if the date passed represents an invalid date.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static bool MinDate(DateTime date)
		{
			// INVALID_DATE is default(DateTime), which is 0001-01-01. An exact match with either
			// sentinel counts; other times on those days do not.
			return (date == DateTimeUtil.INVALID_DATE || date == DateTimeUtil.MIN_VALUE);
		}


		/// <summary>
		/// Format the date as display string.
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static string ToDisplayString(DateTime date)
		{
			// MIN_VALUE (1900-01-01) and anything earlier, including INVALID_DATE, display as an
			// empty string.
			if (date <= DateTimeUtil.MIN_VALUE)
				return String.Empty;
			else
				return date.ToString(GetCustomFormat(CMSDateTimePattern.ShortDatePattern));
		}

		/// <summary>
		/// Returns a timespan in d:hr:min:sec format
		/// </summary>
		/// <param name="t"></param>
		/// <param name="verbose"></param>
		/// <returns></returns>
		public static string ToString(this TimeSpan t, bool verbose)
		{
			string hours;
			string minutes;

			// default value for d:hr:min:sec is "00:00:00:00"
			string[] largeComponents = t.ToString().Split(':');
			// in case if the TimeSpan is greater than 24 hours, the "hours" would have day, so break it up
			string[] hoursComponent = largeComponents[0].Split('.');

			StringBuilder sb = new StringBuilder();

			// The day count is written only when it is present. For example, 1.02:30:00 gives "1 d
			// 02 hr 30 min", and the verbose form gives "1 days 02 hours 30 minutes".
			if (hoursComponent.Length > 1)
			{
				sb.Append(hoursComponent[0].Trim());
				if (verbose)
				{
					sb.Append(" days");
				}
				else
				{
					sb.Append(" d");
				}
			}

			hours = hoursComponent[0];
			if (hoursComponent.Length > 1)
			{
				hours = hoursComponent[1];
			}
			// Zero hours and zero minutes are left out, so a span under one minute gives an empty
			// string.
			if (Convert.ToInt32(hours) != 0)
			{
				if (sb.Length > 0)
				{
					sb.Append(" ");
				}
				sb.Append(hours.Trim());
				if (verbose)
				{
					sb.Append(" hours");
				}
				else
				{
					sb.Append(" hr");
				}
			}
			if (Convert.ToInt32(largeComponents[1]) != 0)
			{
				if (sb.Length > 0)
				{
					sb.Append(" ");
				}
				minutes = largeComponents[1];
				sb.Append(minutes.ToString().Trim());
				if (verbose)
				{
					sb.Append(" minutes");
				}
				else
				{
					sb.Append(" min");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Returns a datetime as a culture specific date, with the time if it is set.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="verbose"></param>
		/// <returns></returns>
		public static string ToString(DateTime dateTime, bool verbose = false)
		{
			StringBuilder dtStr = new StringBuilder();

			dtStr.Append(verbose? dateTime.ToString(GetCustomFormat(CMSDateTimePattern.LongDatePattern)) : dateTime.ToString(GetCustomFormat(CMSDateTimePattern.ShortDatePattern)));
			// The time is added only when it is not exactly midnight, so date-only values print
			// without "00:00".
			if (dateTime.TimeOfDay != TimeSpan.Zero)
			{
				dtStr.Append(" ");
				dtStr.Append(verbose ? dateTime.ToString(GetCustomFormat(CMSDateTimePattern.LongTimePattern)) : dateTime.ToString(GetCustomFormat(CMSDateTimePattern.ShortTimePattern)));
			}
			return dtStr.ToString();
		}

		/// <summary>
		/// Parses string to a DateTime value
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static DateTime Parse(string text)
		{
			text = text.Trim();

			System.Text.RegularExpressions.Regex suffix_regex =
				new System.Text.RegularExpressions.Regex(@"([0-9][0-9]*(st|nd|rd|th) )",
				System.Text.RegularExpressions.RegexOptions.IgnoreCase);
			System.Text.RegularExpressions.Match match = suffix_regex.Match(text);
			// The ordinal suffix is removed so that DateTime.Parse accepts the text. For example,
			// in "20th November 1999" the match is "20th " (length 5). That gives "20" +
			// text.Substring(4), which is "20 November 1999".
			if (match.Success)
			{
				StringBuilder str = new StringBuilder();
				str.Append(text.Substring(0, match.Index));
				str.Append(match.Value.Substring(0, match.Value.Length - 3));
				str.Append(text.Substring(match.Index + match.Value.Length - 1));
				text = str.ToString();
			}

			// Parsing uses the current thread culture, and unparseable text throws
			// FormatException. A null text throws at the Trim above.
			return DateTime.Parse(text);
		}

		/// <summary>
		/// Determines whether a specified date is between two dates
		/// </summary>
		/// <param name="date"></param>
		/// <param name="startDate"></param>
		/// <param name="endDate"></param>
		/// <returns></returns>
		public static bool IsDateInRange(this DateTime date, DateTime startDate, DateTime endDate)
		{
			// Both ends are inclusive. Ticks ignore Kind, so a Local and a Utc value are compared
			// by their raw clock readings.
			if (date.Ticks >= startDate.Ticks && date.Ticks <= endDate.Ticks)
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Validates the text to remove characters that hold no meaning for a date
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string ValidateDateText(string text)
		{
			// Letters are removed, which includes AM/PM and month names.
			string valid_text = text.ToUpper();

			StringBuilder valid_string = new StringBuilder();
			foreach (char c in valid_text)
			{
				// ignore letters, e.g. any of the invalid date text such as AM, PM
				if (!char.IsLetter(c))
				{
					valid_string.Append(c);
				}
			}

			valid_text = valid_string.ToString();
			valid_text = valid_text.Trim();

			if (valid_text.IndexOf("PM") == -1)
			{
				valid_text = valid_text.Replace("PM", string.Empty);
			}
			if (valid_text.IndexOf("AM") == -1)
			{
				valid_text = valid_text.Replace("AM", string.Empty);
			}

			// keep the original text if there is no "/" or "\" character in date text
			if (valid_text.IndexOf(@"\") == -1 && valid_text.IndexOf("/") == -1)
			{
				// If no slash or backslash is left, the untouched input is returned, so month-name
				// dates keep their letters.
				return text;
			}

			return valid_text;
		}

		/// <summary>
		/// Converts a decimal value to a DateTime value
		/// </summary>
		/// <param name="dec"></param>
		/// <returns></returns>
		public static DateTime ToDateTime(decimal dec)
		{
			// ticks are in UTC
			var defaultDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);

			// return invalid date
			if (dec < 0)
			{
				// Any negative value gives DateTime.MinValue as UTC.
				return defaultDate;
			}

			// Decimal.ToInt64 truncates any fraction. A value beyond the long range throws
			// OverflowException, and ticks past DateTime.MaxValue throw
			// ArgumentOutOfRangeException in Add.
			TimeSpan ts = new TimeSpan(Decimal.ToInt64(dec));
			return defaultDate.Add(ts);
		}

		/// <summary>
		/// Converts a decimal value to a TimeSpan value
		/// </summary>
		/// <param name="dec"></param>
		/// <returns></returns>
		public static TimeSpan ToTimeSpan(decimal dec)
		{
			return new TimeSpan(Decimal.ToInt64(dec));
		}

		/// <summary>
		/// Convert a DateTime object into a decimal value.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static decimal ToDecimal(DateTime dateTime)
		{
			// This is the reverse of ToDateTime, but the Kind is not stored, so it reads back as
			// Utc.
			return dateTime.Ticks;
		}

		/// <summary>
		/// Convert a TimeSpan object into a decimal value.
		/// </summary>
		/// <param name="timeSpan"></param>
		/// <returns></returns>
		public static decimal ToDecimal(TimeSpan timeSpan)
		{
			return new decimal(timeSpan.Ticks);
		}

		/// <summary>
		/// Return the start of the specified day, i.e 12:00:00 am
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime StartOfDay(this DateTime dateTime)
		{
			return dateTime.Date;
		}

		/// <summary>
		/// Return the date and time of the day before the specified day.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime DayBefore(DateTime dateTime)
		{
			return dateTime.Date.Subtract(new TimeSpan(1, 0, 0, 0));
		}

		/// <summary>
		/// Return the date and time of the day after the specified day.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime DayAfter(DateTime dateTime)
		{
			return dateTime.Date.AddDays(1);
		}

		/// <summary>
		/// Returns the date and time of a year before the specified date and time.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime YearBefore(DateTime dateTime)
		{
			return SubtractMonths(dateTime, 12);
		}

		/// <summary>
		/// Return the date and time a number of months before the specified date and time.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="months"></param>
		/// <returns></returns>
		public static DateTime SubtractMonths(DateTime dateTime, int months)
		{
			return dateTime.AddMonths(months * -1);
		}

		/// <summary>
		/// Adds the time of the passed in date.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime ToDateCurrentTime(DateTime dateTime)
		{
			decimal newTicks = dateTime.Date.Ticks;
			newTicks += DateTime.Now.TimeOfDay.Ticks;
			// The local current time of day is added to the date's ticks. The result goes through
			// ToDateTime, so it always comes back with Kind Utc.
			return ToDateTime(newTicks);
		}

		/// <summary>
		/// Convert the specified date and time to the end of the day.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime EndOfDay(this DateTime dateTime)
		{
			DateTime endOfDay = dateTime.Date;
			endOfDay = endOfDay.AddDays(1);
			// The result is one millisecond before the next midnight, so it can be used as an
			// inclusive upper bound. For example, 2024-03-05 gives 2024-03-05 23:59:59.999, with
			// the Kind kept.
			return endOfDay.Subtract(ONE_MILLISECOND);
		}

		/// <summary>
		/// Converts the specified date and time to the beginning of the week.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime StartOfWeek(this DateTime dateTime)
		{
			// Monday is the first day of the week. DayOfWeek gives Sunday as 0, so Sunday maps to
			// 6 and steps back to the Monday before it.
			int days = (int)dateTime.DayOfWeek - 1;

			if (days == -1)
			{
				days = 6;
			}

			// The subtraction keeps the time of day, so the result is reduced to midnight
			// afterwards. The Kind of the input is kept.
			return StartOfDay(dateTime.Subtract(new TimeSpan(days, 0, 0, 0)));
		}

		/// <summary>
		/// Gets the start of the hour.
		/// </summary>
		/// <param name="dateTime">The date time.</param>
		/// <returns></returns>
		public static DateTime StartOfHour(DateTime dateTime)
		{
			// Building a new DateTime drops the Kind, so the result is always Unspecified.
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0);
		}

		/// <summary>
		/// Gets the end of the hour.
		/// </summary>
		/// <param name="dateTime">The date time.</param>
		/// <returns></returns>
		public static DateTime EndOfHour(DateTime dateTime)
		{
			// This returns the start of the next hour, not hh:59:59.999, so it is an exclusive
			// bound, unlike EndOfDay.
			return StartOfHour(dateTime).AddHours(1);
		}

		/// <summary>
		/// Converts the specified date and time to the end of the week.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime EndOfWeek(this DateTime dateTime)
		{
			// Sunday is treated as day 7, so a Sunday input adds 0 days and ends on the same
			// Sunday at 23:59:59.999.
			int days = (int)dateTime.DayOfWeek;
			if (days == 0)
			{
				days = 7;
			}
			return EndOfDay(dateTime.Add(new TimeSpan(7 - days, 0, 0, 0)));
		}

		/// <summary>
		/// Return the date a specified number of days before or after the specified date.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="days"></param>
		/// <returns></returns>
		public static DateTime AddDays(DateTime dateTime, int days)
		{
			return dateTime.AddDays(days);
		}

		/// <summary>
		/// Return the date a specified number of working days before or after the specified date. Working
		/// days are Monday to Friday.
		/// <Para>Does not consider public holidays.</Para>
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="days"></param>
		/// <returns></returns>
		public static DateTime AddWorkingDays(DateTime dateTime, int days)
		{
			// The start date itself is never counted, and only Monday to Friday reduce the count.
			// Friday + 1 gives Monday, and Monday - 1 gives the Friday before. With days = 0 the
			// input is returned unchanged, even on a weekend. The time of day is kept.
			int dayMultiplier = days < 0 ? -1 : 1;

			while (days != 0)
			{
				dateTime = dateTime.AddDays(dayMultiplier);

				if (dateTime.DayOfWeek != DayOfWeek.Saturday
					&& dateTime.DayOfWeek != DayOfWeek.Sunday)
				{
					// Subtracting the multiplier moves the count toward zero for both positive and
					// negative counts, so the loop always ends.
					days -= dayMultiplier;
				}
			}

			return dateTime;
		}

		/// <summary>
		/// Returns the start of the user work week, i.e the first day of the work week.
		/// <Para>Currently :- Monday is set as the first day of the week</Para>
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime StartOfWorkWeek(this DateTime dateTime)
		{
			// get start of week (default = Monday)
			return StartOfWeek(dateTime);
		}

		/// <summary>
		/// Returns the end of the user work week, i.e the last day of the work week.
		/// <Para>Currently :- Friday is set as the last day of the week</Para>
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime EndOfWorkWeek(this DateTime dateTime)
		{
			// get end of week (default = Sunday)
			return EndOfWeek(dateTime).Subtract(new TimeSpan(2, 0, 0, 0));
		}

		/// <summary>
		/// Return the date for the specified number of months before or after the specified date.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="months"></param>
		/// <returns></returns>
		public static DateTime AddMonths(DateTime dateTime, int months)
		{
			return dateTime.AddMonths(months);
		}

		/// <summary>
		/// Returns the start of the month, i.e the first day of the month.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime StartOfMonth(this DateTime dateTime)
		{
			// This steps back Day - 1 whole days from midnight. For example, 15 March steps back
			// 14 days to 1 March 00:00.
			return dateTime.Date.Subtract(new TimeSpan(dateTime.Day - 1, 0, 0, 0, 0));
		}

		/// <summary>
		/// Returns the end of the month, i.e the last day of the month.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime EndOfMonth(this DateTime dateTime)
		{
			var endDate = StartOfMonth(dateTime);
			// The next month's first day minus 1 ms gives the last day inclusive. For February
			// 2024 there are 29 days, so 1 Feb + 29 days - 1 ms = 29 Feb 23:59:59.999.
			endDate = endDate.AddDays(DateTime.DaysInMonth(dateTime.Year, dateTime.Month));
			return endDate.Subtract(ONE_MILLISECOND);
		}

		/// <summary>
		/// Datetime representing a start of year, Jan 01 00:00:00:000 hrs.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime StartOfYear(DateTime dateTime)
		{
			// The result is Unspecified whatever the input Kind, which AsLocalToUtc relies on.
			return new DateTime(dateTime.Year, 1, 1, 0, 0, 0, 0);
		}

		/// <summary>
		/// Datetime representing an end of the year, Dec 31 23:59:59:999 hrs.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime EndOfYear(DateTime dateTime)
		{
			// Built directly with 999 ms to match EndOfDay's inclusive bound; the Kind is
			// Unspecified.
			return new DateTime(dateTime.Year, 12, 31, 23, 59, 59, 999);
		}


		/// <summary>
		/// Datetime representing a start of the minute, same as original DateTime with second part set to zero.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime StartOfMinute(DateTime dateTime)
		{
			return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
		}

		/// <summary>
		/// Datetime representing an end of the minute, same as original DateTime with second part equal to 59.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime EndOfMinute(DateTime dateTime)
		{
			var startOfMinute = StartOfMinute(dateTime);
			// Seconds are set to 59 and milliseconds to 0, so the last 999 ms of the minute lie
			// after this value.
			return new DateTime(startOfMinute.Year, startOfMinute.Month, startOfMinute.Day, startOfMinute.Hour, startOfMinute.Minute, 59);
		}

		/// <summary>
		/// Checks if the specified testDateTime is greater than minimum date time
		/// </summary>
		/// <param name="testTime"></param>
		/// <returns></returns>
		public static bool IsGreaterThanMinValue(DateTime testTime)
		{
			// This is strictly greater, so MIN_VALUE itself fails.
			return testTime.Ticks > MIN_VALUE.Ticks;
		}

		/// <summary>
		/// Checks if the specified testDateTime is less than maximum date time
		/// </summary>
		/// <param name="testTime"></param>
		/// <returns></returns>
		public static bool IsLessThanMaxValue(DateTime testTime)
		{
			// This is strictly less, so MAX_VALUE itself fails.
			return testTime.Ticks < MAX_VALUE.Ticks;
		}

		/// <summary>
		/// Returns the local date in the clients culture, for example
		/// 20th November 1999
		/// </summary>
		public static string LongDate
		{
			get
			{
				// Each access reads the settings again, so configuration changes apply without a
				// restart.
				bool appendSuffix = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.currentdate.appendsuffix", true);
				string format = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.currentdate.format", string.Empty);
				var now = DateTime.Now;

				if (!string.IsNullOrEmpty(format))
					return now.ToString(format).Replace("suffix", appendSuffix ? GetDaySuffix(now.Day) : string.Empty);

				// This is the fallback when no format is configured. For example, 20 November 1999
				// gives "20th November 1999", with the month name from the current culture.
				return string.Format("{0}{1} {2} {3}", now.Day, appendSuffix ? GetDaySuffix(now.Day) : string.Empty, now.ToString("MMMM"), now.Year);
			}
		}

		/// <summary>
		/// Returns the datetime in the clients culture, for example
		/// 20th November 1999
		/// </summary>
		/// <returns></returns>
		public static string GetLongDate(DateTime dateTime)
		{
			bool appendSuffix = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.currentdate.appendsuffix", true);
			string format = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.currentdate.format", string.Empty);

			if (!string.IsNullOrEmpty(format))
				return dateTime.ToString(format).Replace("suffix", appendSuffix ? GetDaySuffix(dateTime.Day) : string.Empty);

			return string.Format("{0}{1} {2} {3}", dateTime.Day, appendSuffix ? GetDaySuffix(dateTime.Day) : string.Empty, dateTime.ToString("MMMM"), dateTime.Year);
		}

		/// <summary>
		/// Gets the long date with suffix.
		/// </summary>
		/// <param name="dateTime">The date time.</param>
		/// <returns></returns>
		public static string GetLongDateWithSuffix(DateTime dateTime)
		{
			string format = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.currentdate.format", string.Empty);

			if (!string.IsNullOrEmpty(format))
				return dateTime.ToString(format).Replace("suffix", GetDaySuffix(dateTime.Day));

			return string.Format("{0}{1} {2} {3}", dateTime.Day, GetDaySuffix(dateTime.Day), dateTime.ToString("MMMM"), dateTime.Year);
		}

		/// <summary>
		/// Returns the local date in the clients culture, with a day suffix,
		/// for example 20th November 1999
		/// </summary>
		public static string LongDateWithSuffix
		{
			get
			{
				string format = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.currentdate.format", string.Empty);
				var now = DateTime.Now;

				if (!string.IsNullOrEmpty(format))
					return now.ToString(format).Replace("suffix", GetDaySuffix(now.Day));

				return string.Format("{0}{1} {2} {3}", now.Day, GetDaySuffix(now.Day), now.ToString("MMMM"), now.Year);
			}
		}

		/// <summary>
		/// Returns the given date in the clients culture, without a day suffix,
		/// for example 20 November 1999
		/// </summary>
		public static string GetLongDateWithoutSuffix(DateTime dateTime)
		{
			string format = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.currentdate.format", string.Empty);

			if (!string.IsNullOrEmpty(format))
				return dateTime.ToString(format).Replace("suffix", string.Empty);

			return string.Format("{0} {1} {2}", dateTime.Day, dateTime.ToString("MMMM"), dateTime.Year);
		}


		/// <summary>
		/// Returns the local date in the clients culture, without a day suffix,
		/// for example 20 November 1999
		/// </summary>
		public static string LongDateWithoutSuffix
		{
			get
			{
				string format = CMS.Config.CMSConfigurationSettings.RemoteAppSettings.GetConfigString("cms.currentdate.format", string.Empty);
				var now = DateTime.Now;

				if (!string.IsNullOrEmpty(format))
					return now.ToString(format).Replace("suffix", string.Empty);

				return string.Format("{0} {1} {2}", now.Day, now.ToString("MMMM"), now.Year);
			}
		}

		public static string GetDaySuffix(int day)
		{
			string suffix = null;
			// Any day not listed gets "th", which includes 11, 12 and 13 as English requires, as
			// well as out-of-range numbers.
			switch (day)
			{
				case 1:
				case 21:
				case 31:
					suffix = "st";
					break;

				case 2:
				case 22:
					suffix = "nd";
					break;

				case 3:
				case 23:
					suffix = "rd";
					break;

				default:
					suffix = "th";
					break;
			}

			return suffix;
		}

		// http://forums.asp.net/t/1190259.aspx/1
		public static int GetWeekNumber(DateTime date)
		{
			bool is53Week = false;

			//Get the date's day number of the year (365 or 366)
			int yearDay = date.DayOfYear;
			//Get the first day of the year
			//It will return a day of week(Sunday-0,Monday-1,...Saturday-6)
			int yearFirstDay = (int)new DateTime(date.Year, 1, 1).DayOfWeek;
			//Get the last day of the year
			int yearLastDay = (int)new DateTime(date.Year, 12, 31).DayOfWeek;

			//If yearFirstDay is 0, convert it to 7. Sunday is the last day of a week.
			if (yearFirstDay == 0) yearFirstDay = 7;
			// Sunday is renumbered from 0 to 7 so that weeks run Monday (1) to Sunday (7), which
			// keeps 8 - day in the range 1 to 7.
			if (yearLastDay == 0) yearLastDay = 7;

			//Get the days of the first week
			int day1 = 8 - yearFirstDay;
			int day2 = 8 - yearLastDay;

			//If the year starts or ends on a Thursday, the year has a week 53.
			if (yearFirstDay == 4 || yearLastDay == 4) is53Week = true;

			//Get the number of whole weeks after the first week of the year
			int weekNumber = (int)Math.Ceiling((yearDay - day1) / 7.0);

			//If the first week of the year has 4 days or more, it counts as week 1,
			//so the number must plus 1.
			int tempWeekNumber = weekNumber;
			// A first partial week of four or more days counts as week 1. For a year starting on a
			// Monday, day1 is 7, so 10 January becomes week 2. A year starting on a Friday has
			// day1 of 3, so 1 to 3 January give 0 and are resolved below.
			if (day1 >= 4) tempWeekNumber++;

			//A week 53 in a year without one belongs to week 1 of the next year
			if (tempWeekNumber > 52 && !is53Week) tempWeekNumber = 1;

			//The date belongs to the last week of the previous year
			if (tempWeekNumber == 0) tempWeekNumber = GetWeekNumber(new DateTime(date.Year - 1, 12, 31));

			return tempWeekNumber;
		}


		/// <summary>
		/// Check the kind of a dateTime be UTC.
		/// </summary>
		/// <param name="dateTime"></param>
		public static bool IsUtcKind(DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Utc)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Check the kind of a datetime be Local.
		/// </summary>
		/// <param name="dateTime"></param>
		public static bool IsLocalKind(DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Local)
			{
				return true;
			}

			return false;
		}


		/// <summary>
		/// Returns a UTC time from a local time
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime ToUtcDT(this DateTime dateTime)
		{
			// Unspecified falls through to the throw below, after a warning is logged.
			if (IsUtcKind(dateTime))
			{
				return dateTime;
			}
			if (IsLocalKind(dateTime))
			{
				return dateTime.ToUniversalTime();
			}

			CMSLogger.Logger.Warn("Cannot convert DateTime of 'Unspecified' kind to UTC");
			throw new Exception("Cannot convert DateTime of 'Unspecified' kind to UTC");
		}

		/// <summary>
		/// Returns a date time as having the specified Kind.
		/// </summary>
		public static DateTime AsKind(this DateTime dateTime, DateTimeKind kind)
		{
			try
			{
				// SpecifyKind only relabels the value; the ticks are never shifted. A value
				// already of the requested Kind is returned as it is.
				return dateTime.Kind == kind ? dateTime : DateTime.SpecifyKind(dateTime, kind);
			}
			catch (Exception exception)
			{
				// On failure the error is logged and the input comes back unchanged, so callers
				// get no exception.
				CMSLogger.Logger.ErrorFormat("Could not change {0}:{1} to {2}:{3}", ToString(dateTime, true), dateTime.Kind, kind, exception.Message);
				return dateTime;
			}
		}

		/// <summary>
		/// Returns a local time from a UTC time
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		public static DateTime ToLocalDt(this DateTime dateTime)
		{
			// Unspecified throws; use ForceToLocalDate to relabel such values instead.
			if (dateTime.Kind == DateTimeKind.Local)
			{
				return dateTime;
			}

			if (dateTime.Kind == DateTimeKind.Utc)
			{
				return dateTime.ToLocalTime();
			}

			CMSLogger.Logger.Warn("Cannot convert DateTime of 'Unspecified' Kind to Local Time");
			throw new Exception("Cannot convert DateTime of 'Unspecified' Kind to Local Time");
		}

		/// <summary>
		/// Converts a date to local even when the Kind is Unspecified. Normal ToLocal will fail when trying to convert that kind of date.
		/// Use this with caution.
		/// </summary>
		public static DateTime ForceToLocalDate(this DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Utc)
			{
				return dateTime.ToLocalTime();
			}
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				// The wall-clock time is kept and only the Kind changes, unlike the Utc branch,
				// which shifts the time.
				return DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
			}
			return dateTime;
		}

        /// <summary>
        /// Converts a datetime to be specific for the local timezone as specified for the user with the passed userInfo.
        /// </summary>
        public static DateTime ToUserTime(DateTime dateTime, IUserInfo userInfo)
        {
            // The ticks are reinterpreted as Local whatever the input Kind was, then converted
            // from the machine's zone to the user's zone.
            var localTime = new DateTime(dateTime.Ticks, DateTimeKind.Local);
            var userTimeZone = userInfo.Timezone;
            var userTime = TimeZoneInfo.ConvertTime(localTime, userTimeZone);
            return userTime;
        }

		/// <summary>
		/// Returns the kind of datetime as UTC.
		/// </summary>
		/// <returns></returns>
		public static DateTime AsUtcDt(this DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				// An Unspecified value is relabelled as UTC without any shift. A Local value
				// throws rather than being converted.
				return DateTime.SpecifyKind(dateTime, DateTimeKind.Utc);
			}

			if (dateTime.Kind == DateTimeKind.Utc)
			{
				return dateTime;
			}

			CMSLogger.Logger.Warn("Cannot change the kind of a Local time to a UTC time");
			throw new Exception("Cannot change the kind of a Local time to a UTC time");
		}

		/// <summary>
		/// Returns the kind of datetime as Local.
		/// </summary>
		/// <returns></returns>
		public static DateTime AsLocalDt(this DateTime dateTime)
		{
			if (dateTime.Kind == DateTimeKind.Unspecified)
			{
				// This is the mirror of AsUtcDt: Unspecified is relabelled as Local, and Utc
				// throws.
				return DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
			}

			if (dateTime.Kind == DateTimeKind.Local)
			{
				return dateTime;
			}

			CMSLogger.Logger.Warn("Cannot change the kind of a UTC time to a Local time");
			throw new Exception("Cannot change the kind of a UTC time to a Local time");
		}

		/// <summary>
		/// Returns the current UTC time on the server.
		/// </summary>
		/// <returns></returns>
		public static DateTime CurrentUtcTime
		{
			get
			{
				return DateTime.UtcNow;
			}
		}

		/// <summary>
		/// Returns the current local time on the server.
		/// </summary>
		public static DateTime CurrentLocalTime
		{
			get
			{
				return DateTime.Now;
			}
		}

		/// <summary>
		/// Returns current date on the central server as UTC time, with timepart always set to 0.
		/// </summary>
		public static DateTime CurrentDateAsUtc
		{
			get
			{
				var currentDate = DateTime.Now;
				currentDate = currentDate.Date;
				// This is the local calendar date labelled as UTC without any shift. For example,
				// 5 March local gives 5 March 00:00 UTC, whatever the machine's offset.
				return new DateTime(currentDate.Ticks, DateTimeKind.Utc);
			}
		}

		/// <summary>
		/// Returns the date start of the minute in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>
		public static DateTime StartOfUtcMinute(DateTime dateTime)
		{
			return AsLocalToUtc(StartOfMinute(dateTime));
		}

		/// <summary>
		/// Returns the date values as the end of the minute in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>		
		public static DateTime EndOfUtcMinute(DateTime dateTime)
		{
			return AsLocalToUtc(EndOfMinute(dateTime));
		}

		/// <summary>
		/// Returns the date start of the hour in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>
		public static DateTime StartOfUtcHour(DateTime dateTime)
		{
			return AsLocalToUtc(StartOfHour(dateTime));
		}

		/// <summary>
		/// Returns the date values as the end of the hour in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>			
		public static DateTime EndOfUtcHour(DateTime dateTime)
		{
			return AsLocalToUtc(EndOfHour(dateTime));
		}

		/// <summary>
		/// Returns the date start of the day in UTC time. Assumes the DateTime is valid for local time.
		/// </summary>
		public static DateTime StartOfUtcDay(DateTime dateTime)
		{
			return AsLocalToUtc(StartOfDay(dateTime));
		}

		/// <summary>
		/// Returns the date values as the end of the day in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>		
		public static DateTime EndOfUtcDay(DateTime dateTime)
		{
			return AsLocalToUtc(EndOfDay(dateTime));
		}

		/// <summary>
		/// Returns the date start of the week in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>
		public static DateTime StartOfUtcWeek(DateTime dateTime)
		{
			return AsLocalToUtc(StartOfWeek(dateTime));
		}

		/// <summary>
		/// Returns the date values as the end of the week in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>		
		public static DateTime EndOfUtcWeek(DateTime dateTime)
		{
			return AsLocalToUtc(EndOfWeek(dateTime));
		}

		/// <summary>
		/// Returns the date values as the start of the work(Mon - Fri) week in UTC time. Assumes the DateTime is valid for local time.  
		/// </summary>		
		public static DateTime StartOfUtcWorkWeek(DateTime dateTime)
		{
			return AsLocalToUtc(StartOfWorkWeek(dateTime));
		}

		/// <summary>
		/// Returns the date values as the end of the work(Mon - Fri) week in UTC time. Assumes the DateTime is valid for local time. 
		/// </summary>		
		public static DateTime EndOfUtcWorkWeek(DateTime dateTime)
		{
			return AsLocalToUtc(EndOfWorkWeek(dateTime));
		}

		/// <summary>
		/// Returns the date values as the start of the month in UTC time. Assumes the DateTime is valid for local time.
		/// </summary>		
		public static DateTime StartOfUtcMonth(this DateTime dateTime)
		{
			return AsLocalToUtc(StartOfMonth(dateTime));
		}

		/// <summary>
		/// Returns the date values as the end of the month in UTC time. Assumes the DateTime is valid for local time.
		/// </summary>		
		public static DateTime EndOfUtcMonth(this DateTime dateTime)
		{
			return AsLocalToUtc(EndOfMonth(dateTime));
		}

		/// <summary>
		/// Returns the date values as the start of the year in UTC time. Assumes the DateTime is valid for local time.
		/// </summary>		
		public static DateTime StartOfUtcYear(DateTime dateTime)
		{
			return AsLocalToUtc(StartOfYear(dateTime));
		}

		/// <summary>
		/// Returns the date values as the end of the year in UTC time. Assumes the DateTime is valid for local time.
		/// </summary>		
		public static DateTime EndOfUtcYear(DateTime dateTime)
		{
			return AsLocalToUtc(EndOfYear(dateTime));
		}

		/// <summary>
		/// Treats the specified datetime values as local time and returns them as UTC.
		/// </summary>
		/// <param name="dateTime"></param>
		/// <returns></returns>
		private static DateTime AsLocalToUtc(DateTime dateTime)
		{
			// The value is first marked as Local without shifting it, then converted to UTC. A Utc
			// input throws in AsLocalDt. The StartOf and EndOf helpers that build new DateTimes
			// return Unspecified, so they pass through.
			return ToUtcDT(AsLocalDt(dateTime));
		}

		/// <summary>
		/// Figures out correct UTC date-time kind.
		/// Input: 09/12/2007 00:00:00,  Kind: Local			---> changes to kind of UTC
		/// Input: 09/12/2007 11:23:46,  Kind: Utc			---> Stays as is
		/// Input: 09/12/2007 23:59:00,  Kind: Utc			---> Stays as is
		/// Input: 09/12/2007 00:00:00,  Kind: Utc			---> changes to Utc based on Users Timezone
		/// </summary>
		/// <param name="dateTime"></param>
		/// <param name="userTimeZone"></param>
		/// <returns></returns>
		public static DateTime DetermineBasedOnDateTime(DateTime dateTime, TimeZoneInfo userTimeZone)
		{
			// Local input is converted first so that the midnight test below runs on the UTC
			// value, not on the local clock time.
			if (dateTime.Kind == DateTimeKind.Local)
			{
				dateTime = ToUtcDT(dateTime);
			}

			// A Local value has already been converted above, so only Unspecified reaches this
			// throw.
			if (dateTime.Kind != DateTimeKind.Utc)
			{
				throw new Exceptions.CMSException("DetermineBasedOnDateTime cannot handle a DateTime of kind other than UTC.");
			}

			// DateTime.Date has time set as zero
			if (dateTime.Date.Equals(dateTime))
			{
				// Only a value at exactly midnight UTC is read as a date-only value in the user's
				// zone. The zone's offset at that instant is subtracted, so midnight in the user's
				// zone becomes UTC. For example, with an offset of +10:00, 2007-09-12 00:00 UTC
				// becomes 2007-09-11 14:00 UTC. With a negative offset such as -05:00, it moves
				// forward to 05:00 UTC on the same day.
				TimeSpan userTimezoneOffset = userTimeZone.GetUtcOffset(dateTime);
				dateTime = dateTime.Subtract(userTimezoneOffset);
			}

			// default
			return dateTime;
		}

		/// <summary>
		/// Converts the time from the user's timezone to UTC.
		/// </summary>
		/// <param name="dueTime">The date time which needs to convert.</param>
		/// <param name="userTimezone">The user's timezone.</param>
		/// <returns>The converted date time</returns>
		public static DateTime FromUserTimezoneToUtc(DateTime dueTime, TimeZoneInfo userTimezone)
		{
			// TimeZoneInfo.ConvertTime throws ArgumentException when the input Kind does not match
			// the source zone, such as a Utc value with a non-UTC zone. The result is already UTC,
			// and AsUtcDt returns it unchanged.
			return AsUtcDt(TimeZoneInfo.ConvertTime(dueTime, userTimezone, TimeZoneInfo.Utc));
		}
	}
}
