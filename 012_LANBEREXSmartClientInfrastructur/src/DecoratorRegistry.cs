/*
 * Supplies the work item and synchronization context to every decorator. Each decorator's
 * constructor calls Init on the static Instance, which sets the decorator's WorkItem, public or
 * not, and its SyncContext by reflection; a MissingMemberException from either step is ignored.
 * The static constructor creates Instance, whose own properties stay null until assigned.
 */
using System;
using System.Reflection;
using System.Threading;

using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public sealed class DecoratorRegistry {

        public SynchronizationContext SyncContext { get; set; }

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }


        public void Init(object decorator) {
            Type type = decorator.GetType();
            try {
                decorator.SetProperty("WorkItem", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, WorkItem); 
            } catch(MissingMemberException) {}
            try { 
                decorator.SetProperty("SyncContext", SyncContext);
            } catch (MissingMemberException) {}
        }


        public static DecoratorRegistry Instance { get; set; }

        static DecoratorRegistry() {
            Instance = new DecoratorRegistry();
        }
    }
}
