using System.Collections;
using System.Windows.Forms;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// A list view's item comparer that knows the column and the order it sorts by, so the list
    /// can show and save them.
    /// </summary>
    public interface IListViewItemSorter : IComparer
    {
        int Column { get; set; }

        SortOrder Order { get; set; }
    }
}
