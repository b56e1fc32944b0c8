/*
 * A cache service that caches nothing, so every lookup misses and the caller has to use its own
 * source. Both cache factories return a fresh PassThroughCacheManager on each call and ignore
 * cacheName. That manager discards every Add, reports Contains as false and Count as zero, and
 * answers every read with default(TValue) or null.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.ExpirationPolicies;
using Microsoft.Practices.EnterpriseLibrary.Caching.BackingStoreImplementations;
using System.Collections.Concurrent;

namespace LANBEREX.Infrastructure.Interface.Services
{
    public class PassThroughCacheService : ILookUpCacheService
    {
        /// <summary>
        /// Implements both the generic and the Enterprise Library ICacheManager, so it can stand in
        /// where either is expected; the members taking string keys and object values match the
        /// library interface.
        /// </summary>
        class PassThroughCacheManager<TKey, TValue> : ICacheManager<TKey, TValue>, Microsoft.Practices.EnterpriseLibrary.Caching.ICacheManager
        {
            public TValue this[TKey key]
            {
                get
                {
                    // Returns default(TValue), which is null for reference types and zero or false
                    // for value types, so callers cannot tell a miss from a stored default.
                    return default(TValue);
                }
            }

            public void Add(TKey key, TValue value)
            {
                
            }

            public void Add(TKey key, TValue value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
            {
                
            }

            public bool Contains(TKey key)
            {
                return false;
            }

            public void Flush()
            {
                
            }

            public TValue GetData(TKey key)
            {
                return default(TValue);
            }

            public void Remove(TKey key)
            {
                
            }

            public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
            {

            }

            public void Add(string key, object value)
            {

            }

            public bool Contains(string key)
            {
                return false;
            }

            public int Count
            {
                get
                {
                    return 0;
                }
            }

            public object GetData(string key)
            {
                return null;
            }

            public void Remove(string key)
            {

            }

            public object this[string key]
            {
                get
                {
                    return null;
                }
            }
        }

        // Non-persistent cache entity
        public ICacheManager<TKey, TValue> GetCache<TKey, TValue>(string cacheName)
        {
            return new PassThroughCacheManager<TKey, TValue>();
        }

        /// <summary>
        /// Returns null, so callers must check the result before using the context.
        /// </summary>
        public ICacheDependencyContext GetDependencyContext()
        {
            return null;
        }

        public void PurgeAll()
        {
            
        }

        /// <summary>
        /// An empty string, since no statistics are kept.
        /// </summary>
        public string GetStats()
        {
            return "";
        }
        
        /// <summary>
        /// Persistent and non-persistent caches behave the same here: each call returns a new
        /// manager that stores nothing.
        /// </summary>
        public ICacheManager<TKey, TValue> GetPersistentCache<TKey, TValue>(string cacheName)
        {
            return new PassThroughCacheManager<TKey, TValue>();
        }
    }
}
