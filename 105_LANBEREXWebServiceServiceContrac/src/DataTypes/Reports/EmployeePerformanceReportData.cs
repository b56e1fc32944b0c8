/*
 * Shapes the employee performance report as one row per employee. Each row pairs the employee with
 * a decimal fee contribution figure.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	/// <summary>
	/// Report for employee performance over a period
	/// </summary>
	[DataContract]
	public class EmployeePerformanceReportData
	{
		[DataMember]
		public EmployeePerformanceReportRow[] Employees { get; set; }
	}

	[DataContract]
	public class EmployeePerformanceReportRow
	{
		[DataMember]
		public EmployeeSimpleAggregate Employee { get; set; }

		[DataMember]
		public decimal FeeContribution { get; set; }
	}
}
