/*
 * Builds the Edit submenu for workflow documents from generic archive commands plus
 * workflow-specific rename, delete, undo and discard commands. All of them share the same document
 * list, and the workflow ones also share the tree list. Setting the context state enables the
 * submenu and pushes the state to every child, so each child, including the separator, applies its
 * own rules.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Archive;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Notification;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowEditOptionsMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.ExplorerDocumentMenuCommand
    {
        public WorkflowEditOptionsMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.Text = "Edit...";
            CMS.Ui.Archive.Beta.MenuCommands.CopyDocumentMenuCommand copyDocumentMenuCommand = new CMS.Ui.Archive.Beta.MenuCommands.CopyDocumentMenuCommand(documents);
            copyDocumentMenuCommand.Text = "Copy";
            MenuCommands.Add(copyDocumentMenuCommand);
            MenuCommands.Add(new CMS.Ui.Archive.Beta.MenuCommands.CopyDocumentClipboardMenuCommand(documents));
            CMS.Ui.Archive.Beta.MenuCommands.MoveMenuCommand moveMenuCommand = new CMS.Ui.Archive.Beta.MenuCommands.MoveMenuCommand(documents);
            MenuCommands.Add(moveMenuCommand);
            MenuCommands.Add(new CMS.Ui.Archive.Beta.MenuCommands.OverwriteDocumentMenuCommand(documents));
            // The workflow variants replace the archive rename and delete so that open template
            // editors are closed, and auto starts removed, around those operations.
            MenuCommands.Add(new WorkflowRenameDocumentMenuCommand(documents, treeList));
            MenuCommands.Add(new WorkflowDeleteMenuCommand(documents, treeList));
            // The entries after the separator revert or discard changes, and the add order is the
            // order shown.
            MenuCommands.Add(new CMS.Ui.Archive.Beta.MenuCommands.ExplorerSeparatorMenuCommand());
            MenuCommands.Add(new WorkflowUndoDocumentMenuCommand(documents, treeList));
            MenuCommands.Add(new WorkflowDiscardDocumentMenuCommand(documents, treeList));
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                this.Enabled = true;
                foreach (CMS.Ui.Archive.Beta.MenuCommands.ExplorerMenuCommand menuCommand in MenuCommands)
                {
                    menuCommand.ContextMenuCommandState = value;
                }
            }
        }
    }
}
