/*
 * Holds the filters for the controlled money ledgers report: a required period end and journal,
 * and an optional client, matter, account, activity date and start page. It also holds a sort
 * order, inclusion flags and transaction label IDs.
 */
using System;
using System.Runtime.Serialization;


namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class ControlledMoneyLedgersReportCriteria
	{
		/// <summary>
		/// This value is not nullable, so when it is omitted it arrives as DateTime.MinValue rather
		/// than null.
		/// </summary>
		[DataMember]
		public DateTime PeriodEnding { get; set; } 

		[DataMember]
		public Int64? ClientID { get; set; }

		[DataMember]
		public Int64? MatterID { get; set; }

		[DataMember]
		public String AccountType { get; set; }

		[DataMember]
		public DateTime? ActivityAfter { get; set; }

		[DataMember]
		public Boolean IncludeZeroBalance { get; set; }

		[DataMember]
		public Boolean IncludeClosed { get; set; }

		[DataMember]
		public ControlledMoneyLedgersReportSortOrder SortOrder { get; set; }

		[DataMember]
		public Int64 JournalID { get; set; }

		[DataMember]
		public Int32? StartPage { get; set; }

		[DataMember]
		public Int64? AccountID { get; set; }

        // if provided filters by the labels of the transactions
        [DataMember]
        public Int64[] TransactionLabelIDs { get; set; }
	}
}
