/*
 * Applies a rate set request to either the client or the matter behind the workflow source object.
 * For a client, it maps the source ID through "Client", loads and translates the client, and saves
 * a simple client update that carries the new rate set and copies the other settings. For a
 * matter, it maps the ID through "Matter", loads the accounting matter and saves it with the new
 * rate set. Every path that completes returns true.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Common.Logging;
using IxmeVex.Jalravel.Interface.Services;
using Microsoft.Practices.CompositeUI;
using CMS.Business.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class RateSetRequestInvoker : IActivityRequestInvoker
    {
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            RateSetRequestData rdata = requestInfo.Data as RateSetRequestData;
            if (rdata.IsClient)
            {
                long? evlalinID = IntegrationService.GetEvlaLinID("Client", requestInfo.SourceObject.ID);
                LANBEREX.Infrastructure.Domain.Client client = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(BusinessCoreService.GetClient(evlalinID.Value));

                // The client is saved only when a rate set is given, the client was found and the
                // value differs from the current one, so repeating the same request writes
                // nothing.
                if (rdata.RateSetID != null && client != null && rdata.RateSetID != client.RateSetID)
                {
                    LANBEREX.WebService.ServiceContracts.DataTypes.ClientUpdateSimpleAggregate clientData = new LANBEREX.WebService.ServiceContracts.DataTypes.ClientUpdateSimpleAggregate();
                    clientData.ClientID = client.ClientID;
                    clientData.RateSetID = rdata.RateSetID;
                    clientData.DebtorPlanID = client.DebtorPlanID;
                    clientData.BillingRateSetID = client.BillingRateSetID;
                    clientData.DefaultPaymentTerm = client.DefaultPaymentTerm;
                    clientData.CostCentreID = client.CostCentreID;
                    clientData.InvoiceTemplateID = client.InvoiceTemplateID;
                    // Stored label ids are re-sent after splitting on both ',' and '|' and
                    // dropping empty pieces, so "3,7|12" gives [3, 7, 12]; a blank or missing
                    // string sends null.
                    clientData.LabelIDs = client.LabelIDs != null && !String.IsNullOrWhiteSpace(client.LabelIDs) ? client.LabelIDs.Split(',', '|').Where(l => !String.IsNullOrEmpty(l)).Select(lb => long.Parse(lb)).ToArray() : null;
                    clientData.ACLGuid = client.ACLGuid;
                    BusinessCoreService.SaveClientUpdate(clientData);
                }
            }
            else
            {
                long? clickID = IntegrationService.GetEvlaLinID("Matter", requestInfo.SourceObject.ID);
                LANBEREX.Infrastructure.Domain.AccountingMatter accMatter = AccountingService.GetAccountingMatter(clickID.Value);
                if (accMatter != null)
                {
                    // Unlike the client branch, the matter is saved whenever it is found, even if
                    // the rate set is null or unchanged, so a null value is written as given.
                    accMatter.RateSetID = rdata.RateSetID;
                    AccountingService.SaveAccountingMatter(accMatter);
                }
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

        private IAccountingService AccountingService
        {
            get { return Module.WorkItem.Services.Get<IAccountingService>(); }
        }
    }
}
