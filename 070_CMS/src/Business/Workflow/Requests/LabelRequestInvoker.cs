/*
 * Applies a client label request from a workflow activity. For a client-type request it maps the
 * source object's ID through the integration service's "Client" mapping, then loads and translates
 * that client. It then adds or removes the requested label ids against the client's stored
 * pipe-separated list and saves a simple client update that copies the client's other settings
 * unchanged. Any other label type returns false without loading or saving anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Business.Workflow.Activities;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using IxmeVex.Jalravel.Interface.Services;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class LabelRequestInvoker : IActivityRequestInvoker
    {
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            LabelRequestData lbl = requestInfo.Data as LabelRequestData;
            if (lbl.Type == (short)LANBEREX.Accounting.Interface.Constants.LabelType.Client)
            {
                // Maps the workflow source object to the client's ID in the other system; a null
                // result means the client is not mapped and nothing is saved.
                long? evlalinID = IntegrationService.GetEvlaLinID("Client", requestInfo.SourceObject.ID);
                if (!evlalinID.HasValue)
                {
                    return true;
                }

                LANBEREX.Infrastructure.Domain.Client client = EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Client>(BusinessCoreService.GetClient(evlalinID.Value));

                // Parses the stored ids, so "3|7||12" gives [3, 7, 12]; blank pieces are dropped,
                // only '|' separates, and a missing client or blank string gives an empty list.
                List<long> labels = client != null && client.LabelIDs != null && !String.IsNullOrWhiteSpace(client.LabelIDs) ? client.LabelIDs.Split('|').Where(l => !String.IsNullOrWhiteSpace(l)).Select(lb => long.Parse(lb)).ToList() : new List<long>();
                if (client != null)
                {
                    LANBEREX.WebService.ServiceContracts.DataTypes.ClientUpdateSimpleAggregate clientData = new LANBEREX.WebService.ServiceContracts.DataTypes.ClientUpdateSimpleAggregate();
                    clientData.ClientID = client.ClientID;
                    clientData.DebtorPlanID = client.DebtorPlanID;
                    clientData.RateSetID = client.RateSetID;
                    clientData.BillingRateSetID = client.BillingRateSetID;
                    clientData.DefaultPaymentTerm = client.DefaultPaymentTerm;
                    clientData.CostCentreID = client.CostCentreID;
                    clientData.InvoiceTemplateID = client.InvoiceTemplateID;
                    clientData.ACLGuid = client.ACLGuid;

                    // Add appends each requested id that isn't already present and keeps the
                    // stored order, so stored [3, 7] with request [7, 9] gives [3, 7, 9].
                    if (lbl.Action == (short)CMS.Ui.Workflow.Activities.LabelAction.Add)
                    {
                        foreach (long lb in lbl.Labels)
                        {
                            if (!labels.Contains(lb))
                            {
                                labels.Add(lb);
                            }
                        }
                        clientData.LabelIDs = labels.ToArray();
                    }
                    else if (lbl.Action == (short)CMS.Ui.Workflow.Activities.LabelAction.RemoveSelected)
                    {
                        // RemoveSelected drops each requested id that is present and ignores the
                        // rest, so [3, 7, 9] with request [7, 4] gives [3, 9].
                        foreach (long lb in lbl.Labels)
                        {
                            if (labels.Contains(lb))
                            {
                                labels.Remove(lb);
                            }
                        }
                        clientData.LabelIDs = labels.ToArray();

                    }
                    else
                    {
                        // Any other action sends null label ids in the update.
                        clientData.LabelIDs = null;
                    }


                    // The save runs for every action once the client was loaded, with the
                    // non-label fields taken from that client.
                    BusinessCoreService.SaveClientUpdate(clientData);
                }

                // True is returned even when the client could not be loaded, so the request counts
                // as handled with nothing saved.
                return true;
            }
            else
            {
                return false;
            }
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
