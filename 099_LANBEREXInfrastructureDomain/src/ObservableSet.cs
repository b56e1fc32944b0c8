using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// Collection of related entities that holds each item once and raises CollectionChanged when
    /// it changes; used for the entities' navigation collections.
    /// </summary>
    public class ObservableSet<T> : ObservableCollection<T>
    {
        public ObservableSet()
        {
        }

        public ObservableSet(IEnumerable<T> items)
        {
            this.AddRange(items);
        }

        /// <summary>
        /// Adds each item that is not already in the set.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Replaces the content of the set with the given items.
        /// </summary>
        public void Assign(IEnumerable<T> items)
        {
            var newItems = items.ToList();
            this.Clear();
            this.AddRange(newItems);
        }

        protected override void InsertItem(int index, T item)
        {
            if (this.Contains(item))
            {
                return;
            }

            base.InsertItem(index, item);
        }
    }
}
