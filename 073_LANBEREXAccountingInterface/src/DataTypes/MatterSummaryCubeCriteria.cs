/*
 * Serializable filter for a matter summary cube, holding a list of nullable division IDs and an
 * array of matter label IDs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class MatterSummaryCubeCriteria
	{
		[DataMember]
		public IList<long?> DivisionIDs { get; set; }
		[DataMember]
		public long[] MatterLabelIds { get; set; }
	}
}
