using System;
using System.Collections.Generic;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// ForEach for any sequence, as List&lt;T&gt; has it.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }
    }
}
