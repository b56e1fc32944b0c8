using System;
using Microsoft.Practices.CompositeUI;
using CMS.Ui.Util;
using IxmeVex.Jalravel.Interface.Services;
using CMS.Business.Workflow.Activities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Services are looked up on demand from the module's WorkItem.
    /// </summary>
    [Serializable]
    public class NewTimeEntryTypeRequestInvoker : IActivityRequestInvoker
    {
        /// <summary>
        /// Resolved on each access so the serialized invoker holds no service reference.
        /// </summary>
        private IActionCatalogService ActionCatalog
        {
            get { return Module.WorkItem.Services.Get<IActionCatalogService>(); }
        }
        private IIntegrationService IntegrationService
        {
            get { return Module.WorkItem.Services.Get<IIntegrationService>(); }
        }
    }
}
