/*
 * Holds the filters for the employee performance report: an optional division and a required start
 * date and end date.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class EmployeePerformanceReportCriteria
	{
		[DataMember]
		public Int64? DivisionID { get; set; }

		[DataMember]
		public DateTime PeriodStart { get; set; }

		[DataMember]
		public DateTime PeriodEnd { get; set; }
	}
}
