/*
 * Describes a new lodgement activity request on AActivityRequestInfo: the data factory is
 * ActivityRequestLodgementFactory and ModelId is fixed. The full constructor hands its first seven
 * arguments and the string factory to the base. It then replaces dataFactory and builds a
 * LodgementRequestData from the thirteen text arguments.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Business.User;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class NewLodgementActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// The parameterless form sets the same factory as the full constructor below.
        /// </summary>
        public NewLodgementActivityRequestInfo()
        {
            dataFactory = ActivityRequestLodgementFactory.Instance;
            // Assembly-qualified type name in "type, assembly" form; it must match the invoker
            // class's actual namespace, name and assembly.
            activityRequestInvokerClassname =
                "CMS.Business.Workflow.Requests.NewLodgementRequestInvoker, IxmeVex.Workflow.UiLibrary";
        }

        public NewLodgementActivityRequestInfo(int requestId, string name, Guid instanceId,
            IDDInfoDescriptor sourceObject, bool broadcast,
            int broadcastId, IUserInfo userInfo, string narration, string amount, string from, string address, string receivedOn, string lodgementState, string lodgementType, string reason, string memo, string allocationMemo, string account, string date, string paymentMethod)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            dataFactory = ActivityRequestLodgementFactory.Instance;
            Data = new LodgementRequestData(narration, amount, from, address, receivedOn, lodgementState, lodgementType, reason, memo, allocationMemo, account, date, paymentMethod);
        }

        public override string ModelId { get { return "c1.newlodgement"; } }
    }
}
