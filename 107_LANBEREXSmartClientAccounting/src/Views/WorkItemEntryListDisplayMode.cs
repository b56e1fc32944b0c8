/*
 * The two values IWorkItemEntryListView.ContextMode reports; being implicit, DateSpecific is 0 and
 * MatterSpecific 1.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	public enum WorkItemEntryListDisplayMode
	{
		DateSpecific,
		MatterSpecific,
	}
}
