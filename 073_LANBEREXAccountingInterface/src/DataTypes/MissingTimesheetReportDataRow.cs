/*
 * One missing timesheet entry: the employee's name, the employee number kept as text, and the date
 * missing.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class MissingTimesheetReportDataRow
	{
		[DataMember]
		public string EmployeeName { get; set; }
		[DataMember]
		public string EmployeeNumber { get; set; }
		[DataMember]
		public DateTime MissingDate { get; set; }
	}
}
