/*
 * Searches upward from the given work item. For that work item and then each parent in turn, it
 * checks every workspace registered there and returns the first whose SmartParts contain the
 * object. It returns null when no workspace up to the root holds it.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Library.Services
{
    /// <summary>Finds the workspace that shows a SmartPart, among the work item's workspaces and its parents'.</summary>
    public class WorkspaceLocatorService : IWorkspaceLocatorService
    {
        public IWorkspace FindContainingWorkspace(WorkItem workItem, object smartPart)
        {
            for (WorkItem current = workItem; current != null; current = current.Parent)
            {
                foreach (IWorkspace workspace in current.Workspaces.FindByType<IWorkspace>())
                {
                    if (workspace.SmartParts.Contains(smartPart))
                    {
                        return workspace;
                    }
                }
            }
            return null;
        }
    }
}
