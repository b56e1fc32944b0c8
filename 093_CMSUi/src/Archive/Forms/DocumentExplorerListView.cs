/*
 * Shows documents in a single-column, sortable list where each row wraps one document and,
 * optionally, a companion "Tags" child document. Documents are added through AddDocuments, either
 * directly or through the Documents setter. AddDocuments skips IDs already listed and, in
 * single-select mode, keeps only the first document. For each added row it asks the master
 * document session for children to find the tag document. The list properties read back all rows
 * or the checked rows, and the tag variants fall back to a row's own document when it has no tag
 * document.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using CMS.Ui.Forms;
using CMS.Ui.Doc.Images;
using CMS.Business.Doc;
using CMS.Business.Util;

namespace CMS.Ui.Archive.Forms {
    public class DocumentExplorerListView : BaseListView {
        private bool showExtensions = true;

        public bool ShowExtensions
        {
            get { return showExtensions; }
            set { showExtensions = value;}
        }

        /// <summary>
        /// The getter builds a new list in row order on each call. The setter ignores null and
        /// otherwise replaces all rows.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            get
            {
                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                foreach (DocumentExplorerListViewItem item in Items)
                {
                    docs.Add(item.Document);
                }

                return docs;
            }
            set
            {
                if (value == null) return;

                Items.Clear();
                AddDocuments(value);
            }
        }

        public List<IDocumentInfo> CheckedDocuments {
            get {
                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                foreach (DocumentExplorerListViewItem item in CheckedItems) {
                    docs.Add(item.Document);
                }

                return docs;
            }
        }

        /// <summary>
        /// Each entry is the row's TagDocument, so a row without a tag child contributes its main
        /// document and the list has one entry per row.
        /// </summary>
        public List<IDocumentInfo> TagDocuments
        {
            get
            {
                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                foreach (DocumentExplorerListViewItem item in Items)
                {
                    docs.Add(item.TagDocument);
                }

                return docs;
            }
        }

        public List<IDocumentInfo> CheckedTagDocuments {
            get {
                List<IDocumentInfo> docs = new List<IDocumentInfo>();
                foreach (DocumentExplorerListViewItem item in CheckedItems) {
                    docs.Add(item.TagDocument);
                }

                return docs;
            }
        }

        #region Construction

        public DocumentExplorerListView() {
            Columns.Add("Name");
            // -2 sizes the only column to fill the remaining width of the list; OnSizeChanged
            // reapplies it after each resize.
            Columns[0].Width = -2;
            SortingEnabled = true;
            SortOrder = Sorting = SortOrder.Ascending;
            FullRowSelect = true;
            GridLines = true;
        }
        #endregion
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);

            // only one header, so just increase its width
            Columns[0].Width = -2;
        }

        /// <summary>
        /// Example: with MultiSelect off and three documents passed, the existing rows are cleared
        /// and only documents[0] is added.
        /// </summary>
        public void AddDocuments(List<IDocumentInfo> documents) {
            if (!MultiSelect) {
                Items.Clear();
                if (documents.Count > 1) {
                    List<IDocumentInfo> singleList = new List<IDocumentInfo>();
                    singleList.Add(documents[0]);
                    documents = singleList;
                }
            }

            foreach (IDocumentInfo doc in documents) {
                // Duplicates are matched by ID against rows already present, including rows added
                // earlier in this same loop.
                if (ContainsDocument(doc)) continue;

                DocumentExplorerListViewItem item = new DocumentExplorerListViewItem(doc, showExtensions);
                Items.Add(item);

                // A tag document is attached only when there is exactly one child and its name
                // without extension is "Tags" in any letter case; otherwise the row has none.
                List<IDocumentInfo> children = DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(doc.ID, false);
                if (children.Count == 1 && String.Compare(FileSystemLayer.GetFileNameWithoutExtension(children[0].Name), "Tags", true) == 0) {
                    item.TagDocument = children[0];
                }
            }
        }

        public bool ContainsDocument(IDocumentInfo documentInfo)
        {
            foreach (ListViewItem item in Items)
            {
                if ((item.Tag as IDocumentInfo).ID == documentInfo.ID)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public class DocumentExplorerListViewItem : ListViewItem {
        private bool showExtension = true;

        /// <summary>
        /// The setter derives the row text and icon from the document and stores the document in
        /// Tag, which the getter reads back.
        /// </summary>
        public IDocumentInfo Document {
            get { return Tag as IDocumentInfo; }
            set {
                // With showExtension false, a document named "Report.docx" displays as "Report".
                Text = showExtension ? DocumentHelper.DocumentTitleOrName(value) : System.IO.Path.GetFileNameWithoutExtension(DocumentHelper.DocumentTitleOrName(value));
                ImageIndex = DocumentImageUtil.GetImageIndex(value);

                Tag = value;
            }
        }

        private IDocumentInfo tagDocumentInfo = null;

        public IDocumentInfo TagDocument
        {
            // Falls back to the main document when no tag document has been set.
            get { return tagDocumentInfo ?? Document; }
            set {
                tagDocumentInfo = value;
                if (tagDocumentInfo != null && Document != null) {
                    // Renames the tag document in place to the main document's base name plus its
                    // own extension; for example, main "Report.docx" and tag "Tags.xml" give
                    // "Report.xml".
                    tagDocumentInfo.Name = String.Format("{0}{1}", FileSystemLayer.GetFileNameWithoutExtension(Document.Name), FileSystemLayer.GetExtension(tagDocumentInfo.Name));
                }
            }
        }

        public DocumentExplorerListViewItem(IDocumentInfo documentInfo) {
            Document = documentInfo;
        }

        public DocumentExplorerListViewItem(IDocumentInfo documentInfo, bool showExtension) {
            // showExtension must be assigned before Document, because the Document setter reads it
            // to build the row text.
            this.showExtension = showExtension;
            Document = documentInfo;
        }
    }
}
