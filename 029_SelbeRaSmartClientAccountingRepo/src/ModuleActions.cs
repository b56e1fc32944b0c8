/*
 * Keeps the work item, action catalog and accounting service supplied by injection, and has a
 * helper that looks up the main workspace by name.
 */
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report
{
    public class ModuleActions
    {
        private IActionCatalogService actionCatalog;
        private IAccountingService accountingService;
        private WorkItem workItem;

        [InjectionConstructor]
        public ModuleActions([ServiceDependency] WorkItem workItem, [ServiceDependency] IActionCatalogService actionCatalog, [ServiceDependency] IAccountingService accountingService)
        {
            this.workItem = workItem;
            this.actionCatalog = actionCatalog;
            this.accountingService = accountingService;
        }

        /// <summary>
        /// Despite the name, nothing is activated here; the workspace is only returned after being
        /// found by name in this work item's workspaces.
        /// </summary>
        private IWorkspace ActivateMultitaskingView()
        {
            return workItem.Workspaces.Get("MainWorkspace");
        }

    }
}
