/*
 * Holds the inputs for an Irish journal entry summary report: one account ID and a non-nullable
 * start date and end date.
 */
using System;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface
{
	[DataContract]
	public class IrishJournalEntrySummaryReportCriteria
	{
		public IrishJournalEntrySummaryReportCriteria() { }

		[DataMember]
		public long AccountID { get; set; }

		[DataMember]
		public DateTime StartDate { get; set; }

		[DataMember]
		public DateTime EndDate { get; set; }
	} 
}
