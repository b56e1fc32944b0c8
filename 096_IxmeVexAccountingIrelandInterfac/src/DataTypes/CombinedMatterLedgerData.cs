/*
 * Carries the request and result of a combined matter ledger under data contract serialization:
 * the criteria name one matter, an optional period and three display flags, and the result returns
 * the matter, its date bounds, its ledger entries and an account summary.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class CombinedMatterLedgerData
	{
		[DataMember]
		public MatterReportAggregate Matter { get; set; }

		[DataMember]
		public DateTime? MinDate { get; set; }

		[DataMember]
		public DateTime? MaxDate { get; set; }

		[DataMember]
		public LedgerEntriesAggregate LedgerEntries { get; set; }

		[DataMember]
		public MatterAccountSummary Summary { get; set; }
	}


	[DataContract]
	public class CombinedMatterLedgerCriteria
	{
		[DataMember]
		public long MatterID { get; set; }

		/// <summary>
		/// Both the range and its ends are nullable, so an absent period and a period with one open
		/// end are separate states.
		/// </summary>
		[DataMember]
		public Range<DateTime?>? Period { get; set; }

        [DataMember]
        public bool ShowReversal { get; set; }

        [DataMember]
        public bool HideAppliedCreditNote { get; set; }

        [DataMember]
        public bool HideHistoricalEntires { get; set; }
	}
}
