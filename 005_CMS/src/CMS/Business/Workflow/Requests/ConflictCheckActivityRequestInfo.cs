using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Defines the request to run a conflict check within a folder
    /// </summary>
    [Serializable]
    public class ConflictCheckActivityRequestInfo : AActivityRequestInfo
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the ConflictCheckActivityRequestInfo class
        /// </summary>
        public ConflictCheckActivityRequestInfo()
        {
            // Data is left as the base empty string until a folder is supplied.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ConflictCheckActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Initializes a new instance of the ConflictCheckActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="subject">The name of the request</param>
        /// <param name="folder">The name of the folder to conduct the search in</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        public ConflictCheckActivityRequestInfo( int requestId, string subject, string folder, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo )
            : this( requestId, subject, folder, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo )
        {
        }

        /// <summary>
        /// Initializes a new instance of the ConflictCheckActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="subject">The name of the request</param>
        /// <param name="folder">The name of the folder to conduct the search on</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="broadcast">true if the result of the activity should be broadcast, false otherwise</param>
        /// <param name="broadcastId">The id of the broadcast branch the activity resides</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        public ConflictCheckActivityRequestInfo( int requestId, string subject, string folder, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo )
            : base( requestId, subject, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance )
        {
            // The folder travels as the request's string data. The subject becomes the request
            // name.
            Data = folder;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ConflictCheckActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the model id of the request
        /// </summary>
        public override string ModelId
        {
            get { return "oe.conflictcheckreqinfo"; }
        }

        #endregion
    }
}
