/*
 * A dialog for picking documents from a tree rooted at a client or case descriptor, with picked
 * documents collected in the list on the right. Before showing it, the caller sets InfoDes,
 * MultiSelect, Mandatory and optionally Documents, then reads Documents after an OK result. OnLoad
 * builds the root node, each expansion loads that node's children on demand, a double-click or
 * Enter on a document node adds it, and Delete or Backspace removes it. After each change the
 * accept button is recomputed: it is enabled when the list has items or a selection is optional.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Ui.Workflow.Editors.Forms
{
    using CMS.Business.DataDriven;
    using CMS.Business.Doc;
    using CMS.Ui.Doc.Images;
    using CMS.Ui.Forms;
    using CMS.Ui.Scanning.Wizard.TreeView;

    public class DocumentSelectForm : CMSForm
    {
        /// <summary>
        /// Root of the tree; only client and case descriptors produce a node in OnLoad.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;
        /// <summary>
        /// When false, adding a document first clears the list, so at most one document is held.
        /// </summary>
        private bool multiSelect = false;
        private Panel southPanel;
        private System.ComponentModel.IContainer components = null;
        private Panel rightPanel;
        private Splitter splitter;
        private Panel fillPanel;
        private DragAndDropRowReorderListView documentsListView;
        private ColumnHeader nameHeader;
        private BaseTreeView explorerTreeView;
        private Button acceptButton;
        private Button cancelButton;
        private static readonly string OK = "OK";
        private static readonly string NONE = "None";
        /// <summary>
        /// When true, the accept button stays disabled while the list is empty; when false, an
        /// empty list can be accepted and the button reads "None".
        /// </summary>
        private bool mandatory = true;

        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        public IDDInfoDescriptor InfoDes
        {
            get {return infoDes; }
            set { infoDes = value; }
        }

        public List<IDocumentInfo> Documents
        {
            get
            {
                // Items are returned in list order, which may reflect drag-and-drop reordering by
                // the user.
                List<IDocumentInfo> list = new List<IDocumentInfo>();

                foreach (ListViewItem item in this.documentsListView.Items)
                {
                    list.Add(item.Tag as IDocumentInfo);
                }

                return list;
            }

            set
            {
                this.documentsListView.Items.Clear();

                if ((null == value) || (0 == value.Count))
                {
                    return;
                }

                foreach (IDocumentInfo doc in value)
                {
                    ListViewItem listItem = new ListViewItem(doc.Name);
                    listItem.ImageIndex = DocumentImageUtil.GetImageIndex(doc);
                    listItem.Tag = doc;
                    this.documentsListView.Items.Add(listItem);
                }

                // Example: mandatory false and no items gives Enabled true and text "None";
                // mandatory true and no items gives Enabled false and text "OK".
                acceptButton.Enabled = (0 != documentsListView.Items.Count) || !mandatory;
                acceptButton.Text = mandatory ? OK : acceptButton.Enabled ? OK : NONE;
            }
        }

        public bool Mandatory
        {
            get { return mandatory; }
            set { 
                mandatory = value;
                // Only the button text changes here; the enabled state is recomputed in OnLoad and
                // after each list change.
                acceptButton.Text = this.Mandatory ? OK : NONE;
            }
        }

        public DocumentSelectForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The designer title "{0} - Select Document" gets the current domain in place of {0}.
            this.Text = String.Format(this.Text, CMS.Business.Domain.DomainManager.Instance.Domain);
            acceptButton.Enabled = (0 != documentsListView.Items.Count) || !mandatory;

            // With no descriptor the tree stays empty and nothing can be picked.
            if (null == infoDes)
            {
                return;
            }

            if (infoDes is IClientInfoDescriptor)
            {
                ClientTreeNode clientNode = new ClientTreeNode(infoDes as IClientInfoDescriptor);
                clientNode.ShowClientFolders = true;
                clientNode.ShowDocuments = true;
                explorerTreeView.Nodes.Add(clientNode);
            }
            else if (infoDes is ICaseInfoDescriptor)
            {
                CaseTreeNode caseNode = new CaseTreeNode(infoDes as ICaseInfoDescriptor);
                caseNode.ShowDocuments = true;
                explorerTreeView.Nodes.Add(caseNode);
            }
        }

        protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // Children are loaded only when a node expands, so large trees are not built up front;
            // every node in this tree must derive from BaseTreeNode.
            BaseTreeNode node = e.Node as BaseTreeNode;
            node.Load();
        }

        private void OnSelectedDocumentKeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                if (0 == this.documentsListView.SelectedItems.Count)
                {
                    return;
                }

                // Only the first selected item is removed, even if more are selected.
                this.documentsListView.SelectedItems[0].Remove();
                acceptButton.Enabled = (0 != documentsListView.Items.Count) || !mandatory;
                acceptButton.Text = mandatory ? OK : NONE;
            }
        }

        private void OnDocumentSelected(object sender, EventArgs e)
        {
            DocumentTreeNode node = this.explorerTreeView.SelectedNode as DocumentTreeNode;

            if (null == node)
            {
                return;
            }

            // A document already in the list is not added again, as matched by Contains through
            // the document's Equals.
            if (this.Documents.Contains(node.Document))
            {
                return;
            }

            if (!multiSelect)
            {
                this.documentsListView.Items.Clear();
            }

            ListViewItem listItem = new ListViewItem(node.Document.Name);
            listItem.ImageIndex = DocumentImageUtil.GetImageIndex(node.Document);
            listItem.Tag = node.Document;
            this.documentsListView.Items.Add(listItem);
            acceptButton.Enabled = (0 != documentsListView.Items.Count) || !mandatory; ;
            acceptButton.Text = mandatory ? OK : acceptButton.Enabled ? OK : NONE;
        }

        /// <summary>
        /// Overload for the tree's KeyDown, so Enter does the same as a double-click.
        /// </summary>
        private void OnDocumentSelected(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.OnDocumentSelected(sender, EventArgs.Empty);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void acceptButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            CustomItemSorter customItemSorter1 = new CMS.Ui.Forms.CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentSelectForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.documentsListView = new CMS.Ui.Forms.DragAndDropRowReorderListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.splitter = new System.Windows.Forms.Splitter();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.explorerTreeView = new CMS.Ui.Forms.BaseTreeView();
            this.southPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // southPanel
            // 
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
            this.acceptButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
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
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(531, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.documentsListView);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(401, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(208, 318);
            this.rightPanel.TabIndex = 1;
            // 
            // documentsListView
            // 
            this.documentsListView.AllowDrop = true;
            this.documentsListView.AllowRowReorder = true;
            this.documentsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader});
            this.documentsListView.CustomListItemComparer = customItemSorter1;
            this.documentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.None;
            this.documentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentsListView.CustomListItemComparer = customItemSorter1;
            this.documentsListView.FullRowSelect = true;
            this.documentsListView.GridLines = true;
            this.documentsListView.HideSelection = false;
            this.documentsListView.Location = new System.Drawing.Point(0, 0);
            this.documentsListView.MenuCommandsDisplayed = false;
            this.documentsListView.Name = "innerListView";
            this.documentsListView.PaintSortedColumnBackground = false;
            this.documentsListView.Preferences = null;
            this.documentsListView.Size = new System.Drawing.Size(253, 385);
            this.documentsListView.Sorting = System.Windows.Forms.SortOrder.Descending;
            this.documentsListView.SortingEnabled = true;
            this.documentsListView.SortOrder = System.Windows.Forms.SortOrder.None;
            this.documentsListView.TabIndex = 0;
            this.documentsListView.UseColumnMenuCommands = false;
            this.documentsListView.UseCompatibleStateImageBehavior = false;
            this.documentsListView.View = System.Windows.Forms.View.Details;
            this.documentsListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSelectedDocumentKeyDown);
            // 
            // nameHeader
            // 
            this.nameHeader.Text = "Name";
            this.nameHeader.Width = 204;
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter.Location = new System.Drawing.Point(398, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 318);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.explorerTreeView);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(398, 318);
            this.fillPanel.TabIndex = 3;
            // 
            // explorerTreeView
            // 
            this.explorerTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTreeView.ImageIndex = 0;
            this.explorerTreeView.Location = new System.Drawing.Point(0, 0);
            this.explorerTreeView.MultiSelect = false;
            this.explorerTreeView.Name = "explorerTreeView";
            this.explorerTreeView.SelectedImageIndex = 0;
            this.explorerTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("explorerTreeView.SelectedNodes")));
            this.explorerTreeView.Size = new System.Drawing.Size(398, 318);
            this.explorerTreeView.TabIndex = 0;
            this.explorerTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeExpand);
            this.explorerTreeView.DoubleClick += new System.EventHandler(this.OnDocumentSelected);
            this.explorerTreeView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDocumentSelected);
            // 
            // DocumentSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 361);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.southPanel);
            this.Name = "DocumentSelectForm";
            this.Text = "{0} - Select Document";
            this.southPanel.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
