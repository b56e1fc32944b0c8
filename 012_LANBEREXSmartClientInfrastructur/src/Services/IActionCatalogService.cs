using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    /// <summary>
    /// The catalog of named actions ("O:Module.Action"): a module registers the implementation of an action,
    /// any part of the client executes it by name for a caller and a target.
    /// </summary>
    public interface IActionCatalogService
    {
        void Execute(string action, WorkItem context, object caller, object target);

        void RegisterActionImplementation(string action, ActionDelegate actionDelegate);

        void RemoveActionImplementation(string action);
    }
}
