/*
 * Caches data-driven one-to-many entities in one MemoryCache per model id, with each entry keyed
 * by the entity ID as a string. Get and Decache take the dictionary lock and read or remove that
 * one key, and do nothing for an unknown model id. The private storing path sets an entry with a
 * configured sliding expiry. It then walks every cached entity and swaps in the new instance
 * wherever an attribute, or a nested collection item at any depth, has the same ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Util;
using System.Runtime.Caching;
using CMS.Config;

namespace CMS.Business.DataDriven.RENBELIX
{
    internal class DataDrivenEntityCache
    {
        /// <summary>
        /// Model ids match case-insensitively, so "Person" and "person" share one MemoryCache.
        /// </summary>
        private Dictionary<string, MemoryCache> cache = new Dictionary<string, MemoryCache>(StringComparer.OrdinalIgnoreCase);

        public DataDrivenEntityCache() { }

        public void Encache(IDataDrivenOneToManyInfo info)
        {
        }

        private void _Encache(IDataDrivenOneToManyInfo info)
        {
            lock (cache)
            {
                if (!cache.ContainsKey(info.ModelId))
                {
                    cache[info.ModelId] =
                        new MemoryCache(info.ModelId);
                }
                MemoryCache ch = cache[info.ModelId];

                // Expiry comes from cms.cache.ttl.sec. plus the model id, such as
                // cms.cache.ttl.sec.person, and defaults to 3600 seconds. Because it is sliding,
                // each read restarts it.
                int ttl = CMSConfigurationSettings.GetConfigInt(
                    string.Format("{0}{1}", "cms.cache.ttl.sec.", info.ModelId),
                    3600
                    );
                ch.Set(info.ID.ToString(),
                    info, new CacheItemPolicy()
                    {
                        SlidingExpiration = TimeSpan.FromSeconds(ttl)
                    });

                // The walk runs under the lock and includes the entry just stored. Only IDs are
                // compared, so references with the same ID are replaced whatever their model.
                foreach (string key in cache.Keys)
                {
                    foreach (IDataDrivenOneToManyInfo attClient in from kvp in cache[key]
                                                                   where kvp.Value is IDataDrivenOneToManyInfo
                                                                   select kvp.Value as IDataDrivenOneToManyInfo)
                    {
                        for (int index = 0; index < attClient.Attributes.Count; index++)
                        {
                            IDataDrivenAttribute attribute = attClient.Attributes[index];
                            if (attClient.Attributes[index].Value is IDataDrivenOneToManyInfo)
                            {
                                UpdateAttribute(ref attribute, info);
                            }
                            else if (attribute.Value is OneToManyCollection)
                            {
                                UpdateCollection(ref attribute, info);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets Value on the attribute object taken from the owner's list, so the owner now points
        /// at the new instance.
        /// </summary>
        private void UpdateAttribute(ref IDataDrivenAttribute attribute, IDataDrivenOneToManyInfo info)
        {
            if (attribute.Value is IDataDrivenOneToManyInfo &&
                                (attribute.Value as IDataDrivenOneToManyInfo).ID == info.ID)
            {
                attribute.Value = info;
            }
        }

        /// <summary>
        /// A matching item is replaced in its slot and not searched further, while other items are
        /// searched recursively. With items of ID 5 and 7 and a new ID 5, slot 0 is replaced and
        /// only item 7 is descended into.
        /// </summary>
        private void UpdateCollection(ref IDataDrivenAttribute attribute, IDataDrivenOneToManyInfo info)
        {
            OneToManyCollection collection = attribute.Value as OneToManyCollection;

            for (int i = 0; i < collection.Count; i++)
            {
                if (collection[i].ID == info.ID)
                {
                    collection[i] = info;
                }
                else
                {
                    for (int j = 0; j < collection[i].Attributes.Count; j++)
                    {
                        IDataDrivenAttribute iddattribute = collection[i].Attributes[j];

                        if (iddattribute.Value is IDataDrivenOneToManyInfo)
                        {
                            UpdateAttribute(ref iddattribute, info);
                        }
                        else if (iddattribute.Value is OneToManyCollection)
                        {
                            UpdateCollection(ref iddattribute, info);
                        }
                    }
                }
            }
        }

        public void Decache(string modelId, int id)
        {
            lock (cache)
            {
                if (!cache.ContainsKey(modelId))
                {
                    return;
                }
                MemoryCache ch = cache[modelId];
                ch.Remove(id.ToString());
            }
        }

        /// <summary>
        /// Returns null for an unknown model, a missing or expired key, or an entry of another
        /// type.
        /// </summary>
        public IDataDrivenOneToManyInfo Get(string modelid, int id)
        {
            lock (cache)
            {
                if (!cache.ContainsKey(modelid))
                {
                    return null;
                }
                MemoryCache ch = cache[modelid];
                return ch.Get(id.ToString()) as IDataDrivenOneToManyInfo;
            }
        }
    }
}
