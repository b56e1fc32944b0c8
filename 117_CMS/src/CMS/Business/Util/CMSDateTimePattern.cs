namespace CMS.Business.Util
{
	/// <summary>
	/// Named date and time formats; the member names are the format identifiers.
	/// </summary>
	public enum CMSDateTimePattern
	{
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
	}
}
