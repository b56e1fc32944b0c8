using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CMS.Aus.Library
{
    /// <summary>
    /// A binding list that shows each item of a source list through a wrapper: fromFn wraps a source
    /// item, toFn unwraps it. Adding, replacing, removing and clearing items write through to the
    /// source list, so the source always holds the unwrapped items in the list's order.
    /// </summary>
    public class DecoratedBindingList<TInner, TOuter> : BindingList<TOuter>
    {
        private readonly IList<TInner> source;
        private readonly Func<TOuter, TInner> toFn;

        public DecoratedBindingList(IList<TInner> source, Func<TInner, TOuter> fromFn, Func<TOuter, TInner> toFn)
            : base(source.Select(fromFn).ToList())
        {
            this.source = source;
            this.toFn = toFn;
        }

        protected override void InsertItem(int index, TOuter item)
        {
            source.Insert(index, toFn(item));
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, TOuter item)
        {
            source[index] = toFn(item);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            source.RemoveAt(index);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            source.Clear();
            base.ClearItems();
        }
    }
}
