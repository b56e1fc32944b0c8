/*
 * Pairs an IWorkItemEntryListView with a CompositeUI WorkItem in two settable properties.
 */
using LANBEREX.SmartClient.Accounting.Views;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting
{
    public class ManageWorkItemEntriesTarget
    {
        public IWorkItemEntryListView View { get; set; }
        public WorkItem WorkItem { get; set; }
    }
}
