/*
 * Shapes the clients and matters report. Each row pairs a client with matter rows of the matter
 * list report's own type, so changing that type changes both reports.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	/// <summary>
	/// Report for clients and matters
	/// </summary>
	[DataContract]
	public class ClientReportData
	{
		[DataMember]
		public ClientReportRow[] Clients { get; set; }

		public ClientReportData() { }
	}

	[DataContract]
	public class ClientReportRow
	{
		[DataMember]
		public ClientAggregate Client { get; set; }

		[DataMember]
		public MatterListReportRow[] Matters { get; set; }

		public ClientReportRow() { }
	}
}
