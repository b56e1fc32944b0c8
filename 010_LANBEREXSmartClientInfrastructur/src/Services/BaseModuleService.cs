using System.Threading;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.Caching;

namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    /// <summary>
    /// The base of a module's client services: each keeps what it fetched from the server in
    /// caches of its own, made here; it translates the server's aggregates, reads the user's
    /// configuration, and updates what it handed out on the thread that created it.
    /// </summary>
    public abstract class BaseModuleService
    {
        protected BaseModuleService()
        {
            SyncContext = SynchronizationContext.Current ?? new SynchronizationContext();
        }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        /// <summary>The context of the thread that created the service (the user interface's).</summary>
        protected SynchronizationContext SyncContext { get; private set; }

        /// <summary>The signed-in user.</summary>
        protected BDIdentity Identity
        {
            get { return BDIdentity.GetCurrent(); }
        }

        /// <summary>A new in-memory cache, held by this service alone.</summary>
        protected ICacheManager CreateCache()
        {
            return new CacheManager();
        }

        /// <summary>Where a service loads what it keeps ahead of its first use.</summary>
        protected virtual void PreloadAync()
        {
        }
    }
}
