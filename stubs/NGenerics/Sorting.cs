// Stand-in for NGenerics.Sorting (NGenerics, no package served): the comparison sorter and its quick
// sort, which the accounting views use to sort their entry lists in place.
using System;
using System.Collections.Generic;

namespace NGenerics.Sorting
{
    /// <summary>Sorts a list in place by a comparison.</summary>
    public abstract class ComparisonSorter<T>
    {
        public void Sort(IList<T> list, Comparison<T> comparison)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            if (comparison == null)
            {
                throw new ArgumentNullException("comparison");
            }

            SortRange(list, 0, list.Count - 1, comparison);
        }

        protected abstract void SortRange(IList<T> list, int low, int high, Comparison<T> comparison);
    }

    /// <summary>In-place quick sort (not stable): equal items may change their order.</summary>
    public class QuickSorter<T> : ComparisonSorter<T>
    {
        protected override void SortRange(IList<T> list, int low, int high, Comparison<T> comparison)
        {
            while (low < high)
            {
                T pivot = list[low + (high - low) / 2];
                int i = low;
                int j = high;
                while (i <= j)
                {
                    while (comparison(list[i], pivot) < 0)
                    {
                        i++;
                    }

                    while (comparison(list[j], pivot) > 0)
                    {
                        j--;
                    }

                    if (i <= j)
                    {
                        if (i != j)
                        {
                            T item = list[i];
                            list[i] = list[j];
                            list[j] = item;
                        }

                        i++;
                        j--;
                    }
                }

                // Recurse into the smaller part and loop on the larger one.
                if (j - low < high - i)
                {
                    SortRange(list, low, j, comparison);
                    low = i;
                }
                else
                {
                    SortRange(list, i, high, comparison);
                    high = j;
                }
            }
        }
    }
}
