/*
 * Stores a named notification raised against a matter, with its message, source and cause text and
 * the usual audit columns. The Matter reference is not a data member, so only MatterID travels
 * with it. Initialise is empty, so every field starts at its default.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Domain
{
	[DataContract]
	public class MatterNotification : EntityBase
	{
		public MatterNotification()
		{
			Initialise();
		}

		[OnDeserializing]
		private void OnDeserializing(StreamingContext sc)
		{
			Initialise();
		}

		private void Initialise()
		{
		}

		[DataMember]
		public long MatterNotificationID { get; set; }

		[DataMember]
		public long MatterID { get; set; }

		[DataMember]
		public string NotificationName { get; set; }

		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public string Source { get; set; }

		[DataMember]
		public string Cause { get; set; }

		[DataMember]
		public byte[] Timestamp { get; set; }

		[DataMember]
		public DateTime CreatedOn { get; set; }

		[DataMember]
		public string CreatedBy { get; set; }

		[DataMember]
		public DateTime LastUpdatedOn { get; set; }

		[DataMember]
		public string LastUpdatedBy { get; set; }

		[DataMember]
		public Guid UniqueID { get; set; }

		public virtual Matter Matter { get; set; }
	}
}
