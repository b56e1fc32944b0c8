/*
 * Saves selected workflow documents through the template explorer. The item is enabled only in the
 * Owner state, when the workflow form reports unsaved changes for the documents and update is
 * supported. The role-based value set in the constructor holds only until a context state arrives.
 * Clicking does nothing unless the tree list is a template explorer, which then saves each
 * document in turn.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Security.Shared;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Explorer;
using CMS.Ui.Workflow.Forms;
using CMS.Ui.Archive;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowSaveDocumentMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.ExplorerDocumentMenuCommand
    {
        DocumentExplorerTreeList treeList = null;

        public WorkflowSaveDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
            this.Text = "Save";
            this.ImageIndex = CMSImageList.Instance.Save;
            this.Enabled = RoleController.Instance.HasPermission("Workflow", new[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                ExplorerContextState state = value;
                switch (state)
                {
                    case ExplorerContextState.Owner:
                        // IsDirty is evaluated first, so the support check runs only when there
                        // are unsaved changes.
                        this.Enabled = WorkflowForm.Instance.IsDirty(documents) && IsSupported(SecurityContextManager.SecurityAction.UPDATE, new List<string>(0));
                        break;
                    default:
                        this.Enabled = false;
                        break;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // If it's a workflow definition document control, save each doc:
            var explorer = treeList as WorkflowTemplateExplorerControl;
            // Other tree lists get no message.
            if (explorer == null) return;

            foreach (var x in documents)
            {
                explorer.Save(x.Document);
            }
        }
    }
}
