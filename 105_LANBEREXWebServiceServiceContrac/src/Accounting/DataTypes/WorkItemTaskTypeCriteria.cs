/*
 * Carries one flag for a work item task type lookup; it arrives as false when omitted.
 */
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.Accounting.DataTypes
{
	[DataContract]
	public class WorkItemTaskTypeCriteria
	{
		[DataMember]
		public bool ShowDeleted { get; set; }
	}
}
