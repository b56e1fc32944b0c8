/*
 * Checks in workflow templates from the workflow template explorer, with a validation step run by
 * the workflow feature service. Each selected template is first saved from the explorer, then
 * uploaded from the user's work area and validated. Any errors are shown to the user. Only
 * templates that pass are handed to the base check-in. These templates are then closed and
 * reopened from the master session, so the explorer shows the checked-in version.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.Doc;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Notification;
using System.Windows.Forms;
using CMS.Business.Util;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using CMS.Ui.Util;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Workflow.Explorer;
using CMS.Business.Workflow;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowCheckinDocumentMenuCommand : CheckinDocumentMenuCommand
    {
        #region Protected Members

        private DocumentExplorerTreeList treeList = null;
        #endregion

        public WorkflowCheckinDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
            this.Text = "Check In";
        }

        #region Event Overrides
        protected override void OnClick(EventArgs e)
        {
            // The command does nothing unless the tree list is a WorkflowTemplateExplorerControl,
            // because saving, closing and reopening all go through that control.
            WorkflowTemplateExplorerControl wfExp = treeList as WorkflowTemplateExplorerControl;
            if (wfExp == null) {
                return;
            }            
            WorkflowFeatureSession fs = SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            // If the feature session cannot be resolved or does not answer a ping, the click does
            // nothing and shows no message.
            if (fs == null || !fs.Ping())
                return;

            List<InfoDocument> validDocs = new List<InfoDocument>();
            foreach (InfoDocument iDoc in documents) {
                // The explorer's current state is saved first, so the work-area file that gets
                // uploaded and validated matches what the user sees.
                wfExp.Save(iDoc.Document);

                string path = DocPathFormatter.MakeCurrentWorkareaLocation(iDoc.Document, Authentication.Instance.LoggedOnUser.ID);
                FileTransferClient ClientHandler = new FileTransferClient(false);
                IFileTransferContext ctx = ClientHandler.Upload(path, null);
                CMSLogger.Logger.Error(string.Format("VALIDATING THE WORKFLOW '{0}'", path));
                List<string> list = new List<string>();
                // Errors come back through the list. A failed validation with an empty or null
                // list gets a generic message instead of the numbered list.
                if (!fs.ValidateWorkflow(ctx, ref list))
                {
                    if (list == null || list.Count == 0)
                        MessageBox.Show(string.Format("An unexpected problem occurred while attempting to validate the  template '{0}'.", System.IO.Path.GetFileNameWithoutExtension(path)), DomainManager.Instance.Domain + " - Workflow Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                    {
                        StringBuilder msgList = new StringBuilder();
                        // The errors are numbered from 1. Two errors produce the lines "1 : first"
                        // and "2 : second".
                        for (int i = 0; i < list.Count; ++i)
                            msgList.AppendFormat("{0} : {1}\n", i + 1, list[i]);

                        MessageBox.Show(string.Format("{0} error(s) have been detected for the Workflow Template '{1}'. These error(s) must be resolved before a Save can take place:\n\n{2}", list.Count, System.IO.Path.GetFileNameWithoutExtension(path), msgList.ToString()), DomainManager.Instance.Domain + " - Workflow Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else {
                    validDocs.Add(iDoc);
                }
            }
            // Replacing the field means the base check-in sees only the valid documents. The
            // command's document list also stays filtered afterwards.
            documents = validDocs;
            if (documents.Count == 0)
                return;

            base.OnClick(e);

            // Each checked-in template is closed and reopened from a fresh copy taken from the
            // master session.
            foreach (InfoDocument iDoc in documents) {
                wfExp.Close(iDoc.Document);
                IDocumentInfo doc = DocumentMgmtSessionSingleton.MasterSession.GetDocument(iDoc.Document.ID, null);
                wfExp.Open(doc);
            }
        }

        #endregion Event Overrides
    }
}
