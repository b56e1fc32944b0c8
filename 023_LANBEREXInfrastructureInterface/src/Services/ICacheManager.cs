/*
 * Typed layer over the Enterprise Library cache manager, with add, lookup, contains, remove and
 * flush keyed by TKey and returning TValue. The long Add overload also takes scavenging priority,
 * refresh action and expirations.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace LANBEREX.Infrastructure.Interface.Services
{
    public interface ICacheManager<TKey, TValue> : Microsoft.Practices.EnterpriseLibrary.Caching.ICacheManager
    {
        TValue this[TKey key]
        {
            get;
        }

        void Add(TKey key, TValue value);

        void Add(TKey key, TValue value, CacheItemPriority scavengingPriority, ICacheItemRefreshAction refreshAction, params ICacheItemExpiration[] expirations);

        bool Contains(TKey key);

        void Flush();

        TValue GetData(TKey key);

        void Remove(TKey key);
    }
}
