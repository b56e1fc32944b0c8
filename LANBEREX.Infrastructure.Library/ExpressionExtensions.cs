using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Query expression helpers: expanding nested expressions so Entity Framework can translate
    /// them, and running an expression on one object. Handed on to LinqKit.
    /// </summary>
    public static class ExpressionExtensions
    {
        public static IQueryable<T> AsExpandable<T>(this IQueryable<T> query)
        {
            return LinqKit.Core.Extensions.AsExpandable(query);
        }

        public static Expression<TDelegate> Expand<TDelegate>(this Expression<TDelegate> expression)
        {
            return LinqKit.ExtensionsCore.Expand(expression);
        }

        public static TResult Invoke<T, TResult>(this Expression<Func<T, TResult>> expression, T argument)
        {
            return LinqKit.ExtensionsCore.Invoke(expression, argument);
        }
    }

    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value under the key, or the type's default when the key is missing.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }
    }
}
