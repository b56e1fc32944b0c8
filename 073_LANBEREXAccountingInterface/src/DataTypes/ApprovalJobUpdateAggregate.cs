/*
 * Requests one change to an approval job: the kind of action, the job ID, and an optional task,
 * assignee, reason, approvable item and requester name. ApprovalJobID is the only non-nullable ID.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalJobUpdateAggregate
	{
		[DataMember]
		public ApprovalUpdateType Action { get; set; }

		[DataMember]
		public long ApprovalJobID { get; set; }

		[DataMember]
		public long? ApprovalTaskID { get; set; }

		[DataMember]
		public long? AssigneeID { get; set; }

		[DataMember]
		public string Reason { get; set; }

		[DataMember]
		public IApprovable Approvable { get; set; }

		[DataMember]
		public string RequestedBy { get; set; }
	}
}
