/*
 * Counts a matter's pending work-item entries. The local matter ID is mapped to its accounts ID,
 * and entries with Pending status are then fetched from the accounting service and counted.
 * PluginInstance returns this type.
 */
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Business.Plugin;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Jalravel.Interface.Services;
using System;

namespace IxmeVex.Jalravel.Service.Plugin
{
    public class WorkItemEntriesPlugin : IWorkItemEntriesPlugin
    {
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get { return CMS.EvlaLin.UI.Module.WorkItem.Services.Get<LANBEREX.WebService.ServiceContracts.IAccountingService>(); } }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get { return CMS.EvlaLin.UI.Module.WorkItem.Services.Get<IIntegrationService>(); } }

        public Type PluginInstance => typeof(WorkItemEntriesPlugin);

        public int GetPendingWorkItemEntriesCount(int matterId)
        {
            var devId = IntegrationService.GetEvlaLinID("Matter", matterId);
            var criteria = new WorkItemEntrySearchCriteria
            {
                MatterID = devId,
                WorkItemStatus = LANBEREX.Accounting.Interface.Constants.WorkItemStatusType.Pending
            };
            var results = AccountingService.FindWorkItemEntries(criteria);

            // The count comes from the WorkItemEntries collection inside the result, whereas the
            // disbursement search result is counted directly.
            return results.WorkItemEntries.Count;
        }
    }
}
