/*
 * Object permission report result: its rows, with the access and object types carried as strings
 * rather than enums.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ObjectPermissionReportData
	{
		public ObjectPermissionReportData()
		{
			// DataContractSerializer skips constructors, so a payload without Rows deserializes
			// with Rows null.
			Rows = new List<ObjectPermissionReportDataRow>();
		}

		[DataMember]
		public IList<ObjectPermissionReportDataRow> Rows { get; set; }
		[DataMember]
		public string AccessType { get; set; }
		[DataMember]
		public string ObjectType { get; set; }
	}
}
