/*
 * Counts a matter's billable disbursements. The local matter ID is mapped to its accounts ID, and
 * the accounting service is then queried with a billing-status filter. PluginInstance returns this
 * type.
 */
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Business.Plugin;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Jalravel.Interface.Services;
using System;

namespace IxmeVex.Jalravel.Service.Plugin
{
    public class DisbursementsPlugin : IDisbursementsPlugin
    {
        [ServiceDependency]
        public LANBEREX.WebService.ServiceContracts.IAccountingService AccountingService { get { return CMS.EvlaLin.UI.Module.WorkItem.Services.Get<LANBEREX.WebService.ServiceContracts.IAccountingService>(); } }

        [ServiceDependency]
        public IIntegrationService IntegrationService { get { return CMS.EvlaLin.UI.Module.WorkItem.Services.Get<IIntegrationService>(); } }

        public Type PluginInstance => typeof(DisbursementsPlugin);

        /// <summary>
        /// matterId is the local case ID, which is converted below before it is used in the search.
        /// </summary>
        public int GetBillableDisbursementsCount(int matterId)
        {
            var devId = IntegrationService.GetEvlaLinID("Matter", matterId);
            // Only disbursements with billing status Billable are counted, which are those not yet on
            // a bill.
            var criteria = new DisbursementSearchCriteria
            {
                MatterID = devId,
                BillingStatus = new[]
                {
                    LANBEREX.Accounting.Interface.Constants.BillingStatusType.Billable
                }
            };
            // The count is taken from the returned results, so it reflects whatever paging a
            // PageInfo created without arguments yields.
            var results = AccountingService.FindDisbursementsByCriteria(criteria, new LANBEREX.Infrastructure.Interface.PageInfo());

            return results.Count;
        }
    }
}
