/*
 * Plugin that counts the pending work item entries for an int matter id.
 */
namespace CMS.Business.Plugin
{
	public interface IWorkItemEntriesPlugin : IPlugin
	{
		int GetPendingWorkItemEntriesCount(int matterId);
	}
}
