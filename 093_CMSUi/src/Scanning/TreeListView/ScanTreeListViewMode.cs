/*
 * Display modes for the scan tree list; Deleted takes value 1.
 */
namespace CMS.Ui.Scanning.TreeListView
{
    public enum ScanTreeListViewMode
    {
        Standard = 0,
        Deleted
    }
}
