/*
 * Packages a workflow request to create a call log entry. The subject goes to the base class in
 * the request-name position, and the message becomes the string data payload handled by
 * ActivityRequestDataStringFactory. Each constructor stores the assembly-qualified name of
 * CreateCallLogActivityRequestInvoker.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

using CMS.Business.Doc;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CreateCallLogActivityRequestInfo : AActivityRequestInfo
    {

        #region Constructors

        /// <summary>
        /// Leaves Data unassigned and sets no data factory, unlike the email and precedent
        /// requests.
        /// </summary>
        public CreateCallLogActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreateCallLogActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Subject and message pass through unchanged; only the broadcast pair is filled with the
        /// no-broadcast constants.
        /// </summary>
        public CreateCallLogActivityRequestInfo(int requestId, string subject, string message, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : this(requestId, subject, message, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo)
        {

        }

        public CreateCallLogActivityRequestInfo(int requestId, string subject, string message, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, subject, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            this.Data = message;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CreateCallLogActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.createcalllogreqinfo"; }
        }
        #endregion
    }
}
