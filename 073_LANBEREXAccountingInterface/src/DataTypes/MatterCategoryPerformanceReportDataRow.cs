/*
 * Carries one row of the matter category performance report through a data contract, with text
 * grouping keys and long division and fee earner IDs ahead of the decimal money columns. It holds
 * no logic.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class MatterCategoryPerformanceReportDataRow
	{
		[DataMember]
		public string Department { get; set; }
		[DataMember]
		public string MatterCategory { get; set; }
		/// <summary>
		/// Label IDs are held as one string each, not as a list of longs like the other IDs.
		/// </summary>
		[DataMember]
		public string ClientLabelIDs { get; set; }
		[DataMember]
		public string ClientLabelNames { get; set; }
		[DataMember]
		public string MatterLabelNames { get; set; }
		[DataMember]
		public long DivisionID { get; set; }
		[DataMember]
		public string DivisionName { get; set; }
		[DataMember]
		public long FeeEarnerID { get; set; }
		[DataMember]
		public string FeeEarnerName { get; set; }

		[DataMember]
		public decimal Fees { get; set; }
		[DataMember]
		public decimal Debtors { get; set; }
		[DataMember]
		public decimal ChargeableAmount { get; set; }
		[DataMember]
		public decimal UnbilledAmount { get; set; }
		[DataMember]
		public string MatterLabelIDs { get; set; }
	}
}
