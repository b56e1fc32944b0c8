/*
 * Shows documents in a details-mode list view and lets the user open or drag them. Each row's Tag
 * holds its IDocumentInfo, and that is how SelectedDocuments and DragDropDocuments get documents
 * back from the selected rows; AddDocument is the only method here that sets it. A left
 * double-click opens the first selected document. An item drag hands DoDragDrop a list of
 * DocumentDragDropItem wrappers, each keeping the document and its row, so a drop target can call
 * RemoveFromSource to delete that row. The optional folder path column is fixed at construction
 * and must stay in step with the sub-item AddDocument appends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Util;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;

namespace CMS.Ui.Forms.Doc
{
    /// <summary>
    /// Summary description for DocumentListView.
    /// </summary>
    public class DocumentListView : BaseListView
    {
        /// <summary>
        /// Set only by the constructor; it decides both whether the second column exists and
        /// whether AddDocument adds a matching sub-item, so rows and columns stay aligned.
        /// </summary>
        private bool _filePathColumnEnabled = false;

        public DocumentListView(bool filePathColumnEnabled)
        {
            _filePathColumnEnabled = filePathColumnEnabled;

            ColumnHeader header = new ColumnHeader();
            header.Text = "Name";
            header.Name = "name";
            // In WinForms a width of -2 sizes the column to its header text; AddDocument later
            // resizes it to fit item content.
            header.Width = -2;
            this.Columns.Add(header);

            this.View = System.Windows.Forms.View.Details;

            if (_filePathColumnEnabled)
            {
                ColumnHeader ch = new ColumnHeader();
                ch.Text = "Folder Path";
                ch.Width = 150;
                ch.Name = "folderpath";
                this.Columns.Add(ch);
            }

            // Drag and double-click are wired once per instance; both handlers work from the
            // current selection rather than from the item in the event.
            this.ItemDrag += new ItemDragEventHandler(OnDocumentItemDrag);
            this.MouseDoubleClick += new MouseEventHandler(DocumentListView_MouseDoubleClick);
        }

        /// <summary>
        /// Add Document To Control
        /// </summary>
        /// <param name="docInfo">IDocumentInfo</param>
        public void AddDocument(IDocumentInfo docInfo)
        {
            ListViewItem item = new ListViewItem();
            item.ImageIndex = DocumentImageUtil.GetImageIndex(docInfo.Name);
            item.Text = docInfo.Name;
            // SelectedDocuments and DragDropDocuments read this Tag back; a row without an
            // IDocumentInfo Tag is skipped by both.
            item.Tag = docInfo;

            if (_filePathColumnEnabled)
            {
                // Added as the first sub-item so it lands under the Folder Path column; the folder
                // path is looked up again for every document added.
                item.SubItems.Add(DocumentFolderMgmtSessionSingleton.Instance.GetFolderPath(docInfo.FolderID).ToString());
            }
            item.ToolTipText = "Created on: " + docInfo.Created.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.LongDatePattern));

            Items.Add(item);

            // Sizes the name column to its widest item, then caps it at 200 pixels: content
            // needing 340 pixels ends at 200, while 120 stays 120. This runs after every add, so
            // the width follows the longest name so far.
            Columns["name"].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            if (Columns["name"].Width > 200)
            {
                Columns["name"].AutoResize(ColumnHeaderAutoResizeStyle.None);
                Columns["name"].Width = 200;
            }
        }

        /// <summary>
        /// Reacts only to a left-button double-click and opens the first entry of SelectedDocuments
        /// through DocumentOpenHelper; any exception raised on the way, including one from reading
        /// that first entry, is logged instead of shown.
        /// </summary>
        private void DocumentListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {

            // Only want the double click picked up with the left button not the right.
            if (e.Clicks == 2 && e.Button == MouseButtons.Left)
            {
                try
                {
                    IDocumentInfo docInfo;
                    //since we dont allow multiselect
                    //we will get whatver document was returned from selectedDocuments
                    docInfo = this.SelectedDocuments[0];
                    if (docInfo == null)
                        return;
                    DocumentOpenHelper.OpenDocument(docInfo, null, false);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }
        }

        /// <summary>
        /// Remove all documents from control
        /// </summary>
        public void RemoveAll()
        {
            this.Items.Clear();
        }

        /// <summary>
        /// Documents selected in the listview.
        /// </summary>
        public List<IDocumentInfo> SelectedDocuments
        {
            // Builds a new list on every read, in SelectedItems order, leaving out rows whose Tag
            // is not an IDocumentInfo; with nothing selected it returns an empty list, not null.
            get
            {
                ListView.SelectedListViewItemCollection items = this.SelectedItems;
                List<IDocumentInfo> documents = new List<IDocumentInfo>();
                
                foreach (ListViewItem item in items)
                {
                    if (item == null)
                        continue;
                    
                    IDocumentInfo document = item.Tag as IDocumentInfo;

                    if (document == null)
                        continue;

                    documents.Add( document );
                }
                return documents;
            }

        }

        /// <summary>
        /// Selected document to drag drop.
        /// </summary>
        public List<IDragDropItem<IDocumentInfo>> DragDropDocuments
        {
            // Uses the same filtering as SelectedDocuments, but wraps each document with its row
            // so the drop side can remove that row later.
            get
            {
                ListView.SelectedListViewItemCollection items = this.SelectedItems;
                List<IDragDropItem<IDocumentInfo>> documents = new List<IDragDropItem<IDocumentInfo>>();

                foreach (ListViewItem item in items)
                {
                    if (item == null)
                        continue;

                    IDocumentInfo document = item.Tag as IDocumentInfo;

                    if (document == null)
                        continue;

                    DocumentDragDropItem doc = new DocumentDragDropItem(item, document);
                    documents.Add(doc);
                }
                return documents;
            }
        }



        #region Events
        /// <summary>
        /// Starts a drag only when at least one selected row carries a document; the drag data is
        /// the wrapper list itself, and only the Copy effect is offered.
        /// </summary>
        private void OnDocumentItemDrag(object sender, ItemDragEventArgs e)
        {
            List<IDragDropItem<IDocumentInfo>> items = this.DragDropDocuments;
            if (items != null && items.Count > 0)
                DoDragDrop(items, DragDropEffects.Copy);

        }

        private void OnDocumentRemoved(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex) 
            {
                CMSLogger.Logger.Error(ex);
            }
        }
        #endregion

    }

    /// <summary>
    /// Document drag drop item for shunting document across.
    /// </summary>
    public class DocumentDragDropItem : IDragDropItem< IDocumentInfo>
    {
        /// <summary>
        /// The row this document came from; RemoveFromSource uses it to take the row out of its
        /// list view.
        /// </summary>
        private ListViewItem _item = null;
        private IDocumentInfo _doc = null;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="item">item</param>
        /// <param name="docInfo">docInfo</param>
        public DocumentDragDropItem(ListViewItem item, IDocumentInfo docInfo)
        {
            _item = item;
            _doc = docInfo;
        }
        /// <summary>
        /// Items
        /// </summary>
        public IDocumentInfo Item
        {
            get { return _doc; }
        }

        /// <summary>
        /// Remove from source;
        /// </summary>
        public void RemoveFromSource()
        {
            // A null row is ignored, so a wrapper built without a row does nothing here.
            if (_item != null)
            {
                _item.Remove();
            }
        }

    }
}
