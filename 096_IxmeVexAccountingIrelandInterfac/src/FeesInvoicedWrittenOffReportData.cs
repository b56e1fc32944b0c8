/*
 * Carries a fees invoiced and written off report as a wrapper around a list of rows, each tying an
 * entry date, fee earner, client and matter to one invoice number and its amounts. The Rows list
 * is not initialized, so it is null unless set or present in the message.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Interface
{
    [DataContract]
    public class FeesInvoicedWrittenOffReportData
	{
		[DataMember]
		public List<FeesInvoicedWrittenOffReportDataRow> Rows { get; set; }
	}

	[DataContract]
	public class FeesInvoicedWrittenOffReportDataRow
	{
		[DataMember]
		public System.DateTime EntryDate { get; set; }

		[DataMember]
		public long FeeEarnerID { get; set; }

		[DataMember]
		public string FeeEarner { get; set; }

		[DataMember]
		public string ClientNumber { get; set; }

		[DataMember]
		public string MatterNumber { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		[DataMember]
		public string MatterName { get; set; }

		[DataMember]
		public string MatterCategory { get; set; }

		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public string InvoiceNumber { get; set; }

		/// <summary>
		/// Fees, disbursements, cost recovery and VAT are separate fields with no total member, so
		/// any total is left to the consumer.
		/// </summary>
		[DataMember]
		public decimal Fees { get; set; }

		[DataMember]
		public decimal Disbursements { get; set; }

		[DataMember]
		public decimal CostRecovery { get; set; }

		[DataMember]
		public decimal VAT { get; set; }
	}
}
