// Stand-in for Enterprise Library's Caching block (Microsoft.Practices.EnterpriseLibrary.Caching):
// in-memory caches, one for each cache manager that the "cachingConfiguration" section names
// (<cachingConfiguration defaultCacheManager="..."><cacheManagers><add name="..."/>), whose items
// go when their absolute or sliding expiration has passed. No scavenging by priority: every item
// stays until it expires or is removed.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Caching.BackingStoreImplementations;
using Microsoft.Practices.EnterpriseLibrary.Caching.ExpirationPolicies;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority
    {
        Normal,
        High,
    }

    /// <summary>What to do when an item leaves the cache; the callers pass none, and none is called.</summary>
    public interface ICacheItemRefreshAction
    {
    }

    public interface ICacheItemExpiration
    {
        bool HasExpired();

        /// <summary>Told that the item was read.</summary>
        void Notify();
    }

    public interface ICacheManager
    {
        void Add(string key, object value);

        void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations);

        bool Contains(string key);

        int Count { get; }

        void Flush();

        /// <summary>The item's value, or null when there is none or it has expired.</summary>
        object GetData(string key);

        void Remove(string key);

        object this[string key] { get; }
    }

    public class CacheManager : ICacheManager
    {
        private readonly Dictionary<string, CacheEntry> entries = new Dictionary<string, CacheEntry>();

        public void Add(string key, object value)
        {
            Add(key, value, CacheItemPriority.Normal, null);
        }

        /// <summary>Adds or replaces the item.</summary>
        public void Add(string key, object value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations)
        {
            lock (entries)
            {
                ExpirationTask.RemoveExpired(entries);
                entries[key] = new CacheEntry(value, expirations ?? new ICacheItemExpiration[0]);
            }
        }

        public bool Contains(string key)
        {
            lock (entries)
            {
                ExpirationTask.RemoveExpired(entries);
                return entries.ContainsKey(key);
            }
        }

        public int Count
        {
            get
            {
                lock (entries)
                {
                    ExpirationTask.RemoveExpired(entries);
                    return entries.Count;
                }
            }
        }

        public void Flush()
        {
            lock (entries)
            {
                entries.Clear();
            }
        }

        public object GetData(string key)
        {
            lock (entries)
            {
                CacheEntry entry;
                if (!entries.TryGetValue(key, out entry))
                {
                    return null;
                }
                if (entry.HasExpired())
                {
                    entries.Remove(key);
                    return null;
                }
                entry.Touch();
                return entry.Value;
            }
        }

        public void Remove(string key)
        {
            lock (entries)
            {
                entries.Remove(key);
            }
        }

        public object this[string key]
        {
            get { return GetData(key); }
        }
    }

    public class CacheManagerFactory
    {
        /// <summary>One cache for each configured name, shared by every factory.</summary>
        private static readonly Dictionary<string, CacheManager> managers = new Dictionary<string, CacheManager>();

        private readonly IConfigurationSource configurationSource;

        public CacheManagerFactory(IConfigurationSource configurationSource)
        {
            this.configurationSource = configurationSource;
        }

        /// <summary>The cache that the settings' defaultCacheManager names.</summary>
        public CacheManager CreateDefault()
        {
            return Create(Settings().GetAttribute("defaultCacheManager"));
        }

        /// <summary>The cache of that name; throws when the settings name no such cache manager.</summary>
        public CacheManager Create(string name)
        {
            bool configured = Settings().SelectNodes("cacheManagers/add").OfType<XmlElement>().Any(e => e.GetAttribute("name") == name);
            if (!configured)
            {
                throw new ConfigurationErrorsException("No cache manager named '" + name + "' is configured.");
            }
            lock (managers)
            {
                CacheManager manager;
                if (!managers.TryGetValue(name, out manager))
                {
                    manager = new CacheManager();
                    managers.Add(name, manager);
                }
                return manager;
            }
        }

        private XmlElement Settings()
        {
            XmlElement settings = configurationSource.GetSection("cachingConfiguration") as XmlElement;
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The configuration has no 'cachingConfiguration' section.");
            }
            return settings;
        }
    }

    public static class SerializationUtility
    {
        /// <summary>The object in the binary serialization of the framework.</summary>
        public static byte[] ToBytes(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>Expires once the given time has passed from when it was made.</summary>
    public class AbsoluteTime : ICacheItemExpiration
    {
        private readonly DateTime expiresAt;

        public AbsoluteTime(TimeSpan timeFromNow)
        {
            expiresAt = DateTime.UtcNow + timeFromNow;
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow >= expiresAt;
        }

        public void Notify()
        {
        }
    }

    /// <summary>Expires once the given time has passed since the item was last read or added.</summary>
    public class SlidingTime : ICacheItemExpiration
    {
        private readonly TimeSpan itemSlidingExpiration;
        private DateTime lastUsed = DateTime.UtcNow;

        public SlidingTime(TimeSpan slidingExpiration)
        {
            itemSlidingExpiration = slidingExpiration;
        }

        public bool HasExpired()
        {
            return DateTime.UtcNow - lastUsed >= itemSlidingExpiration;
        }

        public void Notify()
        {
            lastUsed = DateTime.UtcNow;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.BackingStoreImplementations
{
    /// <summary>A stored item with its expirations.</summary>
    internal class CacheEntry
    {
        private readonly ICacheItemExpiration[] expirations;

        public CacheEntry(object value, ICacheItemExpiration[] expirations)
        {
            Value = value;
            this.expirations = expirations;
        }

        public object Value { get; private set; }

        public bool HasExpired()
        {
            return expirations.Any(e => e.HasExpired());
        }

        public void Touch()
        {
            foreach (ICacheItemExpiration expiration in expirations)
            {
                expiration.Notify();
            }
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.ExpirationPolicies
{
    internal static class ExpirationTask
    {
        /// <summary>Drops the expired items, so that they hold no memory and are not counted.</summary>
        public static void RemoveExpired(Dictionary<string, CacheEntry> entries)
        {
            foreach (string key in entries.Where(e => e.Value.HasExpired()).Select(e => e.Key).ToList())
            {
                entries.Remove(key);
            }
        }
    }
}
