/*
 * Undoes changes to selected workflow documents through the base command. When the tree list is a
 * template explorer, it then closes each selected document the explorer reports as open.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Document;
using CMS.Ui.Util;
using CMS.Ui.Workflow;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Explorer;
using CMS.Ui.Workflow.Forms;
using System.Workflow.ComponentModel.Serialization;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowUndoDocumentMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.UndoDocumentMenuCommand
    {
        DocumentExplorerTreeList treeList = null;

        public WorkflowUndoDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
        }

        protected override void OnClick(EventArgs e)
        {
            // The undo runs before any editor is closed, and with a tree list other than a
            // template explorer nothing else happens after it.
            base.OnClick(e);

            // If it's a workflow definition document control, close any open docs
            var explorer = treeList as WorkflowTemplateExplorerControl;
            if (explorer == null) return;
            foreach (var x in documents)
            {
                if (explorer.IsOpen(x.Document))
                    explorer.Close(x.Document);
            }
        }
    }
}
