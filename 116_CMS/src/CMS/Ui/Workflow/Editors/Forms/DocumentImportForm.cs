/*
 * Lets a user pick files from disk, choose a target folder in a client or case tree, and import
 * the checked files on a worker thread while a modal progress window runs. The caller sets
 * InfoDes, Request and Mandatory before showing the form. OnLoad builds the tree root from
 * InfoDes, and the import step reads Request.Clean and sets Request.Result on failure. Imported
 * documents build up in one list, exposed through Documents, and the imported flag switches the
 * accept button text from None to OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using CMS.Ui.Scanning.Wizard.TreeView;
using System.Threading;
using CMS.Business.Workflow.Requests;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Ui.Dialog.Progress;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Ui.Archive;
using CMS.Ui.Doc.Folder;
using System.IO;
using CMS.Ui.Forms;
using CMS.Ui.Doc.Images;
using CMS.Ui.Archive.Util;

namespace CMS.Ui.Workflow.Editors.Forms
{
	public class DocumentImportForm : CMSForm
	{
		#region Constants

		private static readonly string OK = "OK";
		private static readonly string NONE = "None";
		#endregion

		#region Properties

		private IDDInfoDescriptor infoDes = null;
		public IDDInfoDescriptor InfoDes
		{
			get { return infoDes; }
			set { infoDes = value; }
		}

		/// <summary>
		/// Must be set before an import runs, because OnImportDocuments reads Clean from it and
		/// sets Result on it after a failure.
		/// </summary>
		private DocumentImportActivityRequestInfo requestInfo = null;
		public DocumentImportActivityRequestInfo Request
		{
			set { requestInfo = value; }
		}

		/// <summary>
		/// Created once in CustomInitializeComponent and handed to the import thread, so it keeps
		/// growing across several imports in one dialog; the getter returns the live list.
		/// </summary>
		private List<IDocumentInfo> importedDocuments = null;
		public List<IDocumentInfo> Documents
		{
			get { return importedDocuments; }
		}

		private bool mandatory = true;
		public bool Mandatory
		{
			get { return mandatory; }
			// A mandatory form always shows OK; an optional one shows None until an import has
			// happened. Example: Mandatory=false with imported=false gives None.
			set
			{
				mandatory = value;
				acceptButton.Text = mandatory == true ? OK : imported ? OK : NONE;
			}
		}

		/// <summary>
		/// Set true as soon as an import starts, even if that import later fails.
		/// </summary>
		private bool imported = false;
		#endregion

		#region Construction/ Destruction
		public DocumentImportForm()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		/// <summary>
		/// The event wiring and list creation run after InitializeComponent, because the controls
		/// must already exist.
		/// </summary>
		private void CustomInitializeComponent()
		{
			explorerTreeView.HideSelection = false;
			explorerTreeView.BeforeExpand += new TreeViewCancelEventHandler(OnBeforeExpand);
			explorerTreeView.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
			documentsListView.ItemChecked += new ItemCheckedEventHandler(OnDocumentChecked);
			importedDocuments = new List<IDocumentInfo>();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The designer title holds a {0} placeholder, which is filled with the domain name
			// here.
			this.Text = string.Format(this.Text, DomainManager.Instance.Domain);

			// A mandatory form keeps OK disabled until an import enables it; an optional one can
			// be accepted straight away.
			acceptButton.Enabled = !Mandatory;

			// Without a descriptor the tree stays empty, so no folder can be selected and Import
			// stays disabled.
			if (infoDes == null)
				return;

			if (infoDes is IClientInfoDescriptor)
			{
				ClientTreeNode node = new ClientTreeNode(infoDes as IClientInfoDescriptor);
				node.ShowClientFolders = true;
				node.ShowDocuments = false;
				explorerTreeView.Nodes.Add(node);
				node.Expand();
			}
			else if (infoDes is ICaseInfoDescriptor)
			{
				CaseTreeNode node = new CaseTreeNode(infoDes as ICaseInfoDescriptor);
				node.ShowDocuments = false;
				explorerTreeView.Nodes.Add(node);
				node.Expand();
			}
		}

		void OnAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Import is enabled only when at least one row is checked and the selected node is a
			// FolderTreeNode. The same expression is recomputed after checks and after files are
			// added.
			importButton.Enabled = documentsListView.CheckedItems.Count == 0 ? false : explorerTreeView.SelectedNode == null ? false : explorerTreeView.SelectedNode is FolderTreeNode;
		}

		void OnDocumentChecked(object sender, ItemCheckedEventArgs e)
		{
			importButton.Enabled = documentsListView.CheckedItems.Count == 0 ? false : explorerTreeView.SelectedNode == null ? false : explorerTreeView.SelectedNode is FolderTreeNode;
		}

		protected void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			// A node's contents are loaded lazily, just before it expands.
			BaseTreeNode node = e.Node as BaseTreeNode;
			node.Load();
		}
		#endregion

		#region Event Handlers

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// The confirmation appears only once OK is enabled and at least one document has been
			// imported; otherwise Cancel closes at once.
			if (acceptButton.Enabled == true && Documents.Count != 0)
			{
				if (System.Windows.Forms.MessageBox.Show(
					"Canceling will result in your task not being completed, are you sure you want to cancel?",
					string.Format("{0} - Confirm Cancel", DomainManager.Instance.Domain), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void acceptButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		public void OnAddDocuments(object sender, EventArgs e)
		{
			OpenFileDialog fileChooser = new OpenFileDialog();
			fileChooser.Title = string.Format("{0} - Import Documents", DomainManager.Instance.Domain);
			fileChooser.Multiselect = true;
			fileChooser.InitialDirectory = ImportExistingLocation.Location;
			fileChooser.CheckFileExists = true;
			fileChooser.CheckPathExists = true;

			// Filter entries are description|pattern pairs, and the first one, All files, is
			// selected by default.
			System.Text.StringBuilder fileFilter = new StringBuilder();
			fileFilter.Append("All files (*.*)|*.*");
			fileFilter.Append("|Microsoft word files (*.doc)|*.doc");
			fileFilter.Append("|Adobe Acrobat Document (*.pdf)|*.pdf");
			fileFilter.Append("|Microsoft word template files (*.dot)|*.dot");
			fileFilter.Append("|Rich text files (*.rtf)|*.rtf");
			fileFilter.Append("|Text files (*.txt)|*.txt");
			fileFilter.Append("|Tif files (*.tif)|*.tif");
			fileFilter.Append("|Jpg files (*.jpg)|*.jpg");
			fileFilter.Append("|Bitmap files (*.bmp)|*.bmp");
			fileChooser.Filter = fileFilter.ToString();

			if (fileChooser.ShowDialog() == DialogResult.Cancel || fileChooser.FileNames.Length == 0)
				return;

			foreach (string fileName in fileChooser.FileNames)
			{
				bool alreadyAdded = false;
				// Rows are matched on Tag, which holds the full path, using case-sensitive string
				// equality, so picking the same path twice adds only one row.
				foreach (ListViewItem item in documentsListView.Items)
				{
					if (item.Tag.Equals(fileName))
					{
						alreadyAdded = true;
						break;
					}
				}

				if (alreadyAdded)
					continue;

				ListViewItem tmpItem = documentsListView.Items.Add(FileSystemLayer.GetFileName(fileName));
				tmpItem.Tag = fileName;
				tmpItem.ImageIndex = DocumentImageUtil.GetImageIndex(fileName);
				// New rows start checked, so a fresh selection is ready to import once a folder is
				// chosen.
				tmpItem.Checked = true;
			}

			importButton.Enabled = documentsListView.CheckedItems.Count == 0 ? false : explorerTreeView.SelectedNode == null ? false : explorerTreeView.SelectedNode is FolderTreeNode;
		}

		private void OnImportDocuments(object sender, EventArgs e)
		{
			// The checks run in this order: there are rows at all, some rows are checked, and a
			// folder target is selected.
			if (documentsListView.Items.Count == 0)
			{
				MessageBox.Show("Please add a document before attempting to perform an import.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			else if (this.documentsListView.CheckedItems.Count == 0)
			{
				MessageBox.Show("Please check the documents you would like to import.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			FolderTreeNode node = this.explorerTreeView.SelectedNode as FolderTreeNode;
			if (node == null)
			{
				MessageBox.Show("Please selected the folder into which you'd like to import the documents.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			List<string> fileNames = new List<string>();

			// Every checked file is collected, and all of them are passed to the
			// import thread.
			foreach (ListViewItem item in documentsListView.CheckedItems)
			{
				fileNames.Add(item.Tag as string);
			}
			
			// The form switches to its post-import state before the work starts: OK is enabled and
			// labelled OK, and Cancel is disabled.
			acceptButton.Enabled = true;
			cancelButton.Enabled = false;
			acceptButton.Text = OK;
			imported = true;

			try
			{
				Cursor.Current = Cursors.WaitCursor;

				ProgressWindow progress = new ProgressWindow();
				progress.Text = "Importing";

				InfoFolder infoFolder = new InfoFolder(infoDes, node.Folder);

				// The worker receives a single object array holding the destination, the progress
				// window, the checked paths and the shared importedDocuments list.
				object[] args1 = new object[] { infoFolder, progress, fileNames.ToArray(), importedDocuments, };
				Thread CreatedThread = new Thread(new ParameterizedThreadStart(ExplorerFolderAction.Instance.ImportDocuments));
				// The apartment state must be set before Start is called.
				CreatedThread.SetApartmentState(ApartmentState.STA);
				CreatedThread.Start(args1);
				// ShowDialog blocks this thread until the progress window closes, so the tree
				// update below runs only after that.
				progress.ShowDialog();

				try
				{
					// Each document in the shared list is added under the target folder node,
					// which is then expanded.
					foreach (IDocumentInfo document in importedDocuments)
					{
						DocumentTreeNode newDocumentNode = new DocumentTreeNode(document);
						node.Nodes.Add(newDocumentNode);
						node.Expand();
					}

					// Only checked rows are removed from the list, and when Clean is set every
					// collected (checked) file is deleted from disk.
					foreach (String fileName in fileNames)
					{
						foreach (ListViewItem item in documentsListView.Items)
						{
							if (item.Tag.Equals(fileName) && item.Checked == true)
							{
								item.Remove();
								break;
							}
						}

						if (requestInfo.Clean)
						{
							if (FileSystemLayer.FileExists(fileName))
							{
								// Attributes are reset to Normal first so that a read-only file
								// can still be deleted; a failure on one file is ignored and the
								// loop goes on.
								try
								{
									File.SetAttributes(fileName, FileAttributes.Normal);
									FileSystemLayer.DeleteIfExists(fileName);
								}
								catch (Exception) { }
							}
						}
					}
				}
				catch (Exception) { }
			}
			catch (Exception ex)
			{
				// The cursor is reset before the message box so the error is not shown under a
				// wait cursor.
				CMSLogger.Logger.Error(ex);
				Cursor.Current = Cursors.Default;
				MessageBox.Show("Failed to Import the document(s).", DomainManager.Instance.Domain + " - Import Document", MessageBoxButtons.OK, MessageBoxIcon.Error);
				requestInfo.Result = false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion

		#region Generated Code
		private System.Windows.Forms.Panel southPanel;
		private IContainer components = null;
		
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not during
			// finalization.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CMS.Ui.Workflow.Editors.Forms.DocumentImportForm));
			this.southPanel = new System.Windows.Forms.Panel();
			this.acceptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.leftPanel = new System.Windows.Forms.Panel();
			this.splitter = new System.Windows.Forms.Splitter();
			this.fillPanel = new System.Windows.Forms.Panel();
			this.explorerTreeView = new CMS.Ui.Forms.BaseTreeView();
			this.leftBottomPanel = new System.Windows.Forms.Panel();
			this.leftFillPanel = new System.Windows.Forms.Panel();
			this.importButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.documentsListView = new CMS.Ui.Forms.BaseListView();
			this.nameHeader = new System.Windows.Forms.ColumnHeader();
			this.southPanel.SuspendLayout();
			this.leftPanel.SuspendLayout();
			this.fillPanel.SuspendLayout();
			this.leftBottomPanel.SuspendLayout();
			this.leftFillPanel.SuspendLayout();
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
			this.leftPanel.Controls.Add(this.leftBottomPanel);
			this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftPanel.Location = new System.Drawing.Point(0, 0);
			this.leftPanel.Name = "leftPanel";
			this.leftPanel.Size = new System.Drawing.Size(241, 318);
			this.leftPanel.TabIndex = 1;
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
			// leftBottomPanel
			// 
			this.leftBottomPanel.Controls.Add(this.addButton);
			this.leftBottomPanel.Controls.Add(this.importButton);
			this.leftBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.leftBottomPanel.Location = new System.Drawing.Point(0, 280);
			this.leftBottomPanel.Name = "leftBottomPanel";
			this.leftBottomPanel.Size = new System.Drawing.Size(241, 38);
			this.leftBottomPanel.TabIndex = 0;
			// 
			// leftFillPanel
			// 
			this.leftFillPanel.Controls.Add(this.documentsListView);
			this.leftFillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.leftFillPanel.Location = new System.Drawing.Point(0, 0);
			this.leftFillPanel.Name = "leftFillPanel";
			this.leftFillPanel.Size = new System.Drawing.Size(241, 280);
			this.leftFillPanel.TabIndex = 1;
			// 
			// importButton
			// 
			this.importButton.Location = new System.Drawing.Point(188, 9);
			this.importButton.Name = "importButton";
			this.importButton.Size = new System.Drawing.Size(47, 23);
			this.importButton.TabIndex = 0;
			this.importButton.Text = "Import";
			this.importButton.UseVisualStyleBackColor = true;
			this.importButton.Click += new System.EventHandler(this.OnImportDocuments);
			this.importButton.Enabled = false;
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(135, 9);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(47, 23);
			this.addButton.TabIndex = 1;
			this.addButton.Text = "Add";
			this.addButton.UseVisualStyleBackColor = true;
			this.addButton.Click += new System.EventHandler(this.OnAddDocuments);
			// 
			// documentsListView
			// 
			this.documentsListView.CheckBoxes = true;
			this.documentsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameHeader});
			this.documentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentsListView.FullRowSelect = true;
			this.documentsListView.GridLines = true;
			this.documentsListView.Location = new System.Drawing.Point(0, 0);
			this.documentsListView.MultiSelect = false;
			this.documentsListView.Name = "documentsListView";
			this.documentsListView.Size = new System.Drawing.Size(241, 280);
			this.documentsListView.TabIndex = 0;
			this.documentsListView.UseCompatibleStateImageBehavior = false;
			this.documentsListView.View = System.Windows.Forms.View.Details;
			// 
			// nameHeader
			// 
			this.nameHeader.Text = "Name";
			this.nameHeader.Width = 237;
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
			this.fillPanel.ResumeLayout(false);
			this.leftBottomPanel.ResumeLayout(false);
			this.leftFillPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private Button acceptButton;
		private Button cancelButton;
		private Panel leftPanel;
		private Panel leftFillPanel;
		private Panel leftBottomPanel;
		private Button addButton;
		private Button importButton;
		private Splitter splitter;
		private Panel fillPanel;
		private BaseTreeView explorerTreeView;
		private BaseListView documentsListView;
		private ColumnHeader nameHeader;
		#endregion
	}
}
