/*
 * Serializable pair of a total count and an item sequence. Both are set once in the constructor
 * and have private setters.
 */
using System;
using System.Collections.Generic;

namespace CMS.Business
{
  [Serializable]
  public class PagedCollection<T> : IPagedCollection<T>
  {
    public PagedCollection(int total, IEnumerable<T> items)
    {
      Total = total;
      Items = items;
    }
    public int Total { get; private set; }
    public IEnumerable<T> Items { get; private set; }
  }
}
