/*
 * Carries one account category across the service boundary; a null ParentCategoryID lets a
 * category exist without a parent.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class AccountCategoryData
	{
		[DataMember]
		public long AccountCategoryID { get; set; }

		[DataMember]
		public long? ParentCategoryID { get; set; }

		[DataMember]
		public string CategoryName { get; set; }
	}
}
