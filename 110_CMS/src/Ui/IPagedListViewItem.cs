using System.Collections.Generic;

namespace CMS.Ui
{
    /// <summary>
    /// One row of a paged list: the bound object and the cell texts.
    /// </summary>
    public interface IPagedListViewItem
    {
        object Tag { get; set; }

        List<string> Values { get; set; }
    }
}
