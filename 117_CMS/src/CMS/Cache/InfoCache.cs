using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Util;
using CMS.Config;
using System.Runtime.Caching;

namespace CMS.Cache
{
    /// <summary>
    /// An InfoCache is cache of a particular type of Info object such as Mail, Letter,
    /// User, etc.
    /// The cache keys are the unique IDs of specific Info objects of a particular type.
    /// </summary>
    public class InfoCache : ICacheManagement
    {
        /**
        * Must sync CMSWeb cache with same key using SystemAlertEvents
        **/
        private int cacheForSeconds = 3600; // One hour
        private MemoryCache idToInstanceCache;
        private CacheItemPolicy policy;
        /// <summary>
        /// Static map of cache name to cache; access is synchronised on the map itself.
        /// </summary>
        private static Dictionary<string, InfoCache> cacheNameToCache = new Dictionary<string, InfoCache>();

        public static InfoCache GetCache(Type infoType)
        {
            // The TTL key is "cms.cache.ttl.sec." followed by the full type name, for example
            // "cms.cache.ttl.sec.CMS.Foo" (3600 if unset).
            return InfoCache.GetCache(infoType, CMSConfigurationSettings.GetConfigInt("cms.cache.ttl.sec." + infoType.ToString(), 3600));
        }

        public static InfoCache GetCache(Type infoType, int timeToLiveSeconds)
        {
            return InfoCache.GetCache(infoType.ToString(), timeToLiveSeconds);
        }

        public static InfoCache GetCache(string key, int timeToLiveSeconds)
        {
            lock ( cacheNameToCache )
            {
            if ( !cacheNameToCache.ContainsKey( key ) )
            {
                cacheNameToCache[ key ] = new InfoCache( timeToLiveSeconds, key );
                // Redundant with the constructor, but it also rebuilds the policy with the same
                // TTL.
                cacheNameToCache[ key ].TimeToLiveInSeconds = timeToLiveSeconds;

                // Registers the cache only once, when it is first created, so CacheManager.Reset
                // reaches it.
                CacheManager.Instance.Add( cacheNameToCache[ key ] );

                CMSLogger.Logger.Info(string.Format( "Created cache with TTL : {0}={1} seconds", key, timeToLiveSeconds ));
            }

            // A cached instance keeps its first TTL; later calls with another timeToLiveSeconds do
            // not change it.
            return cacheNameToCache[ key ];
            }
        }

        /// <summary>
        /// Constructs a InfoCache of a particular type.
        /// </summary>
        /// <param name="timeToLiveSeconds">Time to live for each cache item.</param>
        /// <param name="key">The name of the cache.</param>
        private InfoCache( int timeToLiveSeconds, string key)
        {
            // Each cache gets its own MemoryCache named after the key.
            this.idToInstanceCache = new MemoryCache(key);

            this.cacheForSeconds = timeToLiveSeconds;

            this.policy = new CacheItemPolicy();
            this.policy.SlidingExpiration = TimeSpan.FromSeconds(timeToLiveSeconds);
        }
        public int TimeToLiveInSeconds
        {
            get
            {
                return this.cacheForSeconds;
            }
            // Items already stored keep their old sliding expiration; only items set afterwards
            // use the new value.
            set
            {
                this.cacheForSeconds = value;

                this.policy = new CacheItemPolicy();
                this.policy.SlidingExpiration = TimeSpan.FromSeconds(value);
            }
        }

        public void Reset()
        {
            lock (this.idToInstanceCache)
            {
                // Removes every entry from the MemoryCache.
                foreach (string cacheKey in this.idToInstanceCache.Select(i => i.Key).ToList())
                {
                    this.idToInstanceCache.Remove(cacheKey);
                }
            }
        }
        /// <summary>
        /// Get or insert an item in the cache.
        /// </summary>
        /// <param name="id">The id to key the object</param>
        public IInfo this[int id]
        {
            get
            {
                return this.idToInstanceCache.Get(id.ToString()) as IInfo;
            }
            set
            {
                // Entries are keyed by the ID's string form, so int IDs and IInfo.ID share one key
                // space.
                this.idToInstanceCache.Set(id.ToString(), value, policy);
            }
        }

        public bool Contains(IInfo iInfo)
        {
            if (iInfo == null)
            {
                return false;
            }

            return this.idToInstanceCache.Contains(iInfo.ID.ToString());
        }

        public bool Contains(int id)
        {
            return this.idToInstanceCache.Contains(id.ToString());
        }

        /// <summary>
        /// Store a newly created or fetched IInfo object.
        /// </summary>
        /// <param name="iInfo"></param>
        public void Add(IInfo iInfo)
        {
            if (iInfo == null)
            {
                return;
            }

            this.idToInstanceCache.Set(iInfo.ID.ToString(), iInfo, policy);
        }

        public void Remove(IInfo iInfo)
        {
            if (iInfo == null)
            {
                return;
            }

            this.idToInstanceCache.Remove(iInfo.ID.ToString());
        }

        public void Remove(int id)
        {
            this.idToInstanceCache.Remove(id.ToString());
        }

        public ICollection Values
        {
            get
            {
                // Returns a snapshot list; later cache changes do not show up in it.
                return (from i in this.idToInstanceCache select i.Value).ToList();
            }
        }

        public ICollection Keys
        {
            get
            {
                return (from i in this.idToInstanceCache select i.Key).ToList();
            }
        }
    }
}
