/*
 * Shows a dialog that lists documents with checkboxes and hands back the ones the user checks for
 * check in. A caller sets Message and ShowExtensions, then Documents, which fills the list. After
 * the dialog closes with OK, CheckedDocuments yields the checked documents. Three configuration
 * booleans decide whether all rows start checked, whether Enter accepts, and whether the None
 * button is enabled. The toggleSelectAll flag is shared by the Select All button, Ctrl+A and the
 * Documents setter.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using CMSConfigurationSettings = CMS.Config.CMSConfigurationSettings;

using CMS.Ui.Doc.Images;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Properties;
using CMS.Ui.Timesheet;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Doc.Folder;

namespace CMS.Ui.Archive.Util {

	/// <summary>
	/// Summary description for MultiCheckinDocumentForm.
	/// </summary>
	public class MultiCheckinDocumentForm : AutoTimesheetForm, ITimeTrackOrphan, ITimeTrackSource {
		/// <summary>
		/// Configuration keys, each paired with the fallback value passed alongside it to
		/// CMSConfigurationSettings.GetConfigBoolean.
		/// </summary>
		public const string CMS_DOC_CHECKIN_DIALOG_DEFAULT_OK = "cms.doc.checkin.dialog.default.ok";
		public const bool CMS_DOC_CHECKIN_DIALOG_DEFAULT_OK_DEFAULT = false;

		public const string CMS_DOC_CHECKIN_DIALOG_CHECKALL = "cms.doc.checkin.dialog.checkall";
		public const bool CMS_DOC_CHECKIN_DIALOG_CHECKALL_DEFAULT = false;

		public const string CMS_DOC_CHECKIN_DIALOG_NONE_DISABLED = "cms.doc.checkin.dialog.none.disabled";
		public const bool CMS_DOC_CHECKIN_DIALOG_NONE_DISABLED_DEFAULT = false;

		private Splitter	splitter;
		private Button cancelButton;
		private Button okButton;
		private Panel fixBottomPanel;
		private Panel fixTopPanel;
		private Splitter splitter2;
		private Panel growPanel;
		private GroupBox documentGroupBox;
		private ListView documentsListView;
		private ColumnHeader nameHeader;
		private Label titleLabel;
		/// <summary>
		/// Value the next toggle applies to every row; it starts true, so the first toggle checks
		/// all, and it flips after each toggle.
		/// </summary>
		private bool toggleSelectAll = true;
		private Button toggleSelectButton;

		public string Message {
			set {
				titleLabel.Text = value;
			}
		}

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Read only while Documents builds the rows, so it must be set before Documents to take
		/// effect.
		/// </summary>
		private bool showExtensions = true;
		public bool ShowExtensions {
			get {
				return showExtensions;
			}
			set {
				showExtensions = value;
			}
		}

		public List<IDocumentInfo> Documents {
			set {
				// A null list leaves the current rows untouched, and null entries are skipped. Row
				// text is folder name, backslash, document name, so folder Reports and q1.doc give
				// Reports\q1.doc; an unknown folder gives \q1.doc.
				if ( value == null )
					return;
 
				documentsListView.Items.Clear();

				foreach ( IDocumentInfo document in value ) {
					if ( document == null )
						continue;

					ListViewItem item = new ListViewItem();

					string folderName = string.Empty;
					IFolderInfo folderInfo = BusinessAdapter.Instance.DocumentFolder.GetFolder(document.FolderID);
					if (folderInfo != null) {
						folderName = folderInfo.Name;
					}

					StringBuilder sb = new StringBuilder();
					sb.Append(folderName)
					  .Append("\\")
					  .Append(showExtensions ? document.Name : FileSystemLayer.GetFileNameWithoutExtension(document.Name));
					item.Text = sb.ToString();
					// The document rides on the row so CheckedDocuments can return it without a
					// lookup.
					item.Tag = document;
					item.ImageIndex = DocumentImageUtil.GetImageIndex( document );
					documentsListView.Items.Add( item );
				}

				bool checkAll = CMSConfigurationSettings.GetConfigBoolean(CMS_DOC_CHECKIN_DIALOG_CHECKALL, CMS_DOC_CHECKIN_DIALOG_CHECKALL_DEFAULT);
				// Forcing the flag to true makes the toggle check every row even if an earlier
				// toggle left it false; afterwards the flag is false and the button reads Unselect
				// All.
				if ( checkAll == true ) {
					toggleSelectAll = true;
					this.OnToggleSelectAll(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Builds a fresh list on each read from the checked rows, in list view order.
		/// </summary>
		public List<IDocumentInfo> CheckedDocuments {
			get {
				List<IDocumentInfo> documents = new List<IDocumentInfo>(documentsListView.CheckedItems.Count);
				foreach (ListViewItem item in documentsListView.CheckedItems) {
					documents.Add(item.Tag as IDocumentInfo);
				}
				return documents;
			}
		}

		public MultiCheckinDocumentForm()
		{
			InitializeComponent();

			CustomInitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MultiCheckinDocumentForm));
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.toggleSelectButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.splitter = new System.Windows.Forms.Splitter();
			this.fixTopPanel = new System.Windows.Forms.Panel();
			this.titleLabel = new System.Windows.Forms.Label();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.growPanel = new System.Windows.Forms.Panel();
			this.documentGroupBox = new System.Windows.Forms.GroupBox();
			this.documentsListView = new System.Windows.Forms.ListView();
			this.nameHeader = new System.Windows.Forms.ColumnHeader();
			this.fixBottomPanel.SuspendLayout();
			this.fixTopPanel.SuspendLayout();
			this.growPanel.SuspendLayout();
			this.documentGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.toggleSelectButton);
			this.fixBottomPanel.Controls.Add(this.okButton);
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 350);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(592, 48);
			this.fixBottomPanel.TabIndex = 0;
			// 
			// toggleSelectButton
			// 
			this.toggleSelectButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.toggleSelectButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.toggleSelectButton.Location = new System.Drawing.Point(343, 8);
			this.toggleSelectButton.Name = "toggleSelectButton";
			this.toggleSelectButton.Size = new System.Drawing.Size(75, 21);
			this.toggleSelectButton.TabIndex = 2;
			this.toggleSelectButton.Text = "&Select All";
			this.toggleSelectButton.Click += new System.EventHandler(this.OnToggleSelectAll);
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(426, 8);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 21);
			this.okButton.TabIndex = 1;
			this.okButton.Text = "&Check in";
			this.okButton.Click += new System.EventHandler(this.OnAcceptClicked);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(509, 8);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&None";
			// 
			// splitter
			// 
			this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter.Location = new System.Drawing.Point(0, 347);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(592, 3);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// fixTopPanel
			// 
			this.fixTopPanel.BackColor = System.Drawing.SystemColors.Window;
			this.fixTopPanel.Controls.Add(this.titleLabel);
			this.fixTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.fixTopPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fixTopPanel.Location = new System.Drawing.Point(0, 0);
			this.fixTopPanel.Name = "fixTopPanel";
			this.fixTopPanel.Size = new System.Drawing.Size(592, 64);
			this.fixTopPanel.TabIndex = 3;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(8, 8);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(576, 48);
			this.titleLabel.TabIndex = 0;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 64);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(592, 3);
			this.splitter2.TabIndex = 4;
			this.splitter2.TabStop = false;
			// 
			// growPanel
			// 
			this.growPanel.Controls.Add(this.documentGroupBox);
			this.growPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.growPanel.Location = new System.Drawing.Point(0, 67);
			this.growPanel.Name = "growPanel";
			this.growPanel.Size = new System.Drawing.Size(592, 280);
			this.growPanel.TabIndex = 5;
			// 
			// documentGroupBox
			// 
			this.documentGroupBox.Controls.Add(this.documentsListView);
			this.documentGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentGroupBox.ForeColor = System.Drawing.SystemColors.Desktop;
			this.documentGroupBox.Location = new System.Drawing.Point(0, 0);
			this.documentGroupBox.Name = "documentGroupBox";
			this.documentGroupBox.Size = new System.Drawing.Size(592, 280);
			this.documentGroupBox.TabIndex = 0;
			this.documentGroupBox.TabStop = false;
			this.documentGroupBox.Text = "Documents";
			// 
			// documentsListView
			// 
			this.documentsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.nameHeader});
			this.documentsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.documentsListView.GridLines = true;
			this.documentsListView.Location = new System.Drawing.Point(3, 16);
			this.documentsListView.Name = "documentsListView";
			this.documentsListView.Size = new System.Drawing.Size(586, 261);
			this.documentsListView.TabIndex = 0;
			this.documentsListView.View = System.Windows.Forms.View.Details;
			// 
			// nameHeader
			// 
			this.nameHeader.Text = "Document Name";
			this.nameHeader.Width = 582;
			// 
			// MultiCheckinDocumentForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(592, 398);
			this.Controls.Add(this.growPanel);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.fixTopPanel);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.fixBottomPanel);
			this.Icon = Resources.App;
			this.Name = "MultiCheckinDocumentForm";
			this.Text = "CMS - Check in Document";
			this.fixBottomPanel.ResumeLayout(false);
			this.fixTopPanel.ResumeLayout(false);
			this.growPanel.ResumeLayout(false);
			this.documentGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Must run after InitializeComponent, because it configures controls that method creates.
		/// When the default OK flag is set, Enter triggers OnAcceptClicked and None is disabled.
		/// </summary>
		private void CustomInitializeComponent() {
			// Imagelist
			this.documentsListView.SmallImageList = this.documentsListView.LargeImageList = CMSImageList.Instance.Icons;

			// Wire up key handler so CTRL+A will work
			this.documentsListView.KeyDown += new KeyEventHandler(OnDocumentsKeyDown);

			// Check items
			documentsListView.CheckBoxes = true;

			// Sorting options
			documentsListView.Sorting = SortOrder.Ascending;

			// Options for actions with OK toggled as the default action
			if (CMSConfigurationSettings.GetConfigBoolean(CMS_DOC_CHECKIN_DIALOG_DEFAULT_OK, CMS_DOC_CHECKIN_DIALOG_DEFAULT_OK_DEFAULT)) {
				this.AcceptButton = this.okButton;
				this.cancelButton.Enabled = false;
			}

			// Disable the cancel button
			if (CMSConfigurationSettings.GetConfigBoolean(CMS_DOC_CHECKIN_DIALOG_NONE_DISABLED, CMS_DOC_CHECKIN_DIALOG_NONE_DISABLED_DEFAULT)) {
				this.cancelButton.Enabled = false;
			}
		}

		/// <summary>
		/// Ctrl+A goes through the same toggle as the button, so repeated presses alternate between
		/// checking and unchecking all.
		/// </summary>
		private void OnDocumentsKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.A && e.Control)
				this.OnToggleSelectAll(this, EventArgs.Empty);
		}

		private void OnAcceptClicked(object sender, EventArgs e) {
			// Refuses to close while nothing is checked, so an OK result always comes with at
			// least one checked document.
			if (this.documentsListView.CheckedItems.Count == 0) {
				MessageBox.Show("Please select at least one document before attempting to Check in.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Applies the flag to every row, relabels the button to the opposite action, then flips
		/// the flag; with no rows only the label and flag change.
		/// </summary>
		private void OnToggleSelectAll(object sender, EventArgs e) {
			foreach (ListViewItem item in this.documentsListView.Items)
				item.Checked = toggleSelectAll;

			if (toggleSelectAll)
				this.toggleSelectButton.Text = "&Unselect All";
			else
				this.toggleSelectButton.Text = "&Select All";
			toggleSelectAll = !toggleSelectAll;
		}
	}
}
