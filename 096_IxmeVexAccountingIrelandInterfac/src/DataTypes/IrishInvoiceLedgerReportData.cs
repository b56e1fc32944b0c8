/*
 * Carries an Irish invoice ledger report: a fixed period, descriptive strings for client, matters,
 * division, people and categories, a reversal-exclusion flag, and its rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class IrishInvoiceLedgerReportData
	{
		[DataMember]
		public DateTime PeriodStart { get; set; }

		[DataMember]
		public DateTime PeriodEnd { get; set; }

		[DataMember]
		public string ClientName { get; set; }

		/// <summary>
		/// The plural names are each held as one string, not as a list.
		/// </summary>
		[DataMember]
		public string MatterNumbers { get; set; }

		[DataMember]
		public string DivisionName { get; set; }

		[DataMember]
		public string ResponsiblePersonName { get; set; }

		[DataMember]
		public string ActingPersonName { get; set; }

		[DataMember]
		public string MatterCategories { get; set; }

		[DataMember]
		public bool ExcludeReversals { get; set; }

		[DataMember]
		public IList<IrishInvoiceLedgerReportRow> Rows { get; set; }
	}
}
