/*
 * Groups the workflow import and export commands under a Data Management submenu built from the
 * same documents and tree list. The submenu itself is always enabled, and every context state is
 * forwarded to both children. Each child therefore decides its own enabled state, and the submenu
 * can show while both entries are disabled.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Workflow;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Workflow.Explorer;
using CMS.Ui.Workflow.Forms;
using CMS.Ui.Workflow;
using CMS.Business.Security.Shared;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Business.Doc.Transfer;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowDataManagementMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.ExplorerDocumentMenuCommand
    {
        public WorkflowDataManagementMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList) : base(documents)
        {
            this.Text = "Data Management...";
            // The insertion order sets the menu order, with import above export.
            MenuCommands.Add(new WorkflowImportDocumentMenuCommand(documents, treeList));
            MenuCommands.Add(new WorkflowExportDocumentMenuCommand(documents, treeList));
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
