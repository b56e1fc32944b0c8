/*
 * Presents a two-pane dialog: a list of documents on the left and an entity tree on the right, in
 * which the list view carries the DropAction value. The constructor fills the list with the given
 * IDocumentInfo objects, and OnAddDocuments appends files picked from disk, tagged with their full
 * path strings. OnLoad sets the title from DropAction and builds one root node from infoDes,
 * either a case/client tree or a plain entity tree. The root's first child is then selected. Child
 * nodes of the tree are filled lazily through OnBeforeExpand whenever a node is about to expand.
 */
namespace CMS.Ui.Forms
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	using CMS.Business.DataDriven;
	using CMS.Business.Doc;
	using CMS.Business.Domain;
	using CMS.Ui.Archive.Util;
	using CMS.Ui.Doc.Images;
	using CMS.Ui.Preference;
	using CMS.Ui.Scanning.Wizard;
	using CMS.Ui.Scanning.Wizard.TreeView;

	public class AssociatedEntitiesForm : CMSForm
	{
		/// <summary>
		/// Gets or sets the info descriptor.
		/// </summary>
		/// <value>The info descriptor.</value>
		public IDDInfoDescriptor InfoDes
		{
			get{ return this.infoDes; }
			set{ this.infoDes = value; }
		}

		/// <summary>
		/// Gets or sets the multi select.
		/// </summary>
		/// <value>The multi select.</value>
		public bool MultiSelect { get; set; } = true;

		/// <summary>
		/// Gets the ::Documents.
		/// </summary>
		public List<IDocumentInfo> Documents
		{
			get { return this.importedDocuments; }
		}
		
		/// <summary>
		/// Gets or sets the drop action.
		/// </summary>
		/// <value>The drop action.</value>
		public string DropAction
		{
			// The getter and setter pass straight through to the list view. OnLoad reads this
			// value to build the title, so it only affects the title if it is set before the form
			// is shown.
			get { return documentsListView.DropAction; }
			set { documentsListView.DropAction = value; }
		}

		// The entity for which the documents are to be imported.
		private IDDInfoDescriptor infoDes = null;

		// List of imported documents.
		private List<IDocumentInfo> importedDocuments = null;

		/// <summary>
		/// The previous selected node.
		/// </summary>
		protected TreeNode previousSelectedNode = null;
		/// <summary>
		/// The hover node.
		/// </summary>
		protected TreeNode hoverNode = null;
		/// <summary>
		/// The hover time.
		/// </summary>
		protected DateTime hoverTime = DateTime.Now;

		private System.Windows.Forms.Panel southPanel;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel leftPanel;
		private System.Windows.Forms.Panel leftFillPanel;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button importButton;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel fillPanel;
		private ScanCMSTreeView explorerTreeView;
		private ScanDocumentListView documentsListView;
		private ColumnHeader nameHeader;

		/// <summary>
		/// Initializes a new instance of the <see cref="AssociatedEntitiesForm"/> class.
		/// </summary>
		/// <param name="documents">The documents.</param>
		/// <param name="infoDescriptor">The info descriptor.</param>
		public AssociatedEntitiesForm(List<IDocumentInfo> documents, IDDInfoDescriptor infoDescriptor)
		{
			InitializeComponent();
			CustomInitializeComponent(documents, infoDescriptor);
		}

		/// <summary>
		/// This runs after InitializeComponent because it uses explorerTreeView and
		/// documentsListView, which are created there. HideSelection = false keeps the selected
		/// tree node highlighted when the tree loses focus. Each list item's Tag is the
		/// IDocumentInfo itself, and its icon is chosen from the document name.
		/// </summary>
		private void CustomInitializeComponent(List<IDocumentInfo> documents, IDDInfoDescriptor infoDescriptor)
		{
			// The treeview control Explorer.
			this.explorerTreeView.HideSelection = false;
			this.explorerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);

			importedDocuments = new List<IDocumentInfo>();

			infoDes = infoDescriptor;
			foreach (IDocumentInfo doc in documents)
			{
				ListViewItem item = this.documentsListView.Items.Add(doc.Name);
				item.Tag = doc;
				item.ImageIndex = DocumentImageUtil.GetImageIndex(doc.Name);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The match ignores case, so "MOVE" gives "Move". Any other value, including null,
			// gives "Copy", producing titles such as "<domain> - Copy Documents".
			string action = string.Compare(DropAction, "move", true) == 0 ? "Move" : "Copy";
			this.Text = DomainManager.Instance.Domain + " - " + action + " Documents";

			// Without a descriptor the title is still set, but the tree stays empty.
			if (infoDes == null)
				return;

			// For case / client, appearance to be case / client tree, else associated entity's tree
			if (infoDes is ICaseInfoDescriptor || infoDes is IClientInfoDescriptor)
			{
				// This tree is loaded eagerly with LoadTreeNodes. The node must be added to
				// explorerTreeView before node.TreeView.Sort() is called, because TreeView is only
				// set once the node belongs to a tree.
				AssociatedEntityTreeNode node = new AssociatedEntityTreeNode(infoDes, string.Empty);
				node.LoadTreeNodes();
				node.ShowDocuments = false;
				// Get the desired branch of the tree.
				this.explorerTreeView.Nodes.Add(node);
				// Sort the tree nodes.
				node.TreeView.Sort();
				// Expand the sorted tree node branch.
				node.Expand();
			}
			else if (infoDes != null)
			{
				// This root is not preloaded; its children arrive through OnBeforeExpand when
				// Expand raises BeforeExpand.
				EntityTreeNode node = new EntityTreeNode(infoDes);
				node.ShowDocuments = false;
				this.explorerTreeView.Nodes.Add(node);
				// Expand the sorted tree node branch.
				node.Expand();
			}

			// The first child of the root is selected only when the root has one; otherwise
			// nothing is selected.
			if (this.explorerTreeView.Nodes.Count > 0)
				if (this.explorerTreeView.Nodes[0].FirstNode != null)
					this.explorerTreeView.SelectedNode = this.explorerTreeView.Nodes[0].FirstNode;
		}

		/// <summary>
		/// Called when the tree node is expanded.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">The parameters for the event.</param>
		protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// This assumes every node in the tree derives from BaseTreeNode, and lets the node
			// fill its own children before it opens.
			BaseTreeNode node = e.Node as BaseTreeNode;
			node.Load();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// The "Done" button closes with DialogResult.Cancel.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Called when add is pressed.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="e">The parameters for the event.</param>
		public void OnAddDocuments(object sender, System.EventArgs e)
		{
			OpenFileDialog browseDialog = new OpenFileDialog();
			browseDialog.Title = System.String.Format("{0} - Import Documents", DomainManager.Instance.Domain);
			browseDialog.Multiselect = MultiSelect;
			// The dialog opens in the folder held by ImportExistingLocation.Location and accepts
			// only existing files and paths.
			browseDialog.InitialDirectory = ImportExistingLocation.Location;
			browseDialog.CheckFileExists = true;
			browseDialog.CheckPathExists = true;

			// Prepare the filter string.
			StringBuilder filter = new StringBuilder();
			// The filter is a sequence of description|pattern pairs joined by '|'. "All files"
			// comes first, so it is the filter shown by default.
			filter.Append("All files (*.*)|*.*");
			filter.Append("|Microsoft word files (*.doc)|*.doc");
			filter.Append("|Adobe Acrobat Document (*.pdf)|*.pdf");
			filter.Append("|Microsoft word template files (*.dot)|*.dot");
			filter.Append("|Rich text files (*.rtf)|*.rtf");
			filter.Append("|Text files (*.txt)|*.txt");
			filter.Append("|Tif files (*.tif)|*.tif");
			filter.Append("|Jpg files (*.jpg)|*.jpg");
			filter.Append("|Bitmap files (*.bmp)|*.bmp");

			browseDialog.Filter = filter.ToString();

			// Nothing is added if the user cancels or picks no files.
			if (browseDialog.ShowDialog() == DialogResult.Cancel || browseDialog.FileNames.Length == 0)
				return;

			foreach (string path in browseDialog.FileNames)
			{
				// Check that we have not inserted the same file before.
				bool alreadyAdded = false;
				foreach (ListViewItem tmpItem in this.documentsListView.Items)
				{
					// Items added here carry their full path as Tag, so a path chosen twice
					// matches by string equality and is skipped. Constructor items carry
					// IDocumentInfo tags instead.
					if (tmpItem.Tag.Equals(path))
					{
						alreadyAdded = true;
						break;
					}
				}
				if (alreadyAdded)
					continue;

				// The list shows only the file name, keeps the full path in Tag, and starts the
				// item checked.
				ListViewItem item = this.documentsListView.Items.Add(FileSystemLayer.GetFileName(path));
				item.Tag = path;
				item.ImageIndex = DocumentImageUtil.GetImageIndex(path);
				item.Checked = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
				if (components != null) 
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            CustomItemSorter customItemSorter1 = new CustomItemSorter();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentImportForm));
            this.southPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.leftFillPanel = new System.Windows.Forms.Panel();
            this.documentsListView = new CMS.Ui.Scanning.Wizard.ScanDocumentListView();
            this.nameHeader = new System.Windows.Forms.ColumnHeader();
            this.splitter = new System.Windows.Forms.Splitter();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.explorerTreeView = new CMS.Ui.Scanning.Wizard.TreeView.ScanCMSTreeView(false);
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
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 318);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(609, 43);
            this.southPanel.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(531, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Done";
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
            this.documentsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader});
            customItemSorter1.Column = 0;
            customItemSorter1.Order = System.Windows.Forms.SortOrder.Ascending;
            this.documentsListView.CustomListItemComparer = customItemSorter1;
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
            this.explorerTreeView.SelectedNodes = ((System.Collections.Generic.List<System.Windows.Forms.TreeNode>)(resources.GetObject("explorerTreeView.SelectedNodes")));
            this.explorerTreeView.Size = new System.Drawing.Size(365, 318);
            this.explorerTreeView.TabIndex = 1;
            // 
            // AssociatedEntitiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(609, 361);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.southPanel);
            this.Name = "DocumentImportForm";
            this.southPanel.ResumeLayout(false);
            this.leftPanel.ResumeLayout(false);
            this.leftFillPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
