/*
 * Sets up a courts service claim request on AActivityRequestInfo with ActivityRequestCourtsFactory
 * and a fixed ModelId. The full constructor passes its arguments to the base and starts Data as an
 * empty CourtsRequestData with null IDs and a zero Duration.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow.Requests
{

    [Serializable]
    public class ScottishCourtsServiceClaimActivityRequestInfo : AActivityRequestInfo
    {
        public ScottishCourtsServiceClaimActivityRequestInfo()
        {
            dataFactory = ActivityRequestCourtsFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ScottishCourtsServiceTypeRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public ScottishCourtsServiceClaimActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // Assigned after the base constructor has run, so this courts factory is what
            // dataFactory ends up holding.
            dataFactory = ActivityRequestCourtsFactory.Instance;
            Data = new CourtsRequestData();
        }

        public override string ModelId { get { return "c1.newCourts"; } }
    }
}
