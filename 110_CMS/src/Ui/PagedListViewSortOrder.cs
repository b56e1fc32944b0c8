namespace CMS.Ui
{
    /// <summary>
    /// The order a paged list sorts by; NONE turns header-click sorting off.
    /// </summary>
    public enum PagedListViewSortOrder
    {
        NONE,
        ASCENDING,
        DESCENDING
    }
}
