/*
 * Sets up a search activity request on top of AActivityRequestInfo. Both constructors pick the
 * same JSON factory, but only the parameterless one records the invoker type name. The full
 * constructor passes its arguments to the base and starts Data as a new, empty search data object.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class InfoTrackSearchActivityRequestInfo : AActivityRequestInfo
    {
        public InfoTrackSearchActivityRequestInfo()
        {
            dataFactory = ActivityRequestInfoTrackSearchFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.InfoTrackSearchTypeRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public InfoTrackSearchActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // Runs after the base constructor, so this factory replaces whatever dataFactory holds
            // once the base has finished.
            dataFactory = ActivityRequestInfoTrackSearchFactory.Instance;
            Data = new InfoTrackSearchRequestData();
        }

        public override string ModelId { get { return "c1.InfoTrackSearch"; } }
    }
}
