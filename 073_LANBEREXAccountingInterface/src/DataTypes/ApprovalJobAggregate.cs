/*
 * Bundles an approval job with its current task and a summary of its requester, so one contract
 * returns all three.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalJobAggregate
	{
		[DataMember]
		public ApprovalJob ApprovalJob { get; set; }

		[DataMember]
		public ApprovalTask CurrentTask { get; set; }

		[DataMember]
		public EmployeeSimpleAggregate Requester { get; set; }
	}
}
