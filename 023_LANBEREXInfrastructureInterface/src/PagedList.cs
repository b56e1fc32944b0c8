/*
 * A data-contract page of results: a private List<T> of the page's items plus TotalCount,
 * PageIndex and PageSize, exposed as a fully mutable IList<T>. Every list member forwards straight
 * to the private list, so Count is the items held here while TotalCount is only what the
 * constructor or a setter put there. Only the list field and the three properties are data
 * members, so those four values are what the data contract serializer writes and reads.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// A page of results as the services return it: the items with the total count and the page
    /// index and size.
    /// </summary>
    [DataContract]
    public class PagedList<T> : IPagedList<T>
    {
        /// <summary>
        /// The only store of items. As a data member it is filled on deserialization even though no
        /// constructor runs then.
        /// </summary>
        [DataMember]
        private List<T> items;

        /// <summary>
        /// An empty page: no items, a total and index of 0, and PageInfo.AllRecords as the size.
        /// </summary>
        public PagedList()
            : this(new List<T>(), 0, 0, PageInfo.AllRecords)
        {
        }

        public PagedList(IEnumerable<T> items, int totalCount, int pageIndex, int pageSize)
        {
            // Copies the sequence, so later changes to the caller's collection do not reach this
            // page. A null sequence throws from the List<T> constructor.
            this.items = new List<T>(items);
            this.TotalCount = totalCount;
            this.PageIndex = pageIndex;
            this.PageSize = pageSize;
        }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public int PageIndex { get; set; }

        [DataMember]
        public int PageSize { get; set; }

        public T this[int index]
        {
            get { return this.items[index]; }
            set { this.items[index] = value; }
        }

        /// <summary>
        /// Adding or removing items changes Count but never TotalCount; the two are kept apart.
        /// </summary>
        public int Count
        {
            get { return this.items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            this.items.Add(item);
        }

        public void Clear()
        {
            this.items.Clear();
        }

        public bool Contains(T item)
        {
            return this.items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.items.CopyTo(array, arrayIndex);
        }

        public int IndexOf(T item)
        {
            return this.items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            this.items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            return this.items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            this.items.RemoveAt(index);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator reuses the generic one, so both walk the same list.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
