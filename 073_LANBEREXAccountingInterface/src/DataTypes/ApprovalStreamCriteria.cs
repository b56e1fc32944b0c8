/*
 * Holds two flags for listing approval streams: show enabled only and show deleted.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class ApprovalStreamCriteria
	{
		public bool ShowEnabledOnly { get; set; }

		public bool ShowDeleted { get; set; }
	}
}
