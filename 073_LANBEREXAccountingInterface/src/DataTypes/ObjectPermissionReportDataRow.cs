/*
 * One permission outcome: a named object and its type, an operation, a user, whether it is
 * allowed, and AllowedBy and DeniedBy text.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ObjectPermissionReportDataRow
	{
		[DataMember]
		public string ObjectName { get; set; }
		[DataMember]
		public ObjectPermissionReportObjectType ObjectType { get; set; }
		[DataMember]
		public ObjectPermissionReportOperation Operation { get; set; }
		[DataMember]
		public bool Allowed { get; set; }
		[DataMember]
		public string User { get; set; }
		[DataMember]
		public string AllowedBy { get; set; }
		[DataMember]
		public string DeniedBy { get; set; }
	}
}
