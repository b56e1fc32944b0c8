/*
 * Holds one page of rows together with Total, the row count across all pages, which PagedListView
 * uses to work out the page count.
 */
using System.Collections.Generic;

namespace CMS.Ui.Forms
{
    public class PagedListViewCollection
    {
        #region Public Members

        public List<IPagedListViewItem> Items
        {
            get { return _items; }
        }
        
        public int Total
        {
            get { return _total; }
        }

        #endregion // Public Members

        #region Private Members
        private List<IPagedListViewItem> _items = null;
        private int _total = 0;
        #endregion // Private Members

        #region Constructors
        /// <summary>
        /// Both values are stored as given; Items returns this same list.
        /// </summary>
        public PagedListViewCollection(List<IPagedListViewItem> items, int total)
        {
            _items = items;
            _total = total;
        }
        #endregion // Constructors

    }
}
