using LANBEREX.Infrastructure.Interface.Services;
using Unity;

namespace LANBEREX.Infrastructure.Library.Entity
{
    /// <summary>
    /// Base of the entity translators that keep translated aggregates in the look-up cache. The
    /// container injects the cache service when the translator is built up; until then the
    /// pass-through cache is used, which keeps nothing.
    /// </summary>
    public abstract class BaseEntityTranslator
    {
        private ILookUpCacheService cacheService = new PassThroughCacheService();

        [Dependency]
        public ILookUpCacheService CacheService
        {
            get { return this.cacheService; }
            set { this.cacheService = value; }
        }
    }
}
