/*
 * Extends the accounting interface's interest target type with a matter, so the two travel
 * together as one contract.
 */
using System.Runtime.Serialization;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class ApplyInterestTargetData : LANBEREX.Accounting.Interface.DataTypes.ApplyInterestTarget
	{
		[DataMember]
		public MatterSimpleAggregate Matter { get; set; }
	}
}
