/*
 * Display formats for report columns and cells. ReportColumn and ReportCell both start at Auto,
 * and each member has a fixed explicit number.
 */
using System;

namespace CMS.Business.Reports
{
	public enum ColumnFormat
	{
		Auto			= 0,
		Number			= 1,
		Currency		= 2,
		Date			= 3,
		DateTime		= 4,
		Minutes			= 5,
		Hours			= 6,
		Days			= 7,
		Text			= 8,
		YesNo			= 9,
		TrueFalse		= 10,
		Percentage		= 11,
		Years			= 12,
        Months          = 13,
        MonthCount      = 14,
        MultilineStringHorizontal = 15,
        ShortPeriod     = 16,
        MinutesToHours  = 17,
        HoursToMinutes  = 18,
        MonthlyCost     = 19,
        YearlyCost      = 20,
        Mixed           = 21
	}
}
