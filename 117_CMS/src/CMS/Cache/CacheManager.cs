/*
 * Keeps one process-wide registry of ICacheManagement caches and clears them all on demand. Caches
 * join through Add (InfoCache.GetCache does this when it creates a cache). Reset first clears the
 * entity lookups and then resets each registered cache in turn.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Cache;
using CMS.Config;
using System.Runtime.Caching;


namespace CMS.Cache
{
    public class CacheManager
    {
        private static CacheManager INSTANCE = new CacheManager();

        public static CacheManager Instance
        {
            get
            {
                return INSTANCE;
            }
        }
        private List<ICacheManagement> caches = new List<ICacheManagement>();

        private CacheManager()
        {
        }

        public void Add(ICacheManagement cache)
        {
            this.caches.Add(cache);
        }

        public void Remove(ICacheManagement cache)
        {
            if (this.caches.Contains(cache))
            {
                this.caches.Remove(cache);
            }
        }

        public void Reset()
        {
            EntityUtil.ClearLookups();
            // The loop runs over a copy of the list, so a cache that adds or removes registrations
            // during its own Reset does not break it. A cache that throws is logged and the rest
            // are still reset.
            foreach (ICacheManagement cache in new List<ICacheManagement>(this.caches))
            {
                try
                {
                    cache.Reset();
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error(e);
                }
            }
        }
    }
}
