/*
 * Reports the status of one message, identified by its GUID, with an optional status text, as a
 * data contract.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts
{
	[DataContract]
	[Serializable]
	public class MessageStatusInfo
	{
		#region Public constructors

		/// <summary>
		/// Leaves StatusMessage null; callers set it separately.
		/// </summary>
		public MessageStatusInfo(Guid messageId, MessageStatus status)
		{
			MessageID = messageId;
			Status = status;
		}

		#endregion

		#region Public properties

		[DataMember]
		public Guid MessageID { get; set; }

		[DataMember]
		public MessageStatus Status { get; set; }

		[DataMember]
		public string StatusMessage { get; set; }

		#endregion
	}
}
