/*
 * String constants for the two CM account kinds, each tagged with an EnumInfo display name.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	public class CMAccountType
	{
		[EnumInfo("Investment")]
		public const string Investment = "Investment";
		[EnumInfo("Controlled Money")]
		public const string ControlledMoney = "ControlledMoney";
	}
}
