/*
 * Plugin that counts the billable disbursements for an int matter id.
 */
namespace CMS.Business.Plugin
	{
	public interface IDisbursementsPlugin : IPlugin
		{
		int GetBillableDisbursementsCount(int matterId);
		}
	}
