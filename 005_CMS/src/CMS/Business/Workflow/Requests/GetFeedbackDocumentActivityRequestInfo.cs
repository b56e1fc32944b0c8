/*
 * Packages a workflow request to get feedback on a named document. The document name becomes the
 * string data payload, and the constructor uses the base overload that takes no broadcast
 * arguments.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;


namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class GetFeedbackDocumentActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors

        /// <summary>
        /// Leaves Data unassigned; only the invoker name is set.
        /// </summary>
        public GetFeedbackDocumentActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetFeedbackDocumentActivityRequestInvoker, IxvoTor";
        }


        public GetFeedbackDocumentActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string documentName)
            : base(requestId, name, instanceId, sourceObject, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // The name is stored as given; null or empty is not checked here.
            this.Data = documentName;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.GetFeedbackDocumentActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties
        public override string ModelId
        {
            get { return "oe.getfeedback"; }
        }
        #endregion
    }
}
