/*
 * A string-keyed cache of T over a MemoryCache with sliding expiration. The lifetime comes from
 * configuration or from the caller, and defaults to 3600 seconds. Keys are interned before every
 * lookup and store.
 */
using System;
using System.Linq;
using CMS.Business.Util;
using CMS.Config;
using System.Runtime.Caching;

namespace CMS.Cache
{
    public class StringKeyCache<T>
    {
        private MemoryCache stringCache;
        private CacheItemPolicy policy;
        // Cache for one hour by default

        public StringKeyCache() : this(CMSConfigurationSettings.GetConfigInt("cms.cache.ttl.sec." + ".string", 3600))
        {

        }
        private int timeToLive = 3600;

        public StringKeyCache(int timeToLive)
        {
            // Every instance uses the name "StringKeyCache", but each one constructs its own
            // MemoryCache, so instances share no entries.
            this.stringCache = new MemoryCache("StringKeyCache");

            this.timeToLive = timeToLive;

            this.policy = new CacheItemPolicy();
            this.policy.SlidingExpiration = TimeSpan.FromSeconds(this.timeToLive);
        }
        public T this[string key]
        {
            get
            {
                lock (this.stringCache)
                {
                    string keyStr = string.Intern(key);
                    // A missing or expired key returns default(T). For value types this means 0 or
                    // false cannot be told apart from an absent entry. A stored value of another
                    // type throws on the cast.
                    return this.stringCache.Contains(keyStr) ? (T)this.stringCache[string.Intern(key)] : default(T);
                }
            }
            set
            {
                this.stringCache.Set(string.Intern(key), value, this.policy);
            }
        }

        public bool ContainsKey(string key)
        {
            lock (this.stringCache)
            {
                return this.stringCache.Contains(string.Intern(key));
            }
        }
    }
}
