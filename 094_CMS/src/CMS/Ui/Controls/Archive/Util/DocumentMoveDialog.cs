/*
 * Lets the user pick a destination folder for moving documents, and confirms that the move is
 * allowed before returning OK. The constructor stores the descriptor, links the form's time
 * tracking to it when it is a case, and loads the folder tree from it; OnLoad then asks the tree
 * to select a folder. OK checks that a folder node is selected and compares the archive of the
 * documents with that of the folder. A move across archives additionally requires delete rights on
 * the document model and a confirmation. Callers set Documents before showing the dialog and read
 * Folder afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Ui.Archive;
using CMS.Ui.Forms.TreeView;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;
using CMS.Ui.Forms;

namespace CMS.Ui.Controls.Archive.Util {
	public class DocumentMoveDialog : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource {
		#region Properties
		/// <summary>
		/// the selected folder
		/// </summary>
		public IFolderInfo Folder
		{
			get
			{
				// Live tree selection; null while no folder is selected.
				return folderTreeView.SelectedFolder;
			}
		}
		/// <summary>
		/// Gets or sets the documents selected
		/// </summary>
		public List<IDocumentInfo> Documents { get; set; }
		#endregion
		private Button okBtn;
		private Button cancelBtn;

		#region Data Members
		private System.ComponentModel.IContainer components = null;
		private IDDInfoDescriptor infoDes = null;
		private MoveFolderTreeView folderTreeView;
		#endregion
		/// <summary>
		/// Constructor.
		/// </summary>
		public DocumentMoveDialog(IDDInfoDescriptor infoDes) {
			this.infoDes = infoDes;
			// Null when infoDes is not a case, and set before the controls are built.
			TimesheetCase = infoDes as ICaseInfoDescriptor;
			InitializeComponent();
			CustomInitializeComponent();
		}
		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region InitializeComponent
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentMoveDialog));
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.folderTreeView = new MoveFolderTreeView();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(249, 297);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location = new System.Drawing.Point(332, 297);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// folderTreeView
			// 
			this.folderTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.folderTreeView.Location = new System.Drawing.Point(6, 5);
			this.folderTreeView.Name = "folderTreeView";
			this.folderTreeView.Size = new System.Drawing.Size(401, 283);
			this.folderTreeView.Sorted = true;
			this.folderTreeView.TabIndex = 5;
			// 
			// DocumentMoveDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 338);
			this.Controls.Add(this.folderTreeView);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DocumentMoveDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Archive - Document Move";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// initialize the folder tree view
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(System.EventArgs e) {
			base.OnLoad(e);
			// Passes the tree's own current selection back as the folder to select.
			folderTreeView.SelectFolder(infoDes, Folder);
		}
		/// <summary>
		/// custom initialize components
		/// </summary>
		private void CustomInitializeComponent() {
			this.folderTreeView.InitializeData(this.infoDes);
			this.Text = DomainManager.Instance.Domain + " Move Document";
			this.folderTreeView.ImageList = CMSImageList.Instance.Icons;
			this.folderTreeView.MouseUp += OnPopup;
			this.AcceptButton = okBtn;
			this.CancelButton = cancelBtn;
		}
		/// <summary>
		/// Handle the right click to popup menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void OnPopup(object sender, MouseEventArgs e) {
			// Only a right click with a folder selected shows the menu.
			if (e.Button != MouseButtons.Right) {
				return;
			}
			if (folderTreeView.SelectedFolder == null) {
				return;
			}
			TreeNode node = folderTreeView.SelectedNode;
			PopupMenu pop = new PopupMenu();
			// The mouse position is relative to the tree, so it is converted to screen coordinates
			// for the popup.
			pop.TrackPopup(folderTreeView, folderTreeView.PointToScreen(new Point(e.X, e.Y)));
		}
		/// <summary>
		/// handle the click of the ok button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okBtn_Click(object sender, System.EventArgs e) {
			// Leaving without setting DialogResult keeps the dialog open for another choice.
			if (folderTreeView.SelectedNode == null) {
				MessageBox.Show("A destination Folder must be selected.",
					"Archive - Document Move",
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk);
			}
			else if (!(folderTreeView.SelectedNode is FolderTreeNode)) {
				// Client and case nodes are not FolderTreeNode instances and cannot receive
				// documents.
				MessageBox.Show("Please select a folder to move the document to. " +
					"It is not possible to move a document to a Client or Case.",
					"Archive - Document Move",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else {

                // Documents must be set by now; -1 from either lookup aborts with a CMSException
                // instead of moving.
                int documentsUniqueInfoId = ExplorerDocumentAction.Instance.UniqueInfoId(Documents);
				int destinationUniqueInfoId = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(Folder.ID);

				if (documentsUniqueInfoId == -1 || destinationUniqueInfoId == -1) {
					throw new Business.Exceptions.CMSException("Invalid uniqueInfoId or infoIdForPasteFolder");
				}

				IDataDrivenModel documentModel = DDMdlCache.Instance.GetModel("oe.doc");

                // Moves within a single archive skip both the permission check and the
                // confirmation.
                if (destinationUniqueInfoId != documentsUniqueInfoId) {

					// check if user has security to move between archive types
					if (!RoleController.Instance.HasPermission(documentModel.ModelName, new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID)) {

						// Moving across archives needs DELETE permission on the document model for
						// the logged-on user.
						MessageBox.Show("You do not have permission to move document(s) between archives",
							DomainManager.Instance.Domain + " - Paste Document",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

						// Returning leaves the dialog open with DialogResult unchanged.
						return;
					}

					DialogResult result = MessageBox.Show("Are you sure you want to Paste the document(s) into an entirely different archive?",
						DomainManager.Instance.Domain + " - Paste Document",
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question);

					if (result == DialogResult.No) {
						return;
					}
				}

				// Only this path closes the dialog with OK.
				DialogResult = DialogResult.OK;
				Close();
			}
		}
		/// <summary>
		/// handle the click of the cancel button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelBtn_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}
		/// <summary>
		/// select a case for a fs and infoid
		/// </summary>
		/// <param name="fsId">file source id</param>
		/// <param name="infoId">info id</param>
		public void SelectAndExpandCase(int fsId, int infoId) {
			// Ignored when the tree has not loaded its data.
			if (folderTreeView.IsInitialized) {
				folderTreeView.SelectAndExpandCase(fsId, infoId);
			}
		}
	}
}
