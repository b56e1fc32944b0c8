using System.Collections.Generic;

namespace CMS.Business
{
    /// <summary>
    /// One page of a larger collection
    /// </summary>
    public interface IPagedCollection<T>
    {
        /// <summary>
        /// Total counts the whole collection, not just the items on this page.
        /// </summary>
        int Total { get; }

        IEnumerable<T> Items { get; }
    }
}
