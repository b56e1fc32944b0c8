/*
 * Validates workflow template documents from the explorer's context menu. The item is enabled for
 * the owner, no-owner and not-owner states when update is supported. A click needs a template
 * explorer and a live workflow feature session. It then takes each selected document in turn: it
 * saves it, uploads its working-area file, asks the session to validate that upload and shows a
 * warning for each document that fails. A success box appears only when every document validated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Explorer;
using CMS.Business.Workflow.Activities;
using System.Workflow.ComponentModel;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Archive;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowCompileDocumentMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.ExplorerDocumentMenuCommand
    {
        DocumentExplorerTreeList treeList = null;

        public WorkflowCompileDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
            this.Text = "Compile";
            this.ImageIndex = CMSImageList.Instance.Save;
            // The initial enabled state comes from the Workflow UPDATE role check for the
            // logged-on user, and the ContextMenuCommandState setter replaces it later.
            this.Enabled = RoleController.Instance.HasPermission("Workflow", new[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                ExplorerContextState state = value;
                switch (state)
                {
                    case ExplorerContextState.Owner: case ExplorerContextState.NoOwner: case ExplorerContextState.NotOwner:
                        this.Enabled = IsSupported(SecurityContextManager.SecurityAction.UPDATE, new List<string>(0));
                        break;
                    default:
                        this.Enabled = false;
                        break;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // If it's a workflow definition document control, save and validate each doc:
            var controller = treeList as WorkflowTemplateExplorerControl;
            // Only a template explorer can save, so with any other tree list the click does
            // nothing and shows no message.
            if (controller == null) return;

            var session = SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            if (session == null) return;
            // A missing session or a failed ping also ends the click silently, before any document
            // is saved.
            if (!session.Ping()) return;

            var successfulCompiles = new List<InfoDocument>();
            foreach (var x in documents)
            {
                // The save comes before validation, so the working-area file uploaded below holds
                // the current editor contents. A document that then fails validation stays saved.
                controller.Save(x.Document);

                // Validate workflow.
                var wrkLocation = DocPathFormatter.MakeCurrentWorkareaLocation(x.Document, Authentication.Instance.LoggedOnUser.ID);
                var xfer = new FileTransferClient();

                // Validation runs against the uploaded copy identified by this transfer context,
                // not against the local path.
                var xferCtx = xfer.Upload(wrkLocation, null);
                var errors = new List<string>();
                if (!session.ValidateWorkflow(xferCtx, ref errors))
                {
                    // A failed validation that returns no messages gets a generic warning naming
                    // the file without its extension.
                    if (errors == null || errors.Count == 0)
                    {
                        MessageBox.Show(
                              String.Format(
                              "An unexpected problem occurred while attempting to validate the  template '{0}'.",
                              System.IO.Path.GetFileNameWithoutExtension(wrkLocation)),
                              String.Format("{0} - Workflow Validation Failed", DomainManager.Instance.Domain),
                              MessageBoxButtons.OK,
                              MessageBoxIcon.Warning);
                    }
                    else
                    {
                        var sb = new StringBuilder();
                        for (int idx = 0; idx < errors.Count; idx++)
                        {
                            // Errors are numbered from one, so two messages a and b become "1 : a"
                            // and "2 : b" on separate lines.
                            sb.AppendFormat("{0} : {1}\n", idx + 1, errors[idx]);
                        }
                        MessageBox.Show(String.Format("{0} error(s) have been detected for the Workflow Template '{1}'. " +
                             "These error(s) must be resolved before a Save can take place:\n\n{2}",
                             errors.Count,
                             System.IO.Path.GetFileNameWithoutExtension(wrkLocation),
                             sb),
                             String.Format("{0} - Workflow Validation Failed", DomainManager.Instance.Domain),
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Warning);
                    }
                }
                else
                    successfulCompiles.Add(x);
            }

            // Comparing counts means a single failure suppresses the success box. With no selected
            // documents both counts are zero and the box is still shown.
            if (successfulCompiles.Count == documents.Count)
                MessageBox.Show("Compilation Successful", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
