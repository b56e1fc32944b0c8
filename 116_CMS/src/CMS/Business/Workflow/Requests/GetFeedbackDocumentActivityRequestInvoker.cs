/*
 * Asks the user for the name and folder of a feedback document for a workflow activity. Invoke
 * pings the workflow feature session, then folderizes the source object and shows
 * GetFeedbackDocumentSelectForm, seeded with the request's Data as the suggested name. The
 * confirmed name and folder are stored in Result as a two-item list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Archive;
using CMS.Ui.Doc.Folder;
using CMS.Ui.Workflow.Editors.Forms;
using CMS.Business.Util;
using Taldaren = CMS.Ui; // Work around for ambiguosity with the TALDAREN.Business namespace not being imported for this document.

namespace CMS.Business.Workflow.Requests
{

    [Serializable]
    public class GetFeedbackDocumentActivityRequestInvoker : IActivityRequestInvoker
    {
        #region Constructors

        public GetFeedbackDocumentActivityRequestInvoker() { }

        #endregion

        #region Methods

        #region IActivityRequestInvoker implementation

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            // Get a session for the data.
            Workflow.WorkflowFeatureSession session = BusinessAdapter.Instance.GetFeature(typeof(Workflow.WorkflowFeatureSession), "WorkflowFeatureSession") as Workflow.WorkflowFeatureSession;
            // A ping that throws is logged and fails the request before any dialog appears.
            try
            {
                session.Ping();
            }
            catch (Exception exc)
            {
                CMSLogger.Logger.Error(exc);
                return false;
            }

            // Folderize the passed object.
            IDDInfoDescriptor infoDes = requestInfo.SourceObject;
            // A document source is swapped for the descriptor of its container so the form can
            // browse folders; a document that no longer exists fails the request.
            if (infoDes is IDocumentInfoDescriptor)
            {
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(infoDes.ID);
                if (doc == null)
                {
                    return false;
                }

                // Fold the passed document.
                infoDes = ArchiveHelper.GetDocumentContainerDescriptor(doc.InfoID);
            }

            // Check folderization was successful.
            if (infoDes == null)
            {
                return false;
            }

            // Return selected items.
            GetFeedbackDocumentSelectForm gfdf = new GetFeedbackDocumentSelectForm();
            gfdf.StartPosition = FormStartPosition.CenterParent;
            gfdf.InfoDes = infoDes;
            // Data is read as a string; any other type leaves the suggested name null.
            gfdf.DocumentName = requestInfo.Data as string;

            if (gfdf.ShowDialog() == DialogResult.Cancel)
            {
                return false;
            }

            // Result holds the document name at index 0 and the folder at index 1.
            List<object> result = new List<object>();
            result.Add(gfdf.DocumentName);
            result.Add(gfdf.Folder);
            requestInfo.Result = result; 

            return true;
        }

        #endregion

        #endregion
    }
}
