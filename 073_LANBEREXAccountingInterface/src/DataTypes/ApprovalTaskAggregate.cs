/*
 * Bundles an approval task with its job, step, approver summary, assignee access list and
 * requester name, so a task view needs only one contract.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalTaskAggregate
	{
		[DataMember]
		public ApprovalJob ApprovalJob { get; set; }

		[DataMember]
		public ApprovalTask ApprovalTask { get; set; }

		[DataMember]
		public ApprovalStep ApprovalStep { get; set; }

		[DataMember]
		public EmployeeSimpleAggregate Approver { get; set; }

		[DataMember]
		public ResourceACL AssigneeACL { get; set; }

		[DataMember]
		public string RequestedBy { get; set; }
	}
}
