/*
 * Declares the handlers a paged list view raises: one for a column click, with the column's name,
 * header text and sort order, and one for a change of selected rows. It also declares the view's
 * members for its items, its sort and page loading.
 */
using System.Collections.Generic;
using CMS.Ui.Forms;

namespace CMS.Ui
{
    public delegate void PagedListViewColumnClickEventHandler(string columnName, string columnText, PagedListViewSortOrder sortOrder);

    public delegate void PagedListViewRowsSelectedEventHandler(List<IPagedListViewItem> selectedItems);

    /// <summary>
    /// A list that shows its controller's records one page at a time.
    /// </summary>
    public interface IPagedListView
    {
        event PagedListViewColumnClickEventHandler ColumnClick;

        event PagedListViewRowsSelectedEventHandler RowsSelected;

        List<IPagedListViewItem> Items { get; }

        PagedListViewSortOrder SortOrder { get; }

        string SortColumnName { get; }

        void InitializeView();

        void LoadFirstPage();

        void LoadListItems(PagedListViewCollection data);
    }
}
