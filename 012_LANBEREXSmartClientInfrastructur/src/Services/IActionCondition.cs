/*
 * Decides whether a named action may run for a given work item, caller and target.
 */
using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface IActionCondition
    {
        bool CanExecute(string action, WorkItem context, object caller, object target);
    }
}
