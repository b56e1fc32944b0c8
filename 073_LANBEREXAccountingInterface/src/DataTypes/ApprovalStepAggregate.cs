/*
 * Wraps one approval step. The parameterless constructor leaves the step null, and the other
 * constructor sets it from the step passed in.
 */
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalStepAggregate
	{
		public ApprovalStepAggregate()
		{
		}

		public ApprovalStepAggregate(ApprovalStep step)
		{
			ApprovalStep = step;
		}

		[DataMember]
		public ApprovalStep ApprovalStep { get; set; }
	}
}
