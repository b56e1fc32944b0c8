using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>A page of results converted item by item, keeping its paging.</summary>
    public static class PagedListBuilder
    {
        public static PagedList<TTarget> Build<TSource, TTarget>(this IPagedList<TSource> source, Func<TSource, TTarget> convert)
        {
            return new PagedList<TTarget>(source.Select(convert).ToList(), source.TotalCount, source.PageIndex, source.PageSize);
        }

        /// <summary>A page that a search found for the page info asked, converted item by item.</summary>
        public static PagedList<TTarget> Build<TSource, TTarget>(IPagedList<TSource> source, PageInfo page, Func<TSource, TTarget> convert)
        {
            return new PagedList<TTarget>(source.Select(convert).ToList(), source.TotalCount, page.PageIndex, page.PageSize);
        }

        /// <summary>The page of a whole list that the page info names, counted against the whole list.</summary>
        public static PagedList<T> Build<T>(IEnumerable<T> items, PageInfo page)
        {
            var all = items.ToList();
            var rows = page.PageSize == PageInfo.AllRecords ? all : all.Skip(page.PageIndex * page.PageSize).Take(page.PageSize).ToList();
            return new PagedList<T>(rows, all.Count, page.PageIndex, page.PageSize);
        }
    }

    /// <summary>All the results of a paged search, asked for page by page while they are read.</summary>
    public class PagedEnumerable<T> : IEnumerable<T>
    {
        public const int DefaultPageSize = 100;

        private readonly Func<PageInfo, IPagedList<T>> findPage;
        private readonly int pageSize;

        public PagedEnumerable(Func<PageInfo, IPagedList<T>> findPage) : this(findPage, DefaultPageSize) { }

        public PagedEnumerable(Func<PageInfo, IPagedList<T>> findPage, int pageSize)
        {
            this.findPage = findPage;
            this.pageSize = pageSize;
        }

        public IEnumerator<T> GetEnumerator()
        {
            int read = 0;
            for (int pageIndex = 0; ; pageIndex++)
            {
                IPagedList<T> page = findPage(new PageInfo(pageIndex, pageSize));
                int count = 0;
                foreach (T item in page)
                {
                    count++;
                    yield return item;
                }
                read += count;
                if (count == 0 || read >= page.TotalCount)
                {
                    yield break;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
