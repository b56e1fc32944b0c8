/*
 * Gathers optional filters for an accounting event search: type codes, entry time and event time
 * bounds, a transaction, the entering user and two flags.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class AccountingEventCriteria
	{
		/// <summary>
		/// Holds an array of raw Int32 codes despite the singular name; null leaves this filter
		/// unset.
		/// </summary>
		[DataMember]
		public Int32[] AccountingEventType { get; set; }
		
		[DataMember]
		public Boolean ShowReceived { get; set; }

		[DataMember]
		public Boolean HideProcessed { get; set; }

		[DataMember]
		public DateTime? MinEntryTime { get; set; }

		[DataMember]
		public DateTime? MaxEntryTime { get; set; }

		[DataMember]
		public DateTime? MinEventTime { get; set; }

		[DataMember]
		public DateTime? MaxEventTime { get; set; }

		[DataMember]
		public Int64? TransactionID { get; set; }

		[DataMember]
		public String EnteredBy { get; set; }
	}
}
