/*
 * Declares no members; a place for report category name constants.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
	public class ReportCategoryNames
	{
	}
}
