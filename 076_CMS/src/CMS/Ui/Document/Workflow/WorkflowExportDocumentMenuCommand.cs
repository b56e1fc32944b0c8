/*
 * Exports selected workflow documents to a folder the user picks. The item starts enabled from the
 * Workflow UPDATE role check and is later enabled for the owner, no-owner, not-owner and
 * partial-owner states when update is supported. On click, each document is passed to the data
 * management export with a target path built from the chosen folder and the document name without
 * its extension. The first failure shows a message and stops the loop, and a completion message
 * appears only after all documents succeed.
 */
using System;
using System.Collections.Generic;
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
using CMS.Ui.Doc.Controller;
using CMS.Business.Workflow.Activities;
using System.Workflow.ComponentModel;
using CMS.Ui.Archive;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowExportDocumentMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.ExplorerDocumentMenuCommand
    {
        DocumentExplorerTreeList treeList = null;

        public WorkflowExportDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
            this.Text = "Export";
            this.ImageIndex = CMSImageList.Instance.Save;
            // This value applies until the explorer sets a context state, which recomputes
            // Enabled.
            this.Enabled = RoleController.Instance.HasPermission("Workflow", new[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                ExplorerContextState state = value;
                switch (state)
                {
                    // PartialOwner is accepted here, unlike in compile, so a selection of mixed
                    // ownership can still be exported.
                    case ExplorerContextState.Owner: case ExplorerContextState.NoOwner: case ExplorerContextState.NotOwner: case ExplorerContextState.PartialOwner:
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
            var loadFolderDialog = new FolderBrowserDialog();
            loadFolderDialog.Description = "Select the export folder";
            // The dialog starts in the user's Documents folder, and new folders cannot be created
            // from it.
            loadFolderDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            loadFolderDialog.ShowNewFolderButton = false;

            // Only Cancel aborts; any other dialog result proceeds with the selected path.
            if (loadFolderDialog.ShowDialog() == DialogResult.Cancel) return;

            try
            {
                // The wait cursor is reset in the finally block, including when the loop returns
                // early.
                Cursor.Current = Cursors.WaitCursor;

                foreach (var x in documents)
                {
                    // As an example, folder C:\Exports and document Approval.xml give
                    // C:\Exports\Approval. The export routine decides how that path is used.
                    if (!DataManagement.ExportWorkflow(
                        String.Format("{0}\\{1}", loadFolderDialog.SelectedPath, FileSystemLayer.GetFileNameWithoutExtension(x.Document.Name)),
                        x.Document,
                        Authentication.Instance.LoggedOnUser))
                    {
                        MessageBox.Show(
                            String.Format("There was a problem exporting '{0}'. Please rectify the problem before attempting to continue.", FileSystemLayer.GetFileNameWithoutExtension(x.Document.Name)),
                            DomainManager.Instance.Domain,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        // Documents exported before the failing one are left in place, the rest
                        // are not attempted, and the completion message is skipped.
                        return;
                    }
                }
                MessageBox.Show(
                    String.Format("Export Successfully Completed."),
                    DomainManager.Instance.Domain,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        List<IDocumentInfo> _GetSubWorkflows(Activity activity, ref List<int> encountered)
        {
            var subWorkflows = new List<IDocumentInfo>();
            if (activity is IActivityInfo)
            {
                var subWorkflow = ((IActivityInfo)activity).SubWorkflow;
                if (subWorkflow != null && !encountered.Contains(subWorkflow.ID))
                {
                    subWorkflows.Add(subWorkflow);
                    // Download the sub workflow (template file only) so it's available locally...
                    DocumentController.DownloadDocument(subWorkflow, null);
                }
            }
            var ca = activity as CompositeActivity;
            if (ca != null)
            {
                foreach (var child in ca.Activities)
                {
                    subWorkflows.AddRange(_GetSubWorkflows(child, ref encountered));
                }
            }
            return subWorkflows;
        }
    }
}
