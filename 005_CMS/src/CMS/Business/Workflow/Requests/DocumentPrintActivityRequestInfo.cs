/*
 * Builds a workflow request to print a set of documents. The given IDocumentInfoDescriptor list is
 * wrapped in a DocumentListActivityRequestData payload handled by
 * ActivityRequestDataDocumentListFactory. The shorter constructor adds the no-broadcast constants
 * and forwards to the full one, which builds the payload and names
 * DocumentPrintActivityRequestInvoker.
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
    public class DocumentPrintActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors

        /// <summary>
        /// Only the factory and invoker name are set; no document list payload exists until Data is
        /// assigned.
        /// </summary>
        public DocumentPrintActivityRequestInfo()
            : base()
        {
            this.DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentPrintActivityRequestInvoker, IxvoTor";
        }

        public DocumentPrintActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, List<IDocumentInfoDescriptor> documents)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, documents)
        {

        }

        public DocumentPrintActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, List<IDocumentInfoDescriptor> documents)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataDocumentListFactory.Instance)
        {
            // Assigns, through the DataFactory property, the same factory already handed to the
            // base constructor.
            this.DataFactory = ActivityRequestDataDocumentListFactory.Instance;
            this.Data = new DocumentListActivityRequestData(documents);
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentPrintActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Model identifier returned for every instance of this request kind.
        /// </summary>
        public override string ModelId
        {
            get { return "oe.printdocequest"; }
        }
        #endregion

    }
}
