/*
 * Links a stored bank feed account ID to the feed's string bank identifier and string account
 * identifier.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Accounting.Interface.DataTypes
{
	[DataContract]
	public class BankFeedAccountData
	{
		[DataMember]
		public long BankFeedAccountID { get; set; }

		[DataMember]
		public string BankId { get; set; }

		[DataMember]
		public string AccountId { get; set; }
	}
}
