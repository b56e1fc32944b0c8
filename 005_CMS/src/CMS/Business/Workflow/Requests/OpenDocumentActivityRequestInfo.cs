/*
 * Builds a workflow request to open documents. The given IDocumentInfoDescriptor list is wrapped
 * in a DocumentListActivityRequestData payload through ActivityRequestDataDocumentListFactory, and
 * the request names OpenDocumentActivityRequestInvoker. It has only the broadcast-taking
 * constructor, so callers must supply the broadcast values themselves.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class OpenDocumentActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors

        /// <summary>
        /// Sets the factory and invoker name with no payload.
        /// </summary>
        public OpenDocumentActivityRequestInfo()
            : base()
        {
            this.DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.OpenDocumentActivityRequestInvoker, IxvoTor";
        }

        public OpenDocumentActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, List<IDocumentInfoDescriptor> documents)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataDocumentListFactory.Instance)
        {
            // Reassigns, through DataFactory, the factory already passed to the base constructor.
            this.DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            this.Data = new DocumentListActivityRequestData(documents);
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.OpenDocumentActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.opendocumentrequest"; }
        }
        #endregion

    }
}
