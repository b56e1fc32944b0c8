/*
 * Keeps the service descriptors registered in this client and answers queries by service name.
 * Each registration is announced on the global ServerDiscoveryServerFound topic. Queries read a
 * copy taken under the lock, so callbacks and the announcement run without it held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.ObjectBuilder;

namespace LANBEREX.SmartClient.Infrastructure.Module.Services
{
    /// <summary>
    /// The servers this client knows of, which the sign-in form offers: each one registered is announced as found
    /// ("ServerDiscoveryServerFound"); a query finds those registered under its service name.
    /// </summary>
    public class ServiceRegistryService : IServiceRegistryService
    {
        private readonly WorkItem workItem;
        private readonly List<ServiceDescriptor> services = new List<ServiceDescriptor>();

        [InjectionConstructor]
        public ServiceRegistryService([ServiceDependency] WorkItem workItem)
        {
            this.workItem = workItem;
        }

        public void RegisterService(ServiceDescriptor descriptor)
        {
            lock (services)
            {
                // Duplicates are kept; a second registration of the same server is stored and
                // announced again.
                services.Add(descriptor);
            }
            // Fired after the lock is released, so handlers can query this registry without
            // blocking.
            workItem.EventTopics["event://LANBEREX.SmartClient.Infrastructure/ServerDiscoveryServerFound"].Fire(this, new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<ServiceDescriptor>(descriptor), null, PublicationScope.Global);
        }

        public void LocateService(ServiceQuery query, Action<ServiceDescriptor> onServiceFound, TimeSpan timeout)
        {
            // Runs synchronously: every match is passed to the callback on the caller's thread
            // before this returns.
            foreach (ServiceDescriptor found in Find(query))
            {
                onServiceFound(found);
            }
        }

        public ServiceDescriptor FindService(ServiceQuery query)
        {
            // The earliest registered match, or null when there is none.
            return Find(query).FirstOrDefault();
        }

        private ServiceDescriptor[] Find(ServiceQuery query)
        {
            lock (services)
            {
                // An exact, case-sensitive match on the name.
                return services.Where(s => s.ServiceName == query.ServiceName).ToArray();
            }
        }
    }
}
