/*
 * Models a payment request activity on AActivityRequestInfo, with
 * ActivityRequestPaymentRequestFactory as its data factory and a fixed ModelId. The full
 * constructor sends the shared request arguments to the base. It then builds a PaymentRequestData
 * from the payment details, including attachment storage IDs and file names passed as lists.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using System.Collections.Generic;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class PaymentRequestActivityRequestInfo : AActivityRequestInfo
    {
        public PaymentRequestActivityRequestInfo()
        {
            dataFactory = ActivityRequestPaymentRequestFactory.Instance;
            // Names the invoker by assembly-qualified type text; only the parameterless
            // constructor in this class sets it.
            activityRequestInvokerClassname =
                "CMS.Business.Workflow.Requests.PaymentRequestTypeRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public PaymentRequestActivityRequestInfo(int requestId, string name, Guid instanceId,
            IDDInfoDescriptor sourceObject, bool broadcast,
            int broadcastId, IUserInfo userInfo, bool taxInclusive, string taxCode, PaymentRequestTypeAggregate requisitionType
            , string address, decimal amount, DateTime requiredOn, bool holdUntilReleased, string beingFor, string paymentTo, string attachmentCollection
            , PaymentMethodAggregate paymentMethod, List<string> collectionStorageIds, List<string> collectionFilenames, ApproverAggregate approver)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            dataFactory = ActivityRequestPaymentRequestFactory.Instance;
            // The lists are handed over by reference, so later changes by the caller to
            // collectionStorageIds or collectionFilenames show up in Data.
            Data = new PaymentRequestData(taxInclusive, taxCode, requisitionType, address, amount, requiredOn, holdUntilReleased, beingFor, paymentTo, attachmentCollection
                , paymentMethod, collectionStorageIds, collectionFilenames, approver);
        }

        public override string ModelId { get { return "c1.PaymentRequest"; } }
    }
}
