using System.Collections;
using System.Windows.Forms;

namespace CMS.Ui.Forms.OldListView
{
    /// <summary>
    /// The row comparer of a tree list view: the column it sorts by and in which order.
    /// </summary>
    public interface ITreeListViewComparer : IComparer
    {
        SortOrder Sorting { get; set; }

        int Column { get; set; }
    }
}
