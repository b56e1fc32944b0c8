/*
 * Renames workflow documents and keeps the template markup in step. Selected documents open in a
 * template explorer are closed and the base rename runs. Each document is then re-read and its
 * working-area markup rewritten so the root activity's name matches the new file name, and the
 * previously open documents are reopened. With any tree list other than a template explorer, the
 * click returns before renaming.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Ui.Archive;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Forms.Document;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Workflow;
using CMS.Ui.Workflow.Activities;
using CMS.Ui.Workflow.Explorer;

namespace CMS.Ui.Document.Workflow
{
    public class WorkflowRenameDocumentMenuCommand : CMS.Ui.Archive.Beta.MenuCommands.RenameDocumentMenuCommand
    {
        public override CMS.Ui.Archive.ExplorerContextState ContextMenuCommandState
        {
            set
            {
                ExplorerContextState state = value;
                switch (state)
                {
                    // Renaming is allowed only in the Owner and NoOwner states, and only when
                    // update is supported.
                    case ExplorerContextState.Owner: case ExplorerContextState.NoOwner:
                        this.Enabled = IsSupported(SecurityContextManager.SecurityAction.UPDATE, new List<string>(0));
                        break;
                    default:
                        this.Enabled = false;
                        break;
                }
            }
        }

        DocumentExplorerTreeList treeList = null;

        public WorkflowRenameDocumentMenuCommand(List<InfoDocument> documents, DocumentExplorerTreeList treeList)
            : base(documents)
        {
            this.treeList = treeList;
            // The new name may not change the file extension.
            allowExtensionChange = false;
        }

        protected override void OnClick(EventArgs e)
        {
            // If it's a workflow definition document control, close the doc down:
            var explorer = treeList as WorkflowTemplateExplorerControl;
            if (explorer == null) return;
            var openDocs = new List<InfoDocument>();
            foreach (var x in documents)
            {
                // Open documents are closed before the rename and remembered so they can be
                // reopened afterwards.
                if (explorer.IsOpen(x.Document)) {
                    explorer.Close(x.Document);
                    openDocs.Add(x);
                }
            }

            base.OnClick(e);

            // Rename the root element as well...
            foreach (var x in documents)
            {
                // Re-reading picks up the renamed document, whose new name feeds both the
                // working-area path and the root name below.
                x.Document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(x.Document.ID, null);  // Re-read the doc to get the latest info!

                var wrkLocation = DocPathFormatter.MakeCurrentWorkareaLocation(x.Document, Authentication.Instance.LoggedOnUser.ID);
                var ser = new System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer();
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(wrkLocation);
                // A document type declaration in the file makes reading fail instead of being
                // processed.
                reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                var root = ser.Deserialize(reader) as RootWorkflowActivity;
                reader.Close();
                // Markup whose root is not a RootWorkflowActivity is left unchanged, and the next
                // document is processed.
                if (root == null)
                {
                    reader.Close();
                    continue;
                }
                // For example, a document renamed to Approval.xml gets a root activity named
                // Approval.
                root.Name = FileSystemLayer.GetFileNameWithoutExtension(x.Document.Name);
                // The markup is written back over the same working-area file using the system's
                // default encoding.
                System.Xml.XmlWriter writer = new System.Xml.XmlTextWriter(wrkLocation, Encoding.Default);
                ser.Serialize(writer, root);
                writer.Close();
            }

            // Reopen docs if they were already open:
            foreach (var x in openDocs)
            {
                explorer.Open(x.Document);
            }

        }
    }
}
