/*
 * Holds the inputs for a control report: the journal to read and an optional date range, sent as a
 * data contract.
 */
using System;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.DataTypes;
using System.Runtime.Serialization;

namespace IxmeVex.Accounting.Ireland.Interface.DataTypes
{
	[DataContract]
	public class ControlReportCriteria
	{
		[DataMember]
		public long JournalID { get; set; }

		[DataMember]
		public Range<DateTime>? DateRange { get; set; }
	}
}
