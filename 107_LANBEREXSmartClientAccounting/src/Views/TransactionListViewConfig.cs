/*
 * Groups seven byte-array layouts, one each for the office, trust and itemised transaction views,
 * into a data contract so they serialize together.
 */
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.Views
{
	[DataContract]
	internal class TransactionListViewConfig: BaseConfig
	{
		public TransactionListViewConfig()
		{
			
		}

		/// <summary>
		/// Each layout is null until assigned, and only members marked DataMember are serialized,
		/// so a new layout property needs this attribute too.
		/// </summary>
		[DataMember]
		public byte[] OfficeTransactionViewLayout { get; set; }

		[DataMember]
		public byte[] OfficeJournalEntriesViewLayout { get; set; }

		[DataMember]
		public byte[] OfficeLedgerViewLayout { get; set; }

		[DataMember]
		public byte[] TrustTransactionViewLayout { get; set; }

		[DataMember]
		public byte[] TrustJournalEntriesViewLayout { get; set; }

		[DataMember]
		public byte[] TrustLedgerViewLayout { get; set; }

		[DataMember]
		public byte[] TransactionItemisedListViewLayout { get; set; }
	}
}
