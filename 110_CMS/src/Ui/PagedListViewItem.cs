/*
 * Plain item for a paged list view: an arbitrary tagged object paired with its list of display
 * strings.
 */
using System.Collections.Generic;

namespace CMS.Ui
{
    public class PagedListViewItem : IPagedListViewItem
    {
        #region IPagedListViewItem Members

        public object Tag
        {
            get;
            set;
        }

        public List<string> Values
        {
            get;
            set;
        }
        #endregion
    }
}
