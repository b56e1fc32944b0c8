using System.Collections.Generic;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    /// <summary>
    /// The named actions of the client: the latest implementation registered for a name runs when the action
    /// is executed; an action with no implementation does nothing.
    /// </summary>
    public class ActionCatalogService : IActionCatalogService
    {
        private readonly Dictionary<string, ActionDelegate> implementations = new Dictionary<string, ActionDelegate>();

        public void Execute(string action, WorkItem context, object caller, object target)
        {
            ActionDelegate implementation;
            lock (implementations)
            {
                implementations.TryGetValue(action, out implementation);
            }
            if (implementation != null)
            {
                implementation(caller, target);
            }
        }

        public void RegisterActionImplementation(string action, ActionDelegate actionDelegate)
        {
            lock (implementations)
            {
                implementations[action] = actionDelegate;
            }
        }

        public void RemoveActionImplementation(string action)
        {
            lock (implementations)
            {
                implementations.Remove(action);
            }
        }
    }
}
