/*
 * Data contract for a queue record that names a data set and an event, with a string TaskState,
 * optional ProcessedOn and ExecuteAfter times, and audit fields. It has no UniqueID Guid, and
 * Initialise is empty.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{

	[DataContract]
	public class FactProcessTask : EntityBase
	{
		public FactProcessTask()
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
		public long FactProcessQueueID { get; set; }


		/// <summary>
		/// This time is nullable, as is ExecuteAfter, so either time can be left unset.
		/// </summary>
		[DataMember]
		public DateTime? ProcessedOn { get; set; }


		[DataMember]
		public string DataSetName { get; set; }


		[DataMember]
		public string EventName { get; set; }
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
		public string TaskState { get; set; }

		[DataMember]
		public DateTime? ExecuteAfter { get; set; }
	}
}
