/*
 * Serializable pair of access type and object type enums that the object permission report is
 * asked for.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ObjectPermissionReportCriteria
	{
		[DataMember]
		public ObjectPermissionReportAccessType AccessType { get; set; }
		[DataMember]
		public ObjectPermissionReportObjectType ObjectType { get; set; }
	}
}
