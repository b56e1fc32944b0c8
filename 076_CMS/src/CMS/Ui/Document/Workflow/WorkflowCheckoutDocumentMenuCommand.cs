/*
 * Checks out workflow templates and keeps the workflow template explorer in step with the result.
 * Any selected template that is open is closed before the base check-out runs. Afterwards every
 * selected template, including those that were not open before, is fetched again from the master
 * session and opened. The command does nothing unless the tree list is a
 * WorkflowTemplateExplorerControl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Explorer;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowCheckoutDocumentMenuCommand : CheckoutDocumentMenuCommand
    {
        #region Protected Members

        private DocumentExplorerTreeList treeList = null;
        #endregion

        public WorkflowCheckoutDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents, DocumentMenuCommandsContext.EXPLORER)
        {
            this.treeList = treeList;
            this.Text = "Check Out";
        }

        #region Event Overrides
        protected override void OnClick(EventArgs e)
        {
            WorkflowTemplateExplorerControl wfExp = treeList as WorkflowTemplateExplorerControl;
            if (wfExp == null) {
                return;
            }

            foreach (InfoDocument iDoc in documents) {
                // Only open templates are closed, so the base check-out works on documents that
                // are not being edited.
                if (wfExp.IsOpen(iDoc.Document)) {
                    wfExp.Close(iDoc.Document);
                }
            }
            base.OnClick(e);
            
            foreach (InfoDocument iDoc in documents) {
                // The document is fetched again by ID so the explorer opens its state after the
                // check-out, not the copy held in the selection.
                IDocumentInfo doc = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetDocument(iDoc.Document.ID, null);
                wfExp.Open(doc);
            }
        }

        #endregion Event Overrides
    }
}
