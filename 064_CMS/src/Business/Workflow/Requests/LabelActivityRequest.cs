/*
 * Builds a label activity request on AActivityRequestInfo, with ActivityRequestLabelFactory as its
 * data factory and a fixed ModelId. The full constructor packs the source object's ID, the label
 * IDs, the action and the type into a LabelRequestData.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class LabelActivityRequest : AActivityRequestInfo
    {
        public LabelActivityRequest()
        {
            dataFactory = ActivityRequestLabelFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.LabelRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public LabelActivityRequest(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId
            , IUserInfo userInfo, long[] labels, short action, short type)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            dataFactory = ActivityRequestLabelFactory.Instance;
            // Reads sourceObject.ID, so sourceObject must not be null here; labels is stored as
            // given, not copied.
            Data = new LabelRequestData(sourceObject.ID, labels, action, type);
        }

        public override string ModelId { get { return "c1.Label"; } }
    }
}
