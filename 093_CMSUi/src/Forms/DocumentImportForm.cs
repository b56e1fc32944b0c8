/*
 * Provides a dialog for picking local files and importing them into a folder of a client, case or
 * other entity's document tree. OnLoad builds one root node from InfoDes. The left list collects
 * file paths added through OnAddDocuments. OnImportDocuments passes the checked paths and the
 * selected FolderTreeNode to ExplorerFolderAction.Instance.ImportDocuments on a background STA
 * thread while a modal ProgressWindow is shown. Documents the importer adds collect in
 * importedDocuments, which the caller reads through Documents. InfoDes and MultiSelect must be set
 * before the form is shown, because OnLoad reads both.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using CMS.Ui;
using CMS.Ui.Util;

using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Scanning.Wizard.TreeView;
using CMS.Ui.Archive;
using CMS.Ui.Archive.Util;
using CMS.Ui.Doc.Images;
using CMS.Ui.Doc.Folder;
using CMS.Business.DataDriven;
using CMS.Ui.Doc.Controller;
using CMS.Business.Domain;

namespace CMS.Ui.Forms
{
    public class DocumentImportForm : CMSForm
    {
        private System.Windows.Forms.Panel southPanel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Panel leftFillPanel;
        private System.Windows.Forms.Button addButton;
        private Button importButton;
        private System.Windows.Forms.Splitter splitter;
        private System.Windows.Forms.Panel fillPanel;
        private BaseTreeView explorerTreeView;

        /// <summary>
        /// Holds one item per added file: Text is the file name and Tag is the full path, which is
        /// the key for duplicate checks and for removal after import.
        /// </summary>
        private BaseListView documentsListView;
        private ColumnHeader nameHeader;

        /// <summary>
        /// Written onto acceptButton once an import has started.
        /// </summary>
        private static readonly string OK = "OK";
        private static readonly string NONE = "None";

        /// <summary>
        /// Read in OnLoad to choose the tree's root node; if it is left null the tree stays empty
        /// and no folder can be selected.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;
        /// <summary>
        /// Shared with the import worker, which appends to it; OnImportDocuments reads only the
        /// entries past the count taken before the worker starts.
        /// </summary>
        private List<IDocumentInfo> importedDocuments = null;
        private bool imported = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// When true, the file dialog allows several files, the Import button is hidden and OK is
        /// always enabled, so OK runs the import. When false, OK needs a checked file and a
        /// selected FolderTreeNode.
        /// </summary>
        public bool MultiSelect { get; set; } = true;

        public IDDInfoDescriptor InfoDes
        {
            get { return infoDes; }
            set { infoDes = value; }
        }

        /// <summary>
        /// Returns the same list the worker fills, so it accumulates documents across every import
        /// run in one showing of the dialog.
        /// </summary>
        public List<IDocumentInfo> Documents
        {
            get
            {
                return importedDocuments;
            }
        }

        public DocumentImportForm() : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();


            // Must run after InitializeComponent, because it attaches handlers to controls that
            // InitializeComponent creates.
            CustomInitializeComponent();
        }

        /// <summary>
        /// HideSelection false keeps the target folder highlighted while focus is in the file list.
        /// The list is created here, so Documents is empty rather than null before any import.
        /// </summary>
        private void CustomInitializeComponent()
        {
            explorerTreeView.HideSelection = false;

            ((TreeView)this.explorerTreeView).BeforeExpand += new TreeViewCancelEventHandler(this.OnBeforeExpand);
            ((TreeView)this.explorerTreeView).AfterSelect += new TreeViewEventHandler(this.OnAfterSelect);

            ((ListView)this.documentsListView).ItemChecked += new ItemCheckedEventHandler(this.OnDocumentChecked);

            this.importedDocuments = new List<IDocumentInfo>();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The designer title holds a {0} placeholder, which is filled with the current domain
            // name.
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
            // Uses the same rule as the other handlers: always enabled under MultiSelect,
            // otherwise only with a checked file and a FolderTreeNode selected.
            acceptButton.Enabled = MultiSelect || (documentsListView.CheckedItems.Count != 0
                && ((TreeView)this.explorerTreeView).SelectedNode != null
                && ((TreeView)this.explorerTreeView).SelectedNode is FolderTreeNode);
            
            importButton.Visible = MultiSelect;

            // The client test comes first, so a descriptor that is both a client and a case
            // descriptor gets the client tree with client folders shown.
            if (infoDes is IClientInfoDescriptor)
            {
                ClientTreeNode clientNode = new ClientTreeNode(infoDes as IClientInfoDescriptor);
                clientNode.ShowClientFolders = true;
                clientNode.ShowDocuments = false;
                ((TreeView)this.explorerTreeView).Nodes.Add(clientNode);
                // Expanding raises BeforeExpand, where OnBeforeExpand calls Load on the node.
                clientNode.Expand();
            }
            else if (infoDes is ICaseInfoDescriptor)
            {
                CaseTreeNode caseNode = new CaseTreeNode(infoDes as ICaseInfoDescriptor);
                caseNode.ShowDocuments = false;
                ((TreeView)this.explorerTreeView).Nodes.Add(caseNode);
                caseNode.Expand();
            }
            else if (infoDes != null)
            {
                EntityTreeNode entityNode = new EntityTreeNode(infoDes);
                entityNode.ShowDocuments = false;
                ((TreeView)this.explorerTreeView).Nodes.Add(entityNode);
                entityNode.Expand();
            }
            // Selecting the root's first child raises AfterSelect, which refreshes the buttons;
            // with no children, no folder is preselected.
            if (((TreeView)this.explorerTreeView).Nodes.Count > 0)
            {
                if (((TreeView)this.explorerTreeView).Nodes[0].FirstNode != null)
                    ((TreeView)this.explorerTreeView).SelectedNode = ((TreeView)this.explorerTreeView).Nodes[0].FirstNode;
            }
        }
        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Import needs at least one checked file and a FolderTreeNode as the target.
            importButton.Enabled = documentsListView.CheckedItems.Count != 0
                && ((TreeView)this.explorerTreeView).SelectedNode != null
                && ((TreeView)this.explorerTreeView).SelectedNode is FolderTreeNode;
            acceptButton.Enabled = MultiSelect || (documentsListView.CheckedItems.Count != 0
                && ((TreeView)this.explorerTreeView).SelectedNode != null
                && ((TreeView)this.explorerTreeView).SelectedNode is FolderTreeNode);
        }

        private void OnDocumentChecked(object sender, ItemCheckedEventArgs e)
        {
            // Add is available only while nothing is checked, so checked files must be imported or
            // unchecked before more can be picked.
            addButton.Enabled = documentsListView.CheckedItems.Count == 0;
            importButton.Enabled = documentsListView.CheckedItems.Count != 0
                && ((TreeView)this.explorerTreeView).SelectedNode != null
                && ((TreeView)this.explorerTreeView).SelectedNode is FolderTreeNode;
            acceptButton.Enabled = MultiSelect || (documentsListView.CheckedItems.Count != 0
                && ((TreeView)this.explorerTreeView).SelectedNode != null
                && ((TreeView)this.explorerTreeView).SelectedNode is FolderTreeNode);
        }

        /// <summary>
        /// Event handler for a node expanding.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A TreeViewCancel event arguement containing the event data.</param>
        protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Calls Load on the node each time it is about to expand.
            BaseTreeNode node = e.Node as BaseTreeNode;
            node.Load();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Asks for confirmation only when OK is enabled and Documents already holds imported
            // entries; answering No keeps the dialog open.
            if (acceptButton.Enabled && Documents.Count > 0)
            {
                if (MessageBox.Show("Canceling will result in your task not being completed, are you sure you want to cancel?",
                    string.Format("{0} - Confirm Cancel", DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
            }
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            // Checked files are imported first. The dialog still closes with OK even if the import
            // returns early because nothing is checked or no folder is selected.
            if (documentsListView.Items.Count > 0)
            {
                OnImportDocuments(sender, e);
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        public void OnAddDocuments(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Title = string.Format("{0} - Import Documents", DomainManager.Instance.Domain);
            fileDialog.Multiselect = MultiSelect;
            fileDialog.InitialDirectory = ImportExistingLocation.Location;
            fileDialog.CheckFileExists = true;
            fileDialog.CheckPathExists = true;
            // Each filter is a label|pattern pair; the first pair, all files, is the one initially
            // shown.
            StringBuilder sb = new StringBuilder();
            sb.Append("All files (*.*)|*.*");
            sb.Append("|Microsoft word files (*.doc)|*.doc");
            sb.Append("|Adobe Acrobat Document (*.pdf)|*.pdf");
            sb.Append("|Microsoft word template files (*.dot)|*.dot");
            sb.Append("|Rich text files (*.rtf)|*.rtf");
            sb.Append("|Text files (*.txt)|*.txt");
            sb.Append("|Tif files (*.tif)|*.tif");
            sb.Append("|Jpg files (*.jpg)|*.jpg");
            sb.Append("|Bitmap files (*.bmp)|*.bmp");
            fileDialog.Filter = sb.ToString();
            if (fileDialog.ShowDialog() == DialogResult.Cancel || fileDialog.FileNames.Length == 0)
                return;
            foreach (string filename in fileDialog.FileNames)
            {
                // Tag holds the full path, so a file already in the list is skipped. The
                // comparison is case-sensitive, so the same path in different case counts as new.
                bool alreadyAdded = false;
                foreach (ListViewItem item in documentsListView.Items)
                {
                    if (item.Tag != null && item.Tag.Equals(filename))
                    {
                        alreadyAdded = true;
                        break;
                    }
                }
                if (alreadyAdded)
                    continue;

                ListViewItem lvItem = documentsListView.Items.Add(FileSystemLayer.GetFileName(filename));
                lvItem.Tag = filename;
                lvItem.ImageIndex = DocumentImageUtil.GetImageIndex(filename);
                // Setting Checked raises ItemChecked, so OnDocumentChecked also updates the
                // buttons for each new item.
                lvItem.Checked = true;
            }

            importButton.Enabled = documentsListView.CheckedItems.Count != 0
                && ((TreeView)this.explorerTreeView).SelectedNode != null
                && ((TreeView)this.explorerTreeView).SelectedNode is FolderTreeNode;

            // New files are added checked, so Add becomes disabled after any new file is added.
            addButton.Enabled = documentsListView.CheckedItems.Count == 0;
        }

        private void OnImportDocuments(object sender, EventArgs e)
        {

            if (documentsListView.Items.Count == 0)
            {
                MessageBox.Show("Please add a document before attempting to perform an import.",
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else if (documentsListView.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please check the document you would like to import.",
                    DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Without a selected FolderTreeNode the import stops with no message, and the list is
            // left untouched.
            FolderTreeNode selectedFolderNode = ((TreeView)this.explorerTreeView).SelectedNode as FolderTreeNode;
            if (selectedFolderNode == null)
                return;

            // Only the checked paths are passed to the importer. The removal
            // step below drops only the checked items.
            List<string> files = new List<string>();
            foreach (ListViewItem item in ((ListView)this.documentsListView).CheckedItems)
            {
                files.Add(item.Tag as string);
            }

            // Computed before the checked items are removed, so it reflects the state at the start
            // of the import.
            acceptButton.Enabled = MultiSelect || (documentsListView.CheckedItems.Count != 0
                && ((TreeView)this.explorerTreeView).SelectedNode != null
                && ((TreeView)this.explorerTreeView).SelectedNode is FolderTreeNode);

            // Cancel is not re-enabled anywhere in this form, so it stays disabled once any import
            // has started.
            cancelButton.Enabled = false;
            acceptButton.Text = DocumentImportForm.OK;
            imported = true;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ProgressWindow progress = new ProgressWindow();
                progress.Text = "Importing";
                InfoFolder infoFolder = new InfoFolder(infoDes, selectedFolderNode.Folder);
                // Only this run's additions get tree nodes. For example, 2 documents from an
                // earlier run plus 3 now gives Skip(2) over 5 entries, which yields the 3 new
                // ones.
                int previousCount = importedDocuments.Count;
                // ImportDocuments receives this array as its single object parameter, in this
                // order: target folder, progress window, paths, result list.
                object[] arguments = { infoFolder, progress, files.ToArray(), importedDocuments };
                Thread worker = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ExplorerFolderAction.Instance.ImportDocuments));
                // The worker runs in a single-threaded apartment, which must be set before Start.
                worker.SetApartmentState(System.Threading.ApartmentState.STA);
                worker.Start(arguments);
                // ShowDialog blocks this handler until the progress window closes; the worker
                // holds the window in its arguments, and the tree and list are updated only
                // afterwards.
                progress.ShowDialog();
                try
                {
                    // Adds a tree node for each document that this import added to
                    // importedDocuments.
                    foreach (IDocumentInfo doc in importedDocuments.Skip(previousCount))
                    {
                        DocumentTreeNode treeNode = new DocumentTreeNode(doc);
                        selectedFolderNode.Nodes.Add(treeNode);
                        selectedFolderNode.Expand();
                    }
                    // Removes one checked item per imported path. Duplicates were refused when
                    // adding, so one match is enough; unchecked items stay for a later import.
                    foreach (string file in files)
                    {
                        foreach (ListViewItem item in documentsListView.Items)
                        {
                            if (item.Tag.Equals(file) && item.Checked)
                            {
                                item.Remove();
                                break;
                            }
                        }
                    }
                    // Add returns once no checked items remain.
                    addButton.Enabled = documentsListView.CheckedItems.Count == 0;
                }
                catch (System.Exception)
                {
                }
            }
            catch (System.Exception exc)
            {
                // Failures on this thread before or during the progress dialog are logged and
                // reported. Errors in the tree and list update are swallowed by the inner catch.
                CMSLogger.Logger.Error(exc);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Import the document(s).",
                    DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            CustomItemSorter listViewItemSorter1 = new CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentImportForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.leftFillPanel = new System.Windows.Forms.Panel();
            this.documentsListView = new CMS.Ui.Forms.BaseListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.addButton = new System.Windows.Forms.Button();
            this.importButton = new System.Windows.Forms.Button();
            this.splitter = new System.Windows.Forms.Splitter();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.explorerTreeView = new BaseTreeView();
            this.southPanel.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.leftFillPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
            this.southPanel.Controls.Add(this.importButton);
            this.southPanel.Controls.Add(this.addButton);
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 318);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(609, 43);
            this.southPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Enabled = false;
            this.acceptButton.Location = new System.Drawing.Point(450, 8);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "OK";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(531, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // leftPanel
            // 
            this.leftPanel.Controls.Add(this.leftFillPanel);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(241, 318);
            this.leftPanel.TabIndex = 1;
            // 
            // leftFillPanel
            // 
            this.leftFillPanel.Controls.Add(this.documentsListView);
            this.leftFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftFillPanel.Location = new System.Drawing.Point(0, 0);
            this.leftFillPanel.Name = "leftFillPanel";
            this.leftFillPanel.Size = new System.Drawing.Size(241, 318);
            this.leftFillPanel.TabIndex = 1;
            // 
            // documentsListView
            // 
            this.documentsListView.CheckBoxes = true;
            this.documentsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader});
            listViewItemSorter1.Column = 0;
            listViewItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            this.documentsListView.CustomListItemComparer = listViewItemSorter1;
            this.documentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsListView.FullRowSelect = true;
            this.documentsListView.GridLines = true;
            this.documentsListView.Location = new System.Drawing.Point(0, 0);
            this.documentsListView.MenuCommandsDisplayed = false;
            this.documentsListView.MultiSelect = false;
            this.documentsListView.Name = "documentsListView";
            this.documentsListView.PaintSortedColumnBackground = false;
            this.documentsListView.Preferences = null;
            this.documentsListView.Size = new System.Drawing.Size(241, 318);
            this.documentsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.documentsListView.SortingEnabled = true;
            this.documentsListView.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.documentsListView.TabIndex = 0;
            this.documentsListView.UseColumnMenuCommands = false;
            this.documentsListView.UseCompatibleStateImageBehavior = false;
            this.documentsListView.View = System.Windows.Forms.View.Details;
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 237;
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(137, 8);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(47, 23);
            this.addButton.TabIndex = 1;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.OnAddDocuments);
            // 
            // importButton
            // 
            this.importButton.Enabled = false;
            this.importButton.Location = new System.Drawing.Point(190, 8);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(47, 23);
            this.importButton.TabIndex = 0;
            this.importButton.Text = "Import";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.OnImportDocuments);
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(241, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 318);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.explorerTreeView);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(244, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(365, 318);
            this.fillPanel.TabIndex = 3;
            // 
            // explorerTreeView
            // 
            this.explorerTreeView.AllowDrop = true;
            this.explorerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTreeView.ImageIndex = 0;
            this.explorerTreeView.Location = new System.Drawing.Point(0, 0);
            this.explorerTreeView.MultiSelect = false;
            this.explorerTreeView.Name = "explorerTreeView";
            this.explorerTreeView.SelectedImageIndex = 0;
            this.explorerTreeView.SelectedNodes = (List<TreeNode>)resources.GetObject("explorerTreeView.SelectedNodes");
            this.explorerTreeView.Size = new System.Drawing.Size(365, 318);
            this.explorerTreeView.TabIndex = 1;
            // 
            // DocumentImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 361);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.southPanel);
            this.Name = "DocumentImportForm";
            this.Text = "{0} - Import Documents";
            this.southPanel.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.leftFillPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
