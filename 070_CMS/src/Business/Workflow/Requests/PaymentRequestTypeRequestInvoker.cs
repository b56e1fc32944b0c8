using System;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using IxmeVex.Jalravel.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Services are looked up on demand from the module's WorkItem so none are serialized with the
    /// invoker.
    /// </summary>
    [Serializable]
    public class PaymentRequestTypeRequestInvoker : IActivityRequestInvoker
    {
        private IActionCatalogService ActionCatalog
        {
            get { return Module.WorkItem.Services.Get<IActionCatalogService>(); }
        }
        private IIntegrationService IntegrationService
        {
            get { return Module.WorkItem.Services.Get<IIntegrationService>(); }
        }
        /// <summary>
        /// Resolved freshly on every access.
        /// </summary>
        private IAccountingClientService AccountingClientServices
        {
            get { return Module.WorkItem.Services.Get<IAccountingClientService>(); }
        }
    }
}
