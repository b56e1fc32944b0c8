using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Defines the request asking the user to confirm stopping the workflow
    /// </summary>
    [Serializable]
    public class ConfirmStopRequestInfo : AActivityRequestInfo
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the ConfirmStopRequestInfo class
        /// </summary>
        public ConfirmStopRequestInfo()
        {
            // Served by the stop invoker, and its name must match that invoker's type and assembly
            // exactly. The data stays a plain string.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.StopActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Initializes a new instance of the ConfirmStopRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        public ConfirmStopRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo )
            : base( requestId, name, instanceId, sourceObject, userInfo, ActivityRequestDataStringFactory.Instance )
        {
            // No payload is needed. Empty string data keeps the default string factory usable.
            Data = string.Empty;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.StopActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region overrides

        /// <summary>
        /// Gets the model id of the request
        /// </summary>
        public override string ModelId
        {
            get { return "oe.stopactivityinfo"; }
        }

        #endregion
    }
}
