/*
 * Pairs an approval stream with its list of steps so both are returned together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalStreamAggregate
	{
		[DataMember]
		public ApprovalStream ApprovalStream { get; set; }

		[DataMember]
		public List<ApprovalStep> ApprovalSteps { get; set; }
	}
}
