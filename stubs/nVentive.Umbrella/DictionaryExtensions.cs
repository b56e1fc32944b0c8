// Stand-in for nVentive.Umbrella.Extensions (nVentive Umbrella, no package served): the dictionary
// extension the iManage options tab calls.
using System;
using System.Collections.Generic;

namespace nVentive.Umbrella.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>Adds each pair in order; a key already present throws, as Add does.</summary>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            foreach (KeyValuePair<TKey, TValue> item in items)
            {
                dictionary.Add(item.Key, item.Value);
            }
        }
    }
}
