/*
 * Gives out typed views over named in-memory stores held in one concurrent dictionary. GetCache
 * finds or creates the store for a name and wraps it in a new LookUpCache each time, so the views
 * are throwaway while the store behind a name lives as long as this service. The type arguments
 * are not part of the key, so two views of one name with different TKey or TValue see the same
 * items. PurgeAll and GetStats walk every store created so far, and names are never removed.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace LANBEREX.Infrastructure.Library.Services
{
    /// <summary>
    /// In-memory look-up caches, one for each name: GetCache returns the same cache for the same
    /// name, so what one caller adds the others find. The process has one instance (Instance).
    /// </summary>
    public class LookUpCacheService : ILookUpCacheService
    {
        public static readonly LookUpCacheService Instance = new LookUpCacheService();

        /// <summary>
        /// Keyed by cache name with the default case-sensitive string comparison; a null name makes
        /// GetOrAdd throw ArgumentNullException.
        /// </summary>
        private readonly ConcurrentDictionary<string, CacheManager> caches = new ConcurrentDictionary<string, CacheManager>();

        public ICacheManager<TKey, TValue> GetCache<TKey, TValue>(string cacheName)
        {
            // Under a race GetOrAdd may run the factory more than once, but only one CacheManager
            // is stored and every caller gets that one.
            return new LookUpCache<TKey, TValue>(this.caches.GetOrAdd(cacheName, name => new CacheManager()));
        }

        public ICacheManager<TKey, TValue> GetPersistentCache<TKey, TValue>(string cacheName)
        {
            return GetCache<TKey, TValue>("persistent://" + cacheName);
        }

        public ICacheDependencyContext GetDependencyContext()
        {
            return new DependencyContext();
        }

        public void PurgeAll()
        {
            // Flush empties each store but leaves its name in the dictionary, so GetStats still
            // lists that name with a count of 0.
            foreach (var cache in this.caches.Values)
            {
                cache.Flush();
            }
        }

        public string GetStats()
        {
            // Gives one line per name, sorted by name. For example, stores "b" with 2 items and
            // "a" with 5 give "a: 5", a line break, then "b: 2". With no stores the result is an
            // empty string.
            return string.Join(Environment.NewLine, this.caches.OrderBy(c => c.Key).Select(c => c.Key + ": " + c.Value.Count));
        }

        private sealed class DependencyContext : ICacheDependencyContext
        {
            public void Dispose()
            {
            }
        }

        /// <summary>
        /// A typed view of one named cache; items are kept under their key's text.
        /// </summary>
        private sealed class LookUpCache<TKey, TValue> : ICacheManager<TKey, TValue>
        {
            private readonly CacheManager inner;

            public LookUpCache(CacheManager inner)
            {
                this.inner = inner;
            }

            public TValue this[TKey key]
            {
                get { return GetData(key); }
            }

            public void Add(TKey key, TValue value)
            {
                // Items are found by key.ToString(), so two keys with the same text reach one
                // item: the int 1 here and the string "1" through Add(string, object) are the same
                // entry. A null reference key throws NullReferenceException.
                this.inner.Add(key.ToString(), value);
            }

            public void Add(TKey key, TValue value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
            {
                this.inner.Add(key.ToString(), value, scavengingPriority, refreshAction, expirations);
            }

            public bool Contains(TKey key)
            {
                return this.inner.Contains(key.ToString());
            }

            public void Flush()
            {
                this.inner.Flush();
            }

            public TValue GetData(TKey key)
            {
                var value = this.inner.GetData(key.ToString());
                // A missing item, or one of another type, gives default(TValue). With TValue int,
                // a missing key and a stored 0 both return 0, so use Contains to tell them apart.
                return value is TValue ? (TValue)value : default(TValue);
            }

            public void Remove(TKey key)
            {
                this.inner.Remove(key.ToString());
            }

            public void Add(string key, object value)
            {
                this.inner.Add(key, value);
            }

            public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
            {
                this.inner.Add(key, value, scavengingPriority, refreshAction, expirations);
            }

            public bool Contains(string key)
            {
                return this.inner.Contains(key);
            }

            public int Count
            {
                get { return this.inner.Count; }
            }

            public object GetData(string key)
            {
                return this.inner.GetData(key);
            }

            public void Remove(string key)
            {
                this.inner.Remove(key);
            }

            public object this[string key]
            {
                get { return this.inner[key]; }
            }
        }
    }
}
