/*
 * Wraps an accounting event together with its event type for transfer. The job variant inherits
 * both members and adds a user ID and a group ID, and either of those may be null.
 */
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class AccountingEventData
	{
		[DataMember]
		public AccountingEventType EventType { get; set; }

		[DataMember]
		public AccountingEvent EventData { get; set; }
	}

	[DataContract]
	public class AccountingEventJobData : AccountingEventData
	{
		[DataMember]
		public long? UserID { get; set; }

		[DataMember]
		public long? GroupID { get; set; }
	}
}
