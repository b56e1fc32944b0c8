/*
 * Packages a workflow request to get the users for feedback. No payload is set. The constructors
 * only pass identity, source object, user and broadcast settings to the base with the string data
 * factory, and record GetFeedbackUsersActivityRequestInvoker.
 */
using System;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class GetFeedbackUsersActivityRequestInfo : AActivityRequestInfo
    {

        #region Constructors

        public GetFeedbackUsersActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetFeedbackUsersActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Supplies NO_BROADCAST and NO_BROADCAST_ID and forwards to the broadcast constructor.
        /// </summary>
        public GetFeedbackUsersActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo)
        {

        }

        /// <summary>
        /// Unlike the two other feedback requests, this one uses the base overload with broadcast
        /// arguments.
        /// </summary>
        public GetFeedbackUsersActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {

            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetFeedbackUsersActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.getfeedbackusers"; }
        }
        #endregion
    }
}
