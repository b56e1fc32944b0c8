/*
 * Opens an email for a workflow request through EmailController. When the request carries
 * EmailActivityRequestData, its attachments, subject, message and recipients are used. For a
 * source object that is a document, the document is attached and the email is tied to the matching
 * case or client. Result holds the controller's outcome, which is also returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Controller;
using CMS.Ui.Util;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CreateEmailActivityRequestInvoker : IActivityRequestInvoker
    {
        public CreateEmailActivityRequestInvoker()
        {
        }

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            WorkflowFeatureSession workflow = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

            try
            {
                // A failed ping is logged and returns true, whereas the failed document lookup
                // below returns false.
                workflow.Ping();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return true;
            }

            // Request data of this type takes priority over the kind of source object.
            if (requestInfo.Data is EmailActivityRequestData)
                return DoEmailActivityRequest(ref requestInfo);

            List<IDocumentInfo> attachments = new List<IDocumentInfo>();

            // A source that is not a document goes to the helper, which returns false unless Data
            // is EmailActivityRequestData.
            if (!(requestInfo.SourceObject is IDocumentInfoDescriptor))
                return EmailOtherThanDocuments(ref requestInfo);

            IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(requestInfo.SourceObject.ID, null);
            if (doc == null)
                return false;
            attachments.Add(doc);

            // The context descriptor is chosen in this order: the case whose ID is the document's
            // InfoID, else the client with that ID, else the source object itself.
            CMS.Business.DataDriven.IDDInfoDescriptor descriptor = CMS.Business.Workflow.WorkflowUtil.Instance.CaseSession.GetCaseDescriptorById(doc.InfoID);

            if (descriptor == null)
            {
                descriptor = CMS.Business.Client.ClientMgmtSessionSingleton.Session.GetClientDescriptor(doc.InfoID);

                if (descriptor == null)
                    descriptor = requestInfo.SourceObject;
            }

            // Subject and message are passed empty, and recipients as null.
            bool result = EmailController.Instance.EmailDocuments(descriptor, attachments, string.Empty, false, string.Empty, null);
            requestInfo.Result = result;

            return result;
        }

        /// <summary>
        /// Sends with the request data's attachments, subject, message and recipients. Data of any
        /// other type returns false.
        /// </summary>
        private bool DoEmailActivityRequest(ref IActivityRequestInfo requestInfo)
        {
            EmailActivityRequestData requestData = requestInfo.Data as EmailActivityRequestData;
            if (requestData == null)
                return false;

            // To holds recipients separated by ';', so "a;b" becomes a two-item list. A null To
            // passes null.
            requestInfo.Result = EmailController.Instance.EmailDocuments(requestInfo.SourceObject, requestData.Attachments, requestData.Subject, false, requestData.Message, requestData.To?.Split(';').ToList());
            return (bool)requestInfo.Result;
        }

        private bool EmailOtherThanDocuments(ref IActivityRequestInfo requestInfo)
        {
            EmailActivityRequestData requestData = requestInfo.Data as EmailActivityRequestData;
            if (requestData == null)
                return false;

            // This is the same call as in DoEmailActivityRequest, with the source object as the
            // context.
            requestInfo.Result = EmailController.Instance.EmailDocuments(requestInfo.SourceObject, requestData.Attachments, requestData.Subject, false, requestData.Message, requestData.To?.Split(';').ToList());
            return (bool)requestInfo.Result;
        }

        #endregion
    }
}
