/*
 * Changes a client's debtor plan from a workflow request. The source object's ID is mapped through
 * the "Client" mapping, and the client is loaded and translated. When a different plan is given, a
 * simple client update is saved with the client's other settings copied across. The method returns
 * true whether or not anything was saved.
 */
using System;
using System.Linq;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using IxmeVex.Jalravel.Interface.Services;
namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class UpdateDebtorPlanRequestInvoker : IActivityRequestInvoker
    {
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            var requestData = requestInfo.Data as DebtorPlanRequestData;

            long? evlalinID = IntegrationService.GetEvlaLinID("Client", requestInfo.SourceObject.ID);
            LANBEREX.Infrastructure.Domain.Client client = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(BusinessCoreService.GetClient(evlalinID.Value));
            // Nothing is saved when no plan is given, the client isn't found or the plan already
            // matches; for example, requesting plan 4 for a client already on plan 4 writes
            // nothing.
            if (requestData.DebtorPlanID != null && client != null && requestData.DebtorPlanID != client.DebtorPlanID)
            {
                LANBEREX.WebService.ServiceContracts.DataTypes.ClientUpdateSimpleAggregate clientData = new LANBEREX.WebService.ServiceContracts.DataTypes.ClientUpdateSimpleAggregate();
                clientData.ClientID = client.ClientID;
                clientData.DebtorPlanID = requestData.DebtorPlanID;
                clientData.RateSetID = client.RateSetID;
                clientData.BillingRateSetID = client.BillingRateSetID;
                clientData.DefaultPaymentTerm = client.DefaultPaymentTerm;
                clientData.CostCentreID = client.CostCentreID;
                clientData.InvoiceTemplateID = client.InvoiceTemplateID;
                // Stored label ids are re-parsed on ',' and '|' with empty pieces dropped so the
                // update keeps them; a blank or missing string sends null instead.
                clientData.LabelIDs = client.LabelIDs != null && !String.IsNullOrWhiteSpace(client.LabelIDs) ? client.LabelIDs.Split(',', '|').Where(l => !String.IsNullOrEmpty(l)).Select(lb => long.Parse(lb)).ToArray() : null;
                clientData.ACLGuid = client.ACLGuid;
                BusinessCoreService.SaveClientUpdate(clientData);
            }
            return true;
        }

        private IIntegrationService IntegrationService
        {
            get { return Module.WorkItem.Services.Get<IIntegrationService>(); }
        }

        private IBusinessCoreService BusinessCoreService
        {
            get { return Module.WorkItem.Services.Get<IBusinessCoreService>(); }
        }

        private IEntityTranslatorService EntityTranslatorService
        {
            get { return Module.WorkItem.Services.Get<IEntityTranslatorService>(); }
        }

    }
}
