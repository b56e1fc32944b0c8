/*
 * Names display patterns for dates and times, and gives many alternative names that resolve to the
 * same pattern.
 */
namespace CMS.Business.Util
{
	public enum CMSDateTimePattern
	{
		/// <summary>
		/// The base members take implicit values 0 to 17 in the order declared, with
		/// ShortDatePattern as 5. Inserting or reordering one renumbers the ones after it, and
		/// every alias moves with its target. An integer taken earlier would then map to a
		/// different name.
		/// </summary>
		ShortDatePattern_HH_mm,
		ddd_ShortDatePattern,
		ShortTimePattern,
		LongDatePattern,
		LongTimePattern,
		ShortDatePattern,
		ShortDateTimePattern,
		ddMMMyyyyHHmmsstt,
		DateTimePattern_24Hour_12Sec,
		DateOnly,
		TimeOnlyShort,
		ddMMMyyyy,
		ddddddMMMMyyyy,
		hhmm,
		DateFormatUK,
		HoursFormat,
		NONE_DATE_TIME_12H,
		MonthDayYear,
		// The names other versions of the client call the same formats by
		AU_DATE_FORMAT = ShortDatePattern, DDMMYYYY = ShortDatePattern, DEFAULT = ShortDatePattern, FullDate = ShortDatePattern,
		/// <summary>
		/// Each alias has the same value as its target. For example, DDMMYYYY, DEFAULT and yyyyMMdd
		/// all equal ShortDatePattern (5). So a switch can give only one of these names a case
		/// label, and Enum.ToString on such a value may return any of the equal names.
		/// </summary>
		General = ShortDatePattern, REPORT_DATE = ShortDatePattern, TIME_CARRIER = ShortDatePattern, yyyyMMdd = ShortDatePattern,
		FullTime = ShortTimePattern, MILITARYTIME = ShortTimePattern, REPORT_TIME = ShortTimePattern, USER_TIME = ShortTimePattern, ddHHmm = ShortTimePattern,
		FullTime24 = ShortDatePattern_HH_mm, ShortDateLongTime = ShortDateTimePattern, DATE_PATTERN = ShortDatePattern, DateTimeCustom3 = ShortDateTimePattern,
		/// <summary>
		/// DateOnlyNumeric is ShortDatePattern (5), not the base member DateOnly (9).
		/// </summary>
		DateOnlyNumeric = ShortDatePattern, PrettyDate = ddddddMMMMyyyy, FullDateTime = ShortDateTimePattern, DATE = ShortDatePattern,
		DATE_TIME = ShortDateTimePattern, HRS_24 = HoursFormat, CMS_DATE_CUSTOM2 = ddMMMyyyy,
		DateWithWords_Sortable = LongDatePattern, Time_Local = ShortTimePattern, DateTime1 = ShortDatePattern, Time = ShortTimePattern, HourMin = HoursFormat,
		DATE_UI = ShortDatePattern, LOCAL_DATE_PATTERN = ShortDatePattern, LOCAL_TIME_PATTERN = ShortTimePattern, TIME_WITH_SECONDS_UI = DateTimePattern_24Hour_12Sec,
		/// <summary>
		/// TimeOnly is ShortTimePattern (2), not the base member TimeOnlyShort (10).
		/// TIME_WITH_SECONDS_UI, HH_MM_SS_24 and ISOTime are all DateTimePattern_24Hour_12Sec (8).
		/// </summary>
		TimeOnly = ShortTimePattern, CustomDateOnlyPattern1 = ShortDatePattern, CustomTimeOnlyPattern1 = ShortTimePattern, D = ShortDatePattern, HH_MM_SS_24 = DateTimePattern_24Hour_12Sec,
		NotationAuShortDate = ShortDatePattern, StandardTime = ShortTimePattern, SortableDate = ddMMMyyyy, ISOTime = DateTimePattern_24Hour_12Sec, DdMmmYyyy_HhMm = ddMMMyyyyHHmmsstt,
	}
}
