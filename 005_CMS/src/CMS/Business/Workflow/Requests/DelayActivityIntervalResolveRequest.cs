/*
 * Packages a workflow request that asks for a delay activity's interval to be resolved. It carries
 * no input of its own. The argument-taking constructors pass identity, source object and user to
 * the base with the string data factory and set Data to an empty string; the shorter one supplies
 * the no-broadcast constants.
 */
using System;
using CMS.Business.User;
using CMS.Business.DataDriven;


using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DelayActivityIntervalResolveRequest : AActivityRequestInfo
    {
        

        #region Constructors

        /// <summary>
        /// Unlike the other constructors, this one leaves Data unassigned rather than empty.
        /// </summary>
        public DelayActivityIntervalResolveRequest()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DelayActivityIntervalResolveRequestInvoker, IxvoTor";
        }

        public DelayActivityIntervalResolveRequest(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo)
        {

        }

        public DelayActivityIntervalResolveRequest(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            this.Data = string.Empty;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DelayActivityIntervalResolveRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.delayresolverequest"; }
        }
        #endregion
    }
}
