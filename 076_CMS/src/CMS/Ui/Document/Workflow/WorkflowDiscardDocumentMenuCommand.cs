/*
 * Discards selected workflow documents through the base command. When the tree list is a template
 * explorer, it then closes every selected document the explorer reports as open; with any other
 * tree list only the base discard runs.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Document;
using CMS.Ui.Util;
using CMS.Ui.Workflow;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Explorer;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowDiscardDocumentMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.DiscardDocumentMenuCommand
    {
        DocumentExplorerTreeList treeList = null;

        public WorkflowDiscardDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
        }

        protected override void OnClick(EventArgs e)
        {
            // The discard runs first, while editors are still open, and the closing follows
            // whatever the base command did.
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
