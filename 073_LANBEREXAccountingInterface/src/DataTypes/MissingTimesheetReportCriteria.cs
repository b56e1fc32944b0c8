/*
 * Serializable input for the missing timesheet report: a date range to assess and an
 * include-inactive flag that may be null.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class MissingTimesheetReportCriteria
	{
		[DataMember]
		public Range<DateTime> AssessmentPeriod { get; set; }
		[DataMember]
		public Boolean? IncludeInactive { get; set; }
	}
}
