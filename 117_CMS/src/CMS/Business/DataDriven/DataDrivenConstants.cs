/*
 * Holds one static string, SESSION, that other code shares.
 */
namespace CMS.Business.DataDriven
{
	public class DataDrivenConstants
	{
		public static readonly string SESSION = "DataDrivenModelSession";
	}
}
