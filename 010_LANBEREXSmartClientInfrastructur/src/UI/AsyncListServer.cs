/*
 * Serves a data grid in server mode by asking a subclass for the row count, for one page of
 * DefaultPageSize items at a time and for each item's key. The grid calls IListServer.Apply to set
 * the filter and sort. That clears every cached value and passes the filter and a flattened sort
 * list to the abstract Apply. After that, Count calls GetCount once and raises TotalCountChanged,
 * and the indexer loads and caches the page that holds the requested index. GetRowKey reads
 * through that same indexer. Most other list and server members throw NotSupportedException, so
 * the grid gets paging, sorting and filtering but no editing, searching or grouping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using LANBEREX.Infrastructure.Interface.EventArgs;
using DevExpress.Data;
using DevExpress.Data.Filtering;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public abstract class AsyncListServer<TItem> : IListServer, ITypedList
    {
        /// <summary>
        /// Rows per page. It sets both the page size requested from GetValues and the width of the
        /// cached row window.
        /// </summary>
        public const int DefaultPageSize = 100;

        /// <summary>
        /// The dirty flags start as true, so the first Count or row read goes to the subclass.
        /// Apply sets them all back to true.
        /// </summary>
        private bool isCountDirty = true;
        private bool isResultDirty = true;
        private bool isKeysDirty = true;
        /// <summary>
        /// A value of -1 means no count or window is loaded yet. Apply resets all three of these to
        /// -1.
        /// </summary>
        private int count = -1;
        private int startKeyIndex = -1;
        private int startRowIndex = -1;
        private string keyExpression;
        private string _keywords;

        private Array keys;
        /// <summary>
        /// Holds the currently cached page. Position 0 here matches startRowIndex in the full list.
        /// </summary>
        private Array rows;

        public AsyncListServer()
        {
        }

        #region IListServer
        /// <summary>
        /// Backing delegate for the explicitly implemented ExceptionThrown event. Its add and
        /// remove accessors change it under objectLock, so subscriptions made from different
        /// threads at the same time don't lose handlers.
        /// </summary>
        event EventHandler<ServerModeExceptionThrownEventArgs> _ExceptionThrown;
        event EventHandler<ServerModeExceptionThrownEventArgs> IListServer.ExceptionThrown {
            add {
                lock (objectLock) {
                    this._ExceptionThrown += value;
                }
            }
            remove {
                lock (objectLock) {
                    this._ExceptionThrown -= value;
                }
            }
        }
        /// <summary>
        /// Backing delegate for InconsistencyDetected, guarded by objectLock the same way as
        /// ExceptionThrown.
        /// </summary>
        event EventHandler<ServerModeInconsistencyDetectedEventArgs> _InconsistencyDetected;
        event EventHandler<ServerModeInconsistencyDetectedEventArgs> IListServer.InconsistencyDetected {
            add {
                lock (objectLock) {
                    this._InconsistencyDetected += value;
                }
            }
            remove {
                lock (objectLock) {
                    this._InconsistencyDetected -= value;
                }
            }
        }

        int IListServer.FindIncremental(CriteriaOperator expression, string value, int startIndex, bool searchUp, bool ignoreStartRow, bool allowLoop)
        {
            throw new NotSupportedException();
        }
        IList IListServer.GetAllFilteredAndSortedRows()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Reports no groups, which matches Apply refusing grouped sort input.
        /// </summary>
        List<ListSourceGroupInfo> IListServer.GetGroupInfo(ListSourceGroupInfo parentGroup)
        {
            return new List<ListSourceGroupInfo>();
        }
        int IListServer.GetRowIndexByKey(object key)
        {
            return 0;
        }
        object IListServer.GetRowKey(int index)
        {
            // This only records where the key window starts. The key itself comes from the row
            // indexer, which fetches the needed page, so reading a key can trigger a GetValues
            // call.
            if (this.isKeysDirty || index < this.startKeyIndex || index >= this.startKeyIndex + DefaultPageSize)
            {
                this.isKeysDirty = false;
                this.startKeyIndex = index;
            }

            return GetKey((TItem)((IList)this)[index]);
        }
        List<object> IListServer.GetTotalSummary()
        {
            return null;
        }
        object[] IListServer.GetUniqueColumnValues(CriteriaOperator valuesExpression, int maxCount, CriteriaOperator filterExpression, bool ignoreAppliedFilter)
        {
            throw new NotSupportedException();
        }

        int IListServer.LocateByValue(CriteriaOperator expression, object value, int startIndex, bool searchUp)
        {
            throw new NotSupportedException();
        }

        void IListServer.Refresh()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IList
        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }
        void IList.Clear()
        {
            throw new NotSupportedException();
        }
        bool IList.Contains(object value)
        {
            throw new NotSupportedException();
        }
        int IList.IndexOf(object value)
        {
            throw new NotSupportedException();
        }
        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }
        bool IList.IsFixedSize
        {
            get { throw new NotSupportedException(); }
        }
        bool IList.IsReadOnly
        {
            get { throw new NotSupportedException(); }
        }
        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }
        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        object IList.this[int index]
        {
            get
            {
                if (this.isResultDirty || index < this.startRowIndex || index >= this.startRowIndex + DefaultPageSize)
                {
                    // Rows are cached one page at a time, so a read outside the cached window (or
                    // after Apply) reloads the whole page holding that index. For index 250 with a
                    // page size of 100, page 2 is fetched, startRowIndex becomes 200, and the row
                    // returned is rows[50]. The window moves only once the page has arrived.
                    var newStartRowIndex = (int) (index/ (decimal) DefaultPageSize);
                    // GetValues receives a page index and the page size, not a row offset. The
                    // subclass must turn page 2 into rows 200 to 299 itself.
                    var entities = GetValues(newStartRowIndex, DefaultPageSize);
                    // The cache is sized to whatever the subclass returned, which can be shorter
                    // than a full page on the last page. For example, with 230 rows, page 2 holds
                    // 30 items.
                    this.rows = Array.CreateInstance(typeof(object), Enumerable.Count(entities));
                    Array.Copy(entities, this.rows, entities.Length);
                    this.startRowIndex = (newStartRowIndex * DefaultPageSize);
                    this.isResultDirty = false;
                }

                // Subtracting the window start turns the list index into a position within the
                // cached page.
                return this.rows.GetValue(index - this.startRowIndex);
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        #endregion

        #region ICollection
        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }
        int ICollection.Count
        {
            get
            {
                // The count is fetched once after each Apply and reused after that. The read that
                // fetches it also raises TotalCountChanged with the new count, synchronously, on
                // the thread that read Count.
                if (this.isCountDirty)
                {
                    this.isCountDirty = false;
                    this.count = GetCount();
                    if (TotalCountChanged != null)
                    {
                        TotalCountChanged(this, new EventArgs<int>(count));
                    }
                }

                return this.count;
            }
        }
        bool ICollection.IsSynchronized
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        object ICollection.SyncRoot
        {
            get {
                throw new NotSupportedException();
            }
        }
        #endregion

        #region IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region ITypedList
        System.ComponentModel.PropertyDescriptorCollection ITypedList.GetItemProperties(System.ComponentModel.PropertyDescriptor[] listAccessors)
        {
            // The columns are TItem's properties as reported by TypeDescriptor, so the grid binds
            // to the declared item type.
            return TypeDescriptor.GetProperties(typeof(TItem));
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(TItem).Name;
        }
        #endregion

        public int LocateByExpression(CriteriaOperator expression, int startIndex, bool searchUp)
        {
            throw new NotSupportedException();
        }

        public bool PrefetchRows(ListSourceGroupInfo[] groupsToPrefetch, System.Threading.CancellationToken cancellationToken) {
            throw new NotSupportedException();
        }

        /// <summary>保护方法，引用于Apply</summary>
        /// <param name="filterCriteria"></param>
        /// <param name="sortInfo"></param>
        protected abstract void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor> sortInfo);

        /// <summary>
        /// Clears every cache before forwarding, so the next Count and row reads query the subclass
        /// again under the new filter and sort.
        /// </summary>
        void IListServer.Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor[]> sortInfo, int groupCount, ICollection<ServerModeSummaryDescriptor> groupSummaryInfo, ICollection<ServerModeSummaryDescriptor> totalSummaryInfo)
        {
            this.isCountDirty = true;
            this.isResultDirty = true;
            this.isKeysDirty = true;
            this.count = -1;
            this.startKeyIndex = -1;
            this.startRowIndex = -1;
            // multiple column sorting
            var list = new List<ServerModeOrderDescriptor>();
            // Each sort entry arrives as an array of descriptors. Only single-element arrays are
            // accepted and flattened, so [[A],[B]] becomes [A, B], while [[A, B]] throws. A null
            // sortInfo yields an empty list.
            if (sortInfo != null)
            {
                foreach (var array in sortInfo)
                {
                    // group column 
                    if (array.Length > 1)
                    {
                        throw new NotSupportedException("Multi-grouping is not supported by this collection");
                    }
                    list.Add(array[0]);
                }
            }
            Apply(filterCriteria, list);
        }

        #region Abstract Method
        /// <summary>
        /// Returns the value that identifies an item. GetRowKey calls it on the row that the
        /// indexer returns.
        /// </summary>
        protected abstract object GetKey(TItem item);

        /// <summary>
        /// Returns the items of one page. pageIndex is zero-based and counts pages, not rows.
        /// </summary>
        protected abstract TItem[] GetValues(int pageIndex, int pageSize);

        /// <summary>
        /// Returns the total number of rows. Count calls it once per Apply and caches the result.
        /// </summary>
        protected abstract int GetCount();
        #endregion

        #region Sync Locker
        /// <summary>
        /// Guards the two explicit event accessors. As a field initializer it is set before the
        /// constructor body runs, and therefore before any subscription.
        /// </summary>
        private object objectLock = new object();
        #endregion

        /// <summary>
        /// Raised from the Count getter on whichever thread reads Count. AsyncListSource re-raises
        /// it through its synchronization context.
        /// </summary>
        public event EventHandler<EventArgs<int>> TotalCountChanged;
    }

    /// <summary>
    /// Carries a value together with a Handled flag; a handler can replace either one.
    /// </summary>
    public class ConvertItemEventArgs : EventArgs
    {
        public ConvertItemEventArgs(object value)
        {
            this.Value = value;
        }

        public virtual bool Handled { get; set; }

        public virtual object Value { get; set; }
    }
}
