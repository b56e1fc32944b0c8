/*
 * List view of documents with a single name column, in which each document ID appears at most
 * once. AddDocuments fills it, either accumulating documents or, when AllowMultipleDocuments is
 * false, keeping only one. The Documents setter replaces the content through the same path.
 * Documents and CheckedDocuments read the IDocumentInfo back from each item, and the
 * RemoveDocuments overloads delete items with a matching ID.
 */
using System;
using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Ui.Forms.Doc.Library
{
    public class DocumentExplorerListView : BaseListView
    {
        #region Private Members

        private bool _allowMultipleDocuments = true;
        private bool _showExtensions = true;

        #endregion

        public bool AllowMultipleDocuments
        {
            get { return _allowMultipleDocuments; }
            set { _allowMultipleDocuments = value; }
        }

        public bool ShowExtensions
        {
            get { return _showExtensions; }
            set { _showExtensions = value; }
        }

        /// <summary>
        /// A new list is built on every read. Each item is cast to DocumentExplorerListViewItem, so
        /// any other item type in Items throws here.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            get
            {
                List<IDocumentInfo> documents = new List<IDocumentInfo>();
                foreach (DocumentExplorerListViewItem exListViewItem in Items)
                {
                    documents.Add(exListViewItem.Document);
                }
                return documents;
            }
            set
            {
                Items.Clear();
                AddDocuments(value);
            }
        }
        
        public List<IDocumentInfo> CheckedDocuments
        {
            get
            {
                List<IDocumentInfo> checkedDocuments = new List<IDocumentInfo>();
                foreach (DocumentExplorerListViewItem exListViewItem in CheckedItems)
                {
                    checkedDocuments.Add(exListViewItem.Document);
                }
                return checkedDocuments;
            }
        }

        public DocumentExplorerListView()
        {
            Columns.Add("Document Name");
            Columns[0].Width = -2; //autosize the column

            this.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.SortingEnabled = true;
            SortOrder = System.Windows.Forms.SortOrder.Ascending;
            FullRowSelect = true;
            GridLines = true;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The width is re-applied on every resize so the column keeps fitting the new control
            // width.
            Columns[0].Width = -2;//autosize the column
        }

        public void AddDocuments(List<IDocumentInfo> documents)
        {
            // Single mode looks only at the first document. If it is already shown, nothing
            // changes; otherwise the list is cleared and that document alone is added. For
            // example, adding [B, C] to a list holding A leaves just B.
            if (!_allowMultipleDocuments && documents.Count > 0)
            {
                IDocumentInfo document = documents[0];
                if (ContainsDocument(document))
                {
                    return;
                }
                else
                {
                    Items.Clear();
                    Items.Add(new DocumentExplorerListViewItem(document, _showExtensions));
                }
            }
            else
            {
                // Duplicates are skipped by ID, including repeats within the incoming list,
                // because each added item is seen by the next ContainsDocument call.
                foreach (IDocumentInfo document in documents)
                {
                    if (ContainsDocument(document))
                    {
                        continue;
                    }
                    else
                    {
                        Items.Add(new DocumentExplorerListViewItem(document, _showExtensions));
                    }
                }
            }
        }

        public void RemoveDocuments()
        {
            // Documents returns a separate list, so removing items does not disturb the loop over
            // it.
            RemoveDocuments(this.Documents);
        }

        public void RemoveDocuments(List<IDocumentInfo> documentsToRemove)
        {
            try
            {
                foreach (IDocumentInfo document in documentsToRemove)
                {
                    // Walking backwards lets Remove run without shifting the indexes still to be
                    // visited; every item with a matching ID is removed.
                    for (int i = Items.Count; i > 0; i--)
                    {
                        System.Windows.Forms.ListViewItem item = Items[i - 1];
                        if (item is DocumentExplorerListViewItem &&
                            (item as DocumentExplorerListViewItem).Document.ID == document.ID)
                        {
                            Items.Remove(item);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; items removed before the failure stay removed.
                Business.Util.CMSLogger.Logger.Error(e);
            }
        }

        public bool ContainsDocument(IDocumentInfo documentInfo)
        {
            foreach (System.Windows.Forms.ListViewItem item in Items)
            {
                // IDs are compared through Tag, which DocumentExplorerListViewItem sets to its
                // document. Each call is a linear scan over Items.
                if ((item.Tag as IDocumentInfo).ID == documentInfo.ID)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
