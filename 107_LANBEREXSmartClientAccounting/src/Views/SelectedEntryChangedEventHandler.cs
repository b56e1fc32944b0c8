/*
 * Handler signature used by IWorkItemEntryListView's SelectedEntryChanged event.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
	public delegate void SelectedEntryChangedEventHandler(object sender, SelectedEntryChangedEventArgs e);
}
