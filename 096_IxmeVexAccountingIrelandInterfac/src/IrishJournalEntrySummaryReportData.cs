/*
 * Carries an Irish journal entry summary report as a list of rows, each giving an account, a debit
 * flag, an amount and a date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface
{
	[DataContract]
	public class IrishJournalEntrySummaryReportData
	{
		public IrishJournalEntrySummaryReportData() { }

		[DataMember]
		public List<IrishJournalEntrySummaryReportDataRow> Rows { get; set; }
	}

	[DataContract]
	public class IrishJournalEntrySummaryReportDataRow
	{
		/// <summary>
		/// Not serialized. It is rebuilt from AccountCode and AccountName on each read, so code
		/// 4000 and name Fees give "4000 - Fees".
		/// </summary>
		public string FormatterAccountName
		{
			get
			{
				return string.Format("{0} - {1}", AccountCode, AccountName);
			}
		}

		[DataMember]
		public long AccountID { get; set; }

		[DataMember]
		public string AccountCode { get; set; }

		[DataMember]
		public string AccountName { get; set; }

		[DataMember]
		public bool IsDebit { get; set; }

		[DataMember]
		public decimal Amount { get; set; }

		[DataMember]
		public DateTime TransactionDate { get; set; }
	}
}
