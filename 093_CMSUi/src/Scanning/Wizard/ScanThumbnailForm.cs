/*
 * Lets the user group scanned page images into named split documents. The caller passes page paths
 * through SplitPages and an outside list view through ListView. Thumbnails fill the left pane and
 * merged documents are listed on the right. A page set joins a document either by dropping a
 * List<string> of paths on the right list or through the Merge popup on selected thumbnails. Both
 * paths ask SplitDocumentNameSelectorDialog for a name, record the document and remove the
 * selected thumbnails. Undo puts a document's pages back as thumbnails. The form and both menu
 * commands share the same docNames and splitItems lists, and the caller reads the result from
 * SplitItems or SplitDocumentData.
 */
using CMS.Business.Domain;
using CMS.Ui.Forms;
using CMS.Ui.MenuCommands;
using CMS.Ui.Preference;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CMS.Ui.Scanning.Wizard
{
    /// <summary>
    /// Done closes with DialogResult.OK and Cancel closes with DialogResult.Cancel, so a caller can
    /// check ShowDialog's result before reading SplitItems or SplitDocumentData.
    /// </summary>
    public class ScanThumbnailForm : CMSPreferenceForm
    {
        private System.Windows.Forms.Panel southPanel;
        private System.Windows.Forms.Panel eastPanel;
        private System.Windows.Forms.Splitter splitter;
        private System.Windows.Forms.Panel westPanel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.ListView mergeListView;
        private System.Windows.Forms.ColumnHeader documentNameHeader;
        private System.Windows.Forms.Button zoomButton;

        /// <summary>
        /// Sets the page for thumbnailing.
        /// </summary>
        public ArrayList SplitPages
        {
            set
            {
                // A null or empty list leaves the form as it was, including earlier pages and the
                // zoom state. Otherwise the folder comes from the first path only, so pages in
                // other directories do not decide it.
                if (value == null || value.Count == 0)
                    return;

                this.splitPages = value;

                this.thumbnailView.CanLoad = true;
                this.thumbnailView.FolderName = Path.GetDirectoryName(value[0] as string);

                // Zoom is enabled only while the thumbnail view holds at least one item, since
                // OnZoomClicked has nothing to show otherwise.
                this.zoomButton.Enabled = (this.thumbnailView.Items.Count != 0);
            }
        }

        /// <summary>
        /// Retrieves all the split document names and its corresponding split pages.
        /// </summary>
        public ArrayList SplitItems
        {
            get
            {
                return splitItems;
            }
        }

        /// <summary>
        /// Retrieves all the split document names and its corresponding split pages as an object of list of split documents.
        /// </summary>
        public List<SplitDocumentData> SplitDocumentData
        {
            get
            {
                // A new list is built on every read, so changes to it do not reach splitItems.
                // Each entry is the SplitDocument of one merged item, in merge order.
                List<SplitDocumentData> splitDocuments = new List<SplitDocumentData>();
                foreach (SplitDocumentListViewItem item in this.splitItems)
                {
                    splitDocuments.Add(item.SplitDocument);
                }
                return splitDocuments;
            }
        }

        public System.Windows.Forms.ListView ListView
        {
            set
            {
                this.listView = value;
            }
        }

        /// <summary>
        /// Holds the names already given to merged documents. It is handed to the name dialog as
        /// CurrentDocs and changed in place by the drop handler and both menu commands, so it must
        /// stay in step with splitItems.
        /// </summary>
        private ArrayList docNames = new ArrayList();

        // Used to save the scanned pages retrieved from the file system.
        private ArrayList splitPages = null;

        // Used for merging thumbnails. This arraylist contains all the SplitDocumentListViewItem.
        private ArrayList splitItems = new ArrayList();

        /// <summary>
        /// Set through ListView and only passed on to the name dialog and the menu commands.
        /// </summary>
        private ListView listView = null;

        private ThumbnailView thumbnailView = null;

        public ScanThumbnailForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.thumbnailView != null)
                {
                    // Thumbnails are released only on explicit disposal, not when called from a
                    // finalizer.
                    this.thumbnailView.ClearThumbnails();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.southPanel = new System.Windows.Forms.Panel();
            this.zoomButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
            this.eastPanel = new System.Windows.Forms.Panel();
            this.mergeListView = new System.Windows.Forms.ListView();
            this.documentNameHeader = new System.Windows.Forms.ColumnHeader();
            this.thumbnailView = new CMS.Ui.Forms.ThumbnailView();
            this.splitter = new System.Windows.Forms.Splitter();
            this.westPanel = new System.Windows.Forms.Panel();
            this.southPanel.SuspendLayout();
            this.eastPanel.SuspendLayout();
            this.westPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // southPanel
            //
            this.southPanel.Controls.Add(this.zoomButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 470);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(685, 44);
            this.southPanel.TabIndex = 0;
            //
            // zoomButton
            //
            this.zoomButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.zoomButton.Enabled = false;
            this.zoomButton.Location = new System.Drawing.Point(436, 9);
            this.zoomButton.Name = "zoomButton";
            this.zoomButton.Size = new System.Drawing.Size(75, 23);
            this.zoomButton.TabIndex = 0;
            this.zoomButton.Text = "Zoom";
            this.zoomButton.UseVisualStyleBackColor = true;
            this.zoomButton.Click += new System.EventHandler(this.OnZoomClicked);

            //
            // cancelButton
            //
            this.cancelButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.cancelButton.Location = new System.Drawing.Point(598, 9);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            //
            // acceptButton
            //
            this.acceptButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.acceptButton.Location = new System.Drawing.Point(517, 9);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 1;
            this.acceptButton.Text = "Done";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            //
            // eastPanel
            //
            this.eastPanel.Controls.Add(this.mergeListView);
            this.eastPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.eastPanel.Location = new System.Drawing.Point(454, 0);
            this.eastPanel.Name = "eastPanel";
            this.eastPanel.Size = new System.Drawing.Size(231, 470);
            this.eastPanel.TabIndex = 1;
            //
            // mergeListView
            //
            this.mergeListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.documentNameHeader});
            this.mergeListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mergeListView.FullRowSelect = true;
            this.mergeListView.GridLines = true;
            this.mergeListView.Location = new System.Drawing.Point(0, 0);
            this.mergeListView.Name = "mergeListView";
            this.mergeListView.Size = new System.Drawing.Size(231, 470);
            this.mergeListView.TabIndex = 0;
            this.mergeListView.UseCompatibleStateImageBehavior = false;
            this.mergeListView.View = System.Windows.Forms.View.Details;
            //
            // documentNameHeader
            //
            this.documentNameHeader.Text = "Name";
            this.documentNameHeader.Width = 227;
            //
            // thumbnailView
            //
            this.thumbnailView.AllowDrop = true;
            this.thumbnailView.CanLoad = false;
            this.thumbnailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbnailView.FolderName = "";
            this.thumbnailView.ImageFilenames = null;
            this.thumbnailView.Location = new System.Drawing.Point(0, 0);
            this.thumbnailView.Name = "thumbnailView";
            this.thumbnailView.Size = new System.Drawing.Size(451, 470);
            this.thumbnailView.TabIndex = 0;
            this.thumbnailView.ThumbBorderColor = System.Drawing.Color.Wheat;
            this.thumbnailView.ThumbNailSize = 256;
            this.thumbnailView.UseCompatibleStateImageBehavior = false;
            this.thumbnailView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnDoubleClick);
            this.thumbnailView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnPopup);

            //
            // splitter
            //
            this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter.Location = new System.Drawing.Point(451, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 470);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            //
            // westPanel
            //
            this.westPanel.Controls.Add(this.thumbnailView);
            this.westPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.westPanel.Location = new System.Drawing.Point(0, 0);
            this.westPanel.Name = "westPanel";
            this.westPanel.Size = new System.Drawing.Size(451, 470);
            this.westPanel.TabIndex = 3;
            //
            // ScanThumbnailForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(685, 514);
            this.Controls.Add(this.westPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.eastPanel);
            this.Controls.Add(this.southPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "ScanThumbnailForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "{0} - Thumbnail Detection";
            this.southPanel.ResumeLayout(false);
            this.eastPanel.ResumeLayout(false);
            this.westPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void CustomInitializeComponent()
        {
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);


            //Register mouse events.
            this.mergeListView.AllowDrop = true;
            this.mergeListView.DragOver += new DragEventHandler(mergeListView_DragOver);
            this.mergeListView.DragDrop += new DragEventHandler(mergeListView_DragDrop);
            this.mergeListView.MouseUp += new MouseEventHandler(OnMergeListViewMouseUp);
        }

        private void OnMergeListViewMouseUp(object sender, MouseEventArgs e)
        {
            // Only a right click with at least one merged document selected opens the Undo menu.
            // The command gets the same shared lists, so undoing updates this form's state
            // directly.
            if (e.Button != MouseButtons.Right)
                return;

            PopupMenu menu = new PopupMenu();
            if (this.mergeListView.SelectedItems.Count > 0)
            {
                menu.MenuCommands.Add(new UndoMergeMenuCommand(this.thumbnailView, this.listView, this.docNames, this.splitItems, this.mergeListView));
                menu.TrackPopup(this.thumbnailView, this.thumbnailView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Layout is stored under the fixed key "ScanThumbnailForm" and saved again in
            // OnClosing before the base closing logic runs.
            LoadPreferences("ScanThumbnailForm");
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            SavePreferences("ScanThumbnailForm");

            base.OnClosing(e);
        }

        private void mergeListView_DragDrop(object sender, DragEventArgs e)
        {
            List<string> filepaths = new List<string>();

            // Only a drag carrying a List<string> of paths is handled. DragOver has already
            // refused drops that name missing files, so no drop event arrives for them.
            if (!e.Data.GetDataPresent(filepaths.GetType()))
            {
                return;
            }

            filepaths = (List<string>)e.Data.GetData(filepaths.GetType());

            //Merge scanned pages
            SplitDocumentNameSelectorDialog dialog = new SplitDocumentNameSelectorDialog(this.listView);
            // The paths are copied into one ArrayList, which serves as both the dialog's preview
            // list and the new document's pages.
            ArrayList pages = new ArrayList();
            foreach (string path in filepaths)
            {
                pages.Add(path);
            }

            dialog.PagePreview = pages;
            dialog.CurrentDocs = docNames;

            //Show name selector
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            //Create SplitDocument
            SplitDocumentData splitDocument = new SplitDocumentData();
            splitDocument.documentName = dialog.DocumentName;
            dialog.Dispose();
            splitDocument.pages = pages;

            //Create SplitItemDocument
            SplitDocumentListViewItem item = new SplitDocumentListViewItem(splitDocument);
            // splitItems, docNames and mergeListView each gain one entry here.
            // UndoMergeMenuCommand removes the entry from all three, so they must change together.
            this.splitItems.Add(item);
            docNames.Add(splitDocument.documentName);

            //Create ListViewItem
            ListViewItem listItem = new ListViewItem(Path.GetFileName(splitDocument.documentName));
            listItem.Tag = item;
            this.mergeListView.Items.Add(listItem);

            //Remove merged items from thumbnail listview
            List<ListViewItem> itemsToRemove = new List<ListViewItem>();
            foreach (ListViewItem i in this.thumbnailView.SelectedItems)
            {
                itemsToRemove.Add(i);
            }

            foreach (ListViewItem i in itemsToRemove)
            {
                this.thumbnailView.Items.Remove(i);
            }

            // Zoom turns off once every thumbnail has been merged.
            this.zoomButton.Enabled = (this.thumbnailView.Items.Count != 0);
        }

        private void mergeListView_DragOver(object sender, DragEventArgs e)
        { 
            List<string> filepaths = new List<string>();

            if (!e.Data.GetDataPresent(filepaths.GetType()))
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            filepaths = (List<string>)e.Data.GetData(filepaths.GetType());

            //Ensure the filenames are correct
            bool success = true;
            // Every path must exist for a Copy effect, so one missing file refuses the whole drop.
            // An empty list passes the check.
            foreach (string filename in filepaths)
            {
                if (!File.Exists(filename))
                {
                    success = false;
                    break;
                }
            }

            e.Effect = (success) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void OnPopup(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            // Merge is offered only for a non-empty selection, so the command never builds a
            // document without pages.
            if (this.thumbnailView.SelectedItems.Count == 0)
                return;

            PopupMenu menu = new PopupMenu();
            menu.MenuCommands.Add(new MergeThumbnailsMenuCommand(this.thumbnailView, this.listView, this.docNames, this.splitItems, this.mergeListView));
            menu.TrackPopup(this.thumbnailView, this.thumbnailView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
        }

        private void OnDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click reuses the zoom logic, which previews the chosen thumbnail when exactly
            // one is selected.
            OnZoomClicked(sender, EventArgs.Empty);
        }

        private void OnZoomClicked(object sender, EventArgs e)
        {
            ListViewItem item = null;
            // With exactly one selection that thumbnail is shown. With none or several, the first
            // thumbnail is shown, e.g. three selected items still preview Items[0].
            if (this.thumbnailView.SelectedItems.Count == 1)
            {
                item = this.thumbnailView.SelectedItems[0];
            }
            else
            {
                item = (this.thumbnailView.Items.Count != 0) ? this.thumbnailView.Items[0] : null;
            }

            if (item == null)
                return;

            ScanThumbnailPreviewForm form = new ScanThumbnailPreviewForm();
            // Each thumbnail's Tag holds its page path. A non-string Tag yields null, which
            // PreviewPage ignores, leaving the preview empty.
            form.PreviewPage = item.Tag as string;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            //tell parent the DialogResult
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            //tell parent the DialogResult
            this.DialogResult = DialogResult.OK;
            this.Close();

        }

        /// <summary>
        /// Command behind the Merge popup. It works on the view and list references the form passes
        /// in, so its changes land directly in the form's state. Unlike the drop handler, it leaves
        /// the zoom button as it is.
        /// </summary>
        public class MergeThumbnailsMenuCommand : CMSMenuCommand
        {
            private ThumbnailView thumbnailView = null;
            private ListView listView = null;
            private ArrayList docNames = null;
            private ArrayList splitItems = null;
            private ListView mergedListView = null;

            public MergeThumbnailsMenuCommand(ThumbnailView thumbnailView, ListView listView, ArrayList docNames, ArrayList splitItems, ListView mergedListView)
            {
                this.Text = "Merge";
                this.thumbnailView = thumbnailView;
                this.listView = listView;
                this.docNames = docNames;
                this.splitItems = splitItems;
                this.mergedListView = mergedListView;
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                SplitDocumentNameSelectorDialog dialog = new SplitDocumentNameSelectorDialog(this.listView);
                ArrayList pages = new ArrayList();
                // Pages are taken from each selected thumbnail's Tag, in the order SelectedItems
                // lists them.
                foreach (ListViewItem item in this.thumbnailView.SelectedItems)
                {
                    pages.Add(item.Tag);
                }

                dialog.PagePreview = pages;
                dialog.CurrentDocs = docNames;

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                SplitDocumentData splitDocument = new SplitDocumentData();
                splitDocument.documentName = dialog.DocumentName;
                dialog.Dispose();
                splitDocument.pages = pages;

                SplitDocumentListViewItem splitItem = new SplitDocumentListViewItem(splitDocument);
                this.splitItems.Add(splitItem);
                docNames.Add(splitDocument.documentName);

                System.Windows.Forms.ListViewItem listItem = new ListViewItem(Path.GetFileName(splitDocument.documentName));
                listItem.Tag = splitItem;
                this.mergedListView.Items.Add(listItem);

                //Remove merged items from thumbnail listview
                List<ListViewItem> itemsToRemove = new List<ListViewItem>();
                foreach (ListViewItem item in this.thumbnailView.SelectedItems)
                {
                    itemsToRemove.Add(item);
                }

                foreach (ListViewItem item in itemsToRemove)
                {
                    this.thumbnailView.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// Command behind the Undo popup; it reverses the merge of every selected document in the
        /// right list.
        /// </summary>
        public class UndoMergeMenuCommand : CMSMenuCommand
        {
            private ThumbnailView thumbnailView = null;
            private ListView listView = null;
            private ArrayList docNames = null;
            private ArrayList splitItems = null;
            private ListView mergedListView = null;

            public UndoMergeMenuCommand(ThumbnailView thumbnailView, ListView listView, ArrayList docNames, ArrayList splitItems, ListView mergedListView)
            {
                this.Text = "Undo";
                this.thumbnailView = thumbnailView;
                this.listView = listView;
                this.docNames = docNames;
                this.splitItems = splitItems;
                this.mergedListView = mergedListView;
            }

            protected override void OnClick(EventArgs e)
            {
                base.OnClick(e);

                List<ListViewItem> toBeRemoved = new List<ListViewItem>(); 
                foreach (ListViewItem mergedListViewItem in this.mergedListView.SelectedItems)
                {
                    SplitDocumentListViewItem item = mergedListViewItem.Tag as SplitDocumentListViewItem;

                    // The document's pages come back as thumbnails before its name and item are
                    // dropped. docNames.Remove removes only the first equal name. Rows leave the
                    // list after the loop, because SelectedItems would change during enumeration.
                    this.thumbnailView.AddItems(item.SplitDocument.pages.Cast<string>().ToArray());

                    toBeRemoved.Add(mergedListViewItem);
                    docNames.Remove(item.SplitDocument.documentName);
                    this.splitItems.Remove(item);
                }

                foreach (ListViewItem item in toBeRemoved)
                {
                    this.mergedListView.Items.Remove(item);
                }
            }
        }
    }
}
