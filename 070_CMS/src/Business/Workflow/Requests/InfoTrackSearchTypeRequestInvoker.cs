/*
 * Exposes lookups for the integration, search provider registry and search request services. Each
 * one is resolved from the module work item's service collection on every access rather than kept
 * in a field, so the serializable object holds no service reference.
 */
using System;
using LANBEREX.WebService.ServiceContracts;
using Common.Logging;
using IxmeVex.Jalravel.Interface;
using IxmeVex.Jalravel.Interface.Services;
using Microsoft.Practices.CompositeUI;
using CommonDomain = CMS.Infrastucture.Domain.Common;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class InfoTrackSearchTypeRequestInvoker : IActivityRequestInvoker
    {

        private IIntegrationService IntegrationService
        {
            get { return Module.WorkItem.Services.Get<IIntegrationService>(); }
        }

        private ISearchProviderRegistry ProviderRegistry
        {
            get { return Module.WorkItem.Services.Get<ISearchProviderRegistry>(); }
        }

        private ISearchRequestService RequestService
        {
            get { return Module.WorkItem.Services.Get<ISearchRequestService>(); }
        }
    }
}
