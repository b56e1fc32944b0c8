/*
 * Holds the missing timesheet rows with the assessment period start and end and the inactive flag,
 * here as plain non-nullable values, unlike the criteria.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class MissingTimesheetReportData
	{
		[DataMember]
		public List<MissingTimesheetReportDataRow> Rows { get; set; }
		[DataMember]
		public DateTime AssessmentPeriodStart { get; set; }
		[DataMember]
		public DateTime AssessmentPeriodEnd { get; set; }
		[DataMember]
		public bool IncludeInactive { get; set; }
	}
}
