/*
 * Hands out typed caches by name, plain or persistent, plus a dependency context, purge-all and
 * statistics text.
 */
namespace LANBEREX.Infrastructure.Interface.Services
{
    public interface ILookUpCacheService
    {
        ICacheManager<TKey, TValue> GetCache<TKey, TValue>(string cacheName);

        ICacheManager<TKey, TValue> GetPersistentCache<TKey, TValue>(string cacheName);

        ICacheDependencyContext GetDependencyContext();

        void PurgeAll();

        string GetStats();
    }
}
