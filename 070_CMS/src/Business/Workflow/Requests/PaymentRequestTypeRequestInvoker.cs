/*
 * Turns a payment requisition request into the accounting payment request prompt. The target is
 * filled from the request, with fixed fallbacks wherever nested data or its ids are missing. The
 * matter id is taken from the request, or else mapped from the case, and the prompt then runs
 * through the action catalog. Once Execute returns, the method sets Result to true and returns
 * true.
 */
using System;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.Data;
using IxmeVex.Jalravel.Interface.Services;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class PaymentRequestTypeRequestInvoker : IActivityRequestInvoker
    {
        /// <summary>
        /// Opens the accounting payment requisition prompt filled from the request, as the activity's
        /// direct path fills its target (the same fallbacks for method, cheque type, tax code, approver
        /// and requisition type), with the matter mapped to its accounting id.
        /// </summary>
        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            PaymentRequestData request = requestInfo.Data as PaymentRequestData;
            if (request == null)
                return false;

            var target = new PaymentRequestPromptTarget
            {
                Amount = request.Amount,
                Address = request.Address,
                PaymentTo = request.PaymentTo,
                BeingFor = request.BeingFor,
                RequiredOn = request.RequiredOn,
                TaxInclusive = request.TaxInclusive,
                HoldUntilReleased = request.HoldUntilReleased,
                TaxCode = request.TaxCode ?? "N-T",
                CollectionStorageIds = request.CollectionStorageIds,
                CollectionFilenames = request.CollectionFilenames,
                PaymentMethod = (PaymentMethodType)(request.Paymentmethod == null ? 0 : request.Paymentmethod.PaymentMethodID ?? 0),
                PaymentChequeType = (ChequeType)(request.Paymentmethod == null ? 1 : request.Paymentmethod.PaymentChequeMethodID ?? 1),
                ApproverType = (ChequeRequisitionApprover)(request.Approver == null ? 3 : request.Approver.ApproverTypeID ?? 3),
                ApproverUserID = request.Approver == null ? -1 : request.Approver.ApproverUserID ?? -1,
                ApproverUserName = request.Approver == null ? "" : request.Approver.ApproverUserName ?? "",
                RequisitionType = new ChequeRequisitionTypeInfo
                {
                    DisplayName = request.RequisitionType == null ? null : request.RequisitionType.PaymentRequestTypeName,
                    InternalValue = request.RequisitionType == null || request.RequisitionType.PaymentRequestTypeID == null ? 1 : request.RequisitionType.PaymentRequestTypeID
                }
            };
            int? caseId = request.CaseID ?? (requestInfo.SourceObject == null ? null : requestInfo.SourceObject.ID);
            // An explicit matter id is used as is, without mapping; otherwise the case id goes
            // through the "Matter" mapping, and with no case id the matter stays null.
            target.MatterID = request.MatterID ?? (caseId == null ? null : IntegrationService.GetEvlaLinID("Matter", caseId.Value));

            ActionCatalog.Execute("O:Accounting.CreatePaymentRequestPrompt", Module.WorkItem, this, target);

            requestInfo.Result = true;
            return true;
        }

        /// <summary>
        /// Resolved from the module work item on every access.
        /// </summary>
        private IActionCatalogService ActionCatalog
        {
            get { return Module.WorkItem.Services.Get<IActionCatalogService>(); }
        }
        private IIntegrationService IntegrationService
        {
            get { return Module.WorkItem.Services.Get<IIntegrationService>(); }
        }
        private IAccountingClientService AccountingClientServices
        {
            get { return Module.WorkItem.Services.Get<IAccountingClientService>(); }
        }
    }
}
