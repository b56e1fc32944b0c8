using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Defines the request to check in a list of documents
    /// </summary>
    [Serializable]
    public class CheckinActivityRequestInfo : AActivityRequestInfo
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the CheckinActivityRequestInfo class
        /// </summary>
        public CheckinActivityRequestInfo()
        {
            // Document lists use their own factory to move data to and from the queue.
            DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CheckinActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Initializes a new instance of the CheckinActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        /// <param name="documents">The documents to run the request on</param>
        public CheckinActivityRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, List<IDocumentInfoDescriptor> documents )
            : base( requestId, name, instanceId, sourceObject, userInfo, ActivityRequestDataDocumentListFactory.Instance )
        {
            // There is no broadcast overload. The base constructor leaves broadcast off and the
            // broadcast id at -1.
            DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            Data = new DocumentListActivityRequestData( documents );
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.CheckinActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the model id of the request
        /// </summary>
        public override string ModelId
        {
            get { return "oe.checkinrequest"; }
        }

        #endregion
    }
}
