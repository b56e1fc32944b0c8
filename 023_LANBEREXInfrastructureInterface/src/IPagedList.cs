using System.Collections.Generic;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// One page of a larger result: the items of the page, the total number of items and where
    /// the page stands.
    /// </summary>
    public interface IPagedList<T> : IList<T>
    {
        int TotalCount { get; }

        int PageIndex { get; }

        int PageSize { get; }
    }
}
