/*
 * Holds the filters for the trust ledgers report: a required journal, account IDs, and an optional
 * period end, inactivity day count and start page. It also holds a zero-balance flag and a
 * grouping string.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	[DataContract]
	public class TrustLedgersReportCriteria
	{
		[DataMember]
		public Int64 JournalID { get; set; }

		[DataMember]
		public Int64[] AccountIDs { get; set; }

		[DataMember]
		public DateTime? PeriodEnding { get; set; }

		/// <summary>
		/// A count of days held as Int32, unlike the controlled money criteria, which take an
		/// activity date.
		/// </summary>
		[DataMember]
		public Int32? NoActivityDays { get; set; }

		[DataMember]
		public Boolean IncludeZeroBalance { get; set; }

		[DataMember]
		public Int32? StartPage { get; set; }

        /// <summary>
        /// Group by client OR matter
        /// </summary>
        [DataMember]
        public String Grouping { get; set; }
	}
}
