using LANBEREX.BusinessCore.Interface.DataTypes;
using System.Runtime.Serialization;
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.BusinessCore.Interface.DataTypes
{
	/// <summary>
	/// Defines matter search criteria
	/// </summary>
	[DataContract]
	public class MatterIdSearchCriteria
	{
		/// <summary>
		/// ID of the client that may or may not be associated with the matter in some way
		/// </summary>
		[DataMember]
		public long ClientID { get; set; }

		/// <summary>
		/// List of matter statuses that the matters may have.
		/// </summary>
		[DataMember]
		public MatterStatusType[] MatterStatuses { get; set; }
	}
}
