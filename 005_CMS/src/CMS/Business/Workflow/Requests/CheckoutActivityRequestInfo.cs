using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Defines the request to check out a list of documents
    /// </summary>
    [Serializable]
    public class CheckoutActivityRequestInfo : AActivityRequestInfo
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the CheckoutActivityRequestInfo class
        /// </summary>
        public CheckoutActivityRequestInfo()
        {
            // Document lists use their own factory to move data to and from the queue.
            DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CheckoutActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Initializes a new instance of the CheckoutActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        /// <param name="documents">The documents to run the request on</param>
        public CheckoutActivityRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, List<IDocumentInfoDescriptor> documents )
            : this( requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, documents )
        {
        }

        /// <summary>
        /// Initializes a new instance of the CheckoutActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="broadcast">true if the result of the activity should be broadcast, false otherwise</param>
        /// <param name="broadcastId">The id of the broadcast branch the activity resides</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        /// <param name="documents">The documents to run the request on</param>
        public CheckoutActivityRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, List<IDocumentInfoDescriptor> documents )
            : base( requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataDocumentListFactory.Instance )
        {
            // This repeats the factory that was already passed to the base constructor.
            DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            // The documents are wrapped so the document list factory can move them to and from the
            // queue.
            Data = new DocumentListActivityRequestData( documents );
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CheckoutActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the model id of the request
        /// </summary>
        public override string ModelId
        {
            get { return "oe.checkoutrequest"; }
        }

        #endregion
    }
}
