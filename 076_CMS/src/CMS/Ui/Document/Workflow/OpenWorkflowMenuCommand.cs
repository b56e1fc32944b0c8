/*
 * Provides the Open entry of a document explorer context menu. It is enabled unless the explorer
 * reports an invalid selection and the retrieve action is supported, and clicking it runs the base
 * click handling and then asks the tree list to open the selected document.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Ui.Archive;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Workflow;

namespace CMS.Ui.Document.Workflow
{
    public class OpenWorkflowMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.ExplorerDocumentMenuCommand
    {
        private DocumentExplorerTreeList treeList = null;

        public OpenWorkflowMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
            this.Text = "Open...";
            this.ImageIndex = CMSImageList.Instance.Open;
        }

        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                ExplorerContextState state = value;
                switch (state)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        break;
                    default:
                        // Any state other than Invalid, including every ownership state, enables
                        // the item only when retrieve is supported, with an empty list as the
                        // second argument.
                        this.Enabled = IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, new List<string>(0));
                        break;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            treeList.DoOpenDocument();
        }

    }
}
