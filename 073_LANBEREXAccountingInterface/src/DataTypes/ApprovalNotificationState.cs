/*
 * Notification state that holds only the ID of the approval task it refers to.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalNotificationState
	{
		[DataMember]
		public long ApprovalTaskID { get; set; }
	}
}
