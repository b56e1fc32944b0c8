using System;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	/// <summary>
	/// Null Type returns all types.
	/// </summary>
	[DataContract]
	public class AutoTextCriteria
	{
		[DataMember]
		public bool ShowDeleted { get; set; }

		[DataMember]
		public short? Type { get; set; }
	}
}
