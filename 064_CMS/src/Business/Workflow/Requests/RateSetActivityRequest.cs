/*
 * Defines a rate set update request on AActivityRequestInfo, using ActivityRequestRateSetFactory
 * and a fixed ModelId. The full constructor stores three values in a RateSetRequestData: whether
 * the target is a client, the source object's ID and the chosen rate set ID.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class RateSetActivityRequest : AActivityRequestInfo
    {
        public RateSetActivityRequest()
        {
            dataFactory = ActivityRequestRateSetFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.RateSetRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public RateSetActivityRequest(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo
            , bool isClient, long? RateSetID)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            dataFactory = ActivityRequestRateSetFactory.Instance;
            // sourceObject.ID is dereferenced, so sourceObject cannot be null, while a null
            // RateSetID is kept as null.
            Data = new RateSetRequestData(isClient, sourceObject.ID, RateSetID);
        }

        public override string ModelId { get { return "c1.UpdateRateSet"; } }
    }
}
