/*
 * Client property primary keys, numbered from 3000 upward, extending the shared base property keys
 * inherited from PropertyID.
 */
namespace LANBEREX.BusinessCore.Interface.Constants
{
	/// <summary>
	/// PK's for standard clients
	/// </summary>
	public class ClientPropertyID : PropertyID
	{
		/// <summary>
		/// Client keys run consecutively from 3000 to 3006.
		/// </summary>
		public const long ClientSafeCustodyPacketNumber = 3000;
		public const long ClientSafeCustodyPacketLocation = 3001;
		public const long ClientAttractsIntroductionBonus = 3002;
		public const long ClientMarketingSource = 3003;
		public const long ClientOpenedDate = 3004;
		public const long ClientStatus = 3005;
		public const long ClientCreditRating = 3006;
	}
}
