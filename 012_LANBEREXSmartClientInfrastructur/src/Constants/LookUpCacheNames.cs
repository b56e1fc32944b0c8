/*
 * Declares one lookup cache name, WindowsSidToUpn.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public class LookUpCacheNames
	{
		public const string WindowsSidToUpn = "WindowsSidToUpn";
	}
}
