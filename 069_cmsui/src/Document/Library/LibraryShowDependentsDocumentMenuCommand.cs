/*
 * Lists the document tags contained in each selected document and in every document those tags
 * reach. OnClick walks the tag graph depth-first through SubDocumentTags, sharing one visited-id
 * list and one result map across all selected documents. It then shows the map in a modal
 * DocumentListForm, or shows a message when nothing was found. At construction the command needs
 * Library and document-model UPDATE permissions. When the state changes, it needs a valid context,
 * exactly one selected document and the base UPDATE support check.
 */
namespace CMS.Ui.Document.Library
{
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Business.DataDriven.Archive;
    using CMS.Business.Security.Shared;
    using CMS.Business.Tag.Language;
    using CMS.Ui.Archive;
    using CMS.Ui.Archive.Beta.MenuCommands;
    using CMS.Ui.Archive.Forms;
    using CMS.Ui.Doc;
    using CMS.Ui.Images;
    using CMS.Business.Localisation;
    using CMS.Ui.Util;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class LibraryShowDependentsDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                if (value != ExplorerContextState.Invalid)
                {
                    List<string> packagePermissions = new List<string>(0);
                    // Enabled only for exactly one selected document in a valid context, with
                    // UPDATE support.
                    base.Enabled = (base.documents.Count == 1) && base.IsSupported(SecurityContextManager.SecurityAction.UPDATE, packagePermissions);
                }
                else
                {
                    base.Enabled = false;
                }
            }
        }

        public LibraryShowDependentsDocumentMenuCommand(List<InfoDocument> documents) : base(documents)
        {
            base.Text = "Show Sub-documents";
            base.ImageIndex = CMSImageList.Instance.Save;
            // Same permission pair as the compile command. This initial value is replaced whenever
            // ContextMenuCommandState is set.
            base.Enabled = RoleController.Instance.HasPermission("Library", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID) && RoleController.Instance.HasPermission(DDMdlCache.Instance.GetModel("oe.doc").ModelName, new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
        }

        protected override void OnClick(EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<IDocumentInfo> documentToExport = new List<IDocumentInfo>();
            Dictionary<IDocumentInfo, List<ITag>> documentTags = new Dictionary<IDocumentInfo, List<ITag>>();
            // Shared across all selected documents, so a document reachable from more than one
            // selection is expanded only once.
            List<int> visited = new List<int>();
            foreach (InfoDocument document in base.documents)
            {
                this.SubDocumentTags(document.Document, ref documentTags, ref visited);
            }
            // A document without document tags gets no entry in the map, so an empty map means
            // none of the walked documents held any.
            if (documentTags.Count == 0)
            {
                MessageBox.Show("No sub-document tags found.", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                DocumentListForm dependentForm = new DocumentListForm();
                // The form's existing Text is used as a format string, with the domain name as its
                // argument.
                dependentForm.Text = string.Format(dependentForm.Text, CMS.Business.Domain.DomainManager.Instance.Domain);
                dependentForm.StartPosition = FormStartPosition.CenterScreen;
                dependentForm.Documents = documentTags;
                dependentForm.ShowDialog();
            }
        }

        /// <summary>
        /// Adds every document tag of documentInfo to its entry, then recurses into each referenced
        /// document once. A document is marked visited when it is entered, so cycles such
        /// as A to B to A stop after one pass.
        /// </summary>
        private void SubDocumentTags(IDocumentInfo documentInfo, ref Dictionary<IDocumentInfo, List<ITag>> documentTags, ref List<int> visited)
        {
            if (!visited.Contains(documentInfo.ID))
            {
                visited.Add(documentInfo.ID);
                List<ITag> tags = DocumentLibraryUtil.Instance.Assembly.GetTags(new List<IDocumentInfo> { documentInfo });
                foreach (ITag tag in tags)
                {
                    if (PrimitiveTagHelper.IsDocumentTag(tag))
                    {
                        // The referenced document is resolved from the tag's name.
                        IDocumentInfo tDocInfo = PrimitiveTagHelper.GetDocument(tag.Name);
                        // An entry is created only when the document has at least one document
                        // tag. The map is keyed by the IDocumentInfo object itself.
                        if (!documentTags.ContainsKey(documentInfo))
                        {
                            documentTags[documentInfo] = new List<ITag>();
                        }
                        documentTags[documentInfo].Add(tag);
                        // Example: A tags B and B tags A. A is marked visited, and B is entered
                        // from A. B's tag pointing to A is recorded, but A is already visited, so
                        // the walk returns without re-entering it.
                        bool inDoc = visited.Contains(tDocInfo.ID);
                        if (!inDoc)
                        {
                            this.SubDocumentTags(tDocInfo, ref documentTags, ref visited);
                        }
                        visited.Add(tDocInfo.ID);
                    }
                }
            }
        }
    }
}
