/*
 * Shows where a single selected library document has been used, in a modal DocumentUsageForm. The
 * command is enabled only when exactly one document is selected.
 */
using CMS.Business.DataDriven.Archive;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Forms;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Document.Library
{
    public class LibraryDocumentUsageMenuCommand : ExplorerDocumentMenuCommand
    {
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Enablement ignores both the context state and permissions. Only the selection
                // count matters, and a count of one is what lets OnClick read documents[0].
                Enabled = (documents.Count == 1);
            }
        }

        public LibraryDocumentUsageMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            base.Text = "Show Usage";
        }

        protected override void OnClick(EventArgs e)
        {
            var usage = DocumentLibraryUtil.Instance.Assembly.GetUsageByDocumentId(documents[0].Document.ID);
            // A null or empty usage result shows an information message naming the document
            // instead of opening an empty form.
            if (usage == null || usage.Count == 0)
            {
                MessageBox.Show(string.Format("'{0}' has not yet been used.", documents[0].Document.Name), CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var usageForm = new DocumentUsageForm();
            usageForm.Document = documents[0].Document;
            usageForm.Usage = usage;
            usageForm.StartPosition = FormStartPosition.CenterScreen;
            usageForm.ShowDialog();
        }
    }
}
