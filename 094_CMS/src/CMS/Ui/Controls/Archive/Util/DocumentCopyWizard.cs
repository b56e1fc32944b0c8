/*
 * Collects a new file name and a destination folder for copying a document, using a two-page
 * wizard: a name page, then a destination page that holds a folder tree. The name box strips
 * forbidden characters as the user types. The Next and Finish buttons are re-evaluated whenever
 * the name text or the tree selection changes. Finish closes with OK only once both a name and a
 * folder exist, after which callers read DocumentName and SelectedFolder. While the form is active
 * and its stored descriptor is a case, a time-tracking entry stays open, and it is saved on
 * deactivation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Crownwood.DotNetMagic.Forms;
using Crownwood.DotNetMagic.Controls;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.Exceptions;
using CMS.Business.Util;
using CMS.Business.Domain;

using CMS.Ui.Archive;
using CMS.Ui.Forms.TreeView;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;

namespace CMS.Ui.Controls.Archive.Util {
    // Crownwood's Status, which the CMS.Ui.Status namespace would otherwise hide here.
    using Status = Crownwood.DotNetMagic.Controls.Status;

	public class DocumentCopyWizard : WizardDialog, ITimeTrackSource {
		private Crownwood.DotNetMagic.Controls.WizardPage newNamePage;
		private TextBox documentExtension;
		private Label label1;
		private CopyAndRenameTextBox newDocumentNameText;
		private Crownwood.DotNetMagic.Controls.WizardPage destinationPage;
		private Label newNameLabel;
		private CopyFolderTreeView folderTreeView;
		/// <summary>
		/// Re-entry guard for OnActivated, true only while the time entry is being created.
		/// </summary>
		private bool activating = false;
		/// <summary>
		/// Time entry opened on activation, then saved and cleared on deactivation; null means none
		/// is open.
		/// </summary>
		private ITimesheetInfo timesheetInfo = null;

		public ICaseInfoDescriptor TimesheetCase {
			get {
				// Null when the tree's current selection is not a case descriptor.
				return this.SelectedInfo as ICaseInfoDescriptor;
			}
			set {
				this.SelectedInfo = value;
			}
		}

		public string TimesheetText {
			get {
				return DomainManager.Instance.CaseSingular + " Document Explorer";
			}
			// Ignored; the text is always built from the domain's singular case name.
			set { }
		}

		/// <summary>
		/// Reads come from the tree's live selection, while writes only store the descriptor used
		/// to initialize the tree and to start time tracking, so a value set here is not what the
		/// getter returns.
		/// </summary>
		public IDDInfoDescriptor SelectedInfo {
			get {
				return this.folderTreeView.SelectedInfo;
			}
			set {
				this.selectedInfoDes = value;
			}
		}

		public IFolderInfo SelectedFolder {
			get {
				return this.folderTreeView.SelectedFolder;
			}
		}

		public string DocumentName {
			get {
				// For example, name "Report" and extension ".docx" give "Report.docx"; each part
				// and the result are trimmed.
				StringBuilder path = new StringBuilder();
				path.Append(newDocumentNameText.Text.Trim());
				path.Append(documentExtension.Text.Trim());
				return path.ToString().Trim();
			}
			set {
				// Splits at the last dot, so "Report.v2.docx" gives "Report.v2" and ".docx";
				// setting the name text also runs the character filter in
				// OnDocumentNameTextChanged.
				newDocumentNameText.Text = Path.GetFileNameWithoutExtension(value);
				documentExtension.Text = Path.GetExtension(value);
			}
		}
		private IDDInfoDescriptor selectedInfoDes = null;
		private IFolderInfo selectedFolderInfo = null;

		public DocumentCopyWizard() {
			InitializeComponent();
			// Runs inside the constructor, before SelectedInfo can be set, so
			// CustomInitializeComponent hands the tree a null descriptor.
			CustomInitializeComponent();
		}
		public void SelectFolder(int fsId, int infoId, IFolderInfo folderInfo) {
			// Requests made before the tree has loaded its data are dropped, not queued.
			if (folderTreeView.IsInitialized) {
				folderTreeView.SelectFolder(fsId, infoId, folderInfo);
			}
		}
		#region InitializeComponent
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentCopyWizard));
			this.newNamePage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.documentExtension = new TextBox();
			this.label1 = new Label();
			this.newDocumentNameText = new DocumentCopyWizard.CopyAndRenameTextBox();
			this.newNameLabel = new Label();
			this.destinationPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.newNamePage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardControl
			// 
			this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
			this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.wizardControl.HeaderPanel.Name = "_panelTop";
			this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(498, 79);
			this.wizardControl.HeaderPanel.TabIndex = 1;
			this.wizardControl.SelectedIndex = 0;
			this.wizardControl.Size = new System.Drawing.Size(498, 361);
			this.wizardControl.SubTitleFont = new System.Drawing.Font("Verdana", 8F);
			this.wizardControl.Title = "Copy Document";
			this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 313);
			this.wizardControl.TrailerPanel.Name = "_panelBottom";
			this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(498, 48);
			this.wizardControl.TrailerPanel.TabIndex = 2;
			this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] { this.newNamePage,
            this.destinationPage});
			// 
			// newNamePage
			// 
			this.newNamePage.CaptionTitle = "New Name";
			this.newNamePage.Controls.Add(this.documentExtension);
			this.newNamePage.Controls.Add(this.label1);
			this.newNamePage.Controls.Add(this.newDocumentNameText);
			this.newNamePage.Controls.Add(this.newNameLabel);
			this.newNamePage.FullPage = false;
			this.newNamePage.InactiveBackColor = System.Drawing.Color.Empty;
			this.newNamePage.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.newNamePage.InactiveTextColor = System.Drawing.Color.Empty;
			this.newNamePage.Location = new System.Drawing.Point(0, 0);
			this.newNamePage.Name = "newNamePage";
			this.newNamePage.SelectBackColor = System.Drawing.Color.Empty;
			this.newNamePage.SelectTextBackColor = System.Drawing.Color.Empty;
			this.newNamePage.SelectTextColor = System.Drawing.Color.Empty;
			this.newNamePage.Size = new System.Drawing.Size(498, 234);
			this.newNamePage.SubTitle = "Please enter the name of the new document.";
			this.newNamePage.TabIndex = 0;
			this.newNamePage.Title = "New Document";
			this.newNamePage.ToolTip = "Page";
			// 
			// extension
			// 
			this.documentExtension.Location = new System.Drawing.Point(152, 126);
			this.documentExtension.Name = "documentExtension";
			this.documentExtension.Size = new System.Drawing.Size(56, 23);
			this.documentExtension.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(28, 126);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(118, 21);
			this.label1.TabIndex = 27;
			this.label1.Text = "Extension";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// newDocumentNameText
			// 
			this.newDocumentNameText.Location = new System.Drawing.Point(152, 86);
			this.newDocumentNameText.MaxLength = 145;
			this.newDocumentNameText.Name = "newDocumentNameText";
			this.newDocumentNameText.Size = new System.Drawing.Size(319, 23);
			this.newDocumentNameText.TabIndex = 0;
			// 
			// newNameLabel
			// 
			this.newNameLabel.Location = new System.Drawing.Point(3, 86);
			this.newNameLabel.Name = "newNameLabel";
			this.newNameLabel.Size = new System.Drawing.Size(143, 21);
			this.newNameLabel.TabIndex = 25;
			this.newNameLabel.Text = "New Document Name";
			this.newNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// destinationPage
			// 
			this.destinationPage.CaptionTitle = "Document Destination";
			this.destinationPage.FullPage = false;
			this.destinationPage.InactiveBackColor = System.Drawing.Color.Empty;
			this.destinationPage.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.destinationPage.InactiveTextColor = System.Drawing.Color.Empty;
			this.destinationPage.Location = new System.Drawing.Point(0, 0);
			this.destinationPage.Name = "destinationPage";
			this.destinationPage.SelectBackColor = System.Drawing.Color.Empty;
			this.destinationPage.Selected = false;
			this.destinationPage.SelectTextBackColor = System.Drawing.Color.Empty;
			this.destinationPage.SelectTextColor = System.Drawing.Color.Empty;
			this.destinationPage.Size = new System.Drawing.Size(498, 234);
			this.destinationPage.SubTitle = "Please select the destination for the new document.";
			this.destinationPage.TabIndex = 3;
			this.destinationPage.Title = "Destination";
			this.destinationPage.ToolTip = "Page";
			// 
			// DocumentCopyWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(498, 361);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DocumentCopyWizard";
			this.Text = "Copy Document Wizard";
			this.newNamePage.ResumeLayout(false);
			this.newNamePage.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>custom initializnation of components</summary>
		private void CustomInitializeComponent() {
			this.folderTreeView = new CopyFolderTreeView();
			this.destinationPage.Controls.Add(folderTreeView);
			this.folderTreeView.Dock = DockStyle.Fill;
			this.Text = DomainManager.Instance.Domain + " - Copy Document";
			this.folderTreeView.FullRowSelect = true;
			this.folderTreeView.HideSelection = false;
			this.wizardControl.Picture = null;
			newDocumentNameText.TextChanged += this.OnDocumentNameTextChanged;
			this.wizardControl.EnableNextButton = Status.No;
			this.wizardControl.EnableFinishButton = Status.No;
			this.folderTreeView.AfterSelect += folderTreeView_AfterSelect;
			folderTreeView.InitializeData(selectedInfoDes);

			this.AcceptButton = wizardControl.FinishButton;
		}


		/// <summary>
		/// Handle the finish click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnFinishClick(System.Object sender, System.EventArgs e) {
			if (newDocumentNameText.Text.Trim().Length == 0) {
				MessageBox.Show("Please enter a document name",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// None keeps the wizard open so the user can correct the entry.
				this.DialogResult = DialogResult.None;
				return;
			}
			if (SelectedFolder == null) {
				MessageBox.Show("Please select a Folder",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
				return;
			}

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// handle the document name text change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnDocumentNameTextChanged(object sender, System.EventArgs e) {
			try {
				// Next follows the name alone, while Finish is then overwritten by the folder
				// check, so Finish can be on with an empty name; OnFinishClick rejects that case.
				this.wizardControl.EnableNextButton =
					this.wizardControl.EnableFinishButton = string.IsNullOrEmpty(this.newDocumentNameText.Text) ? Status.No : Status.Yes;

				this.wizardControl.EnableFinishButton = this.SelectedFolder == null ? Status.No : Status.Yes;

				CopyAndRenameTextBox newTextBox = sender as CopyAndRenameTextBox;
				// The caret moves back one place for every removed character, wherever that
				// character was. For example, "a:b?c" with the caret at 5 loses ':' (caret 4),
				// then '?' (caret 3), leaving "abc" with the caret at its end. A negative or
				// too-large result puts the caret at the end.
				int dselection = newTextBox.SelectionStart;
				foreach (string str in newTextBox.Disallow) {
					dselection -= CopyAndRenameTextBox.CharacterOccurances(str, newTextBox.Text);
					// When the text actually changes, assigning it raises TextChanged again and
					// re-enters this handler with the filtered text.
					newTextBox.Text = newTextBox.Text.Replace(str, string.Empty);
				}
				if (dselection > newTextBox.Text.Length || dselection < 0) {
					newTextBox.SelectionStart = newTextBox.Text.Length;
				}
				else {
					newTextBox.SelectionStart = dselection;
				}
			}
			catch (Exception tex) {
				// Failures are logged rather than raised, so typing in the box is not interrupted.
				CMSLogger.Logger.Error(tex);
			}
		}

		protected override void OnActivated(EventArgs e) {
			base.OnActivated(e);

			// Opens an entry only if none is open, no activation is already being handled, and the
			// stored descriptor is a case.
			if (timesheetInfo == null && !activating && selectedInfoDes is ICaseInfoDescriptor) {
				activating = true;
				timesheetInfo = TimeTrackManager.Instance.AddNew(
					selectedInfoDes as ICaseInfoDescriptor,
					Authentication.Instance.LoggedOnUser,
					DomainManager.Instance.CaseSingular + " Document Explorer"
				);
			}

			// Cleared on every activation so the guard covers only a single AddNew call.
			activating = false;
		}

		protected override void OnDeactivate(EventArgs e) {
			base.OnDeactivate(e);
			if (timesheetInfo != null) {
				// Saving and clearing lets the next activation open a fresh entry.
				TimeTrackManager.Instance.Save(timesheetInfo);
				timesheetInfo = null;
			}
		}

		protected override void OnWizardPageEnter(WizardPage wp, WizardControl wc) {
			base.OnWizardPageEnter(wp, wc);
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try {
				if (wp.Name == "destinationPage") {
					// The destination page is the last page, so Next is always off here.
					wizardControl.EnableNextButton = Status.No;

					wizardControl.EnableFinishButton = (folderTreeView.SelectedFolder == null) ? Status.No : Status.Yes;

					if (!folderTreeView.IsInitialized) {
						// The tree is loaded lazily, only if it has no data yet.
						folderTreeView.InitializeData(selectedInfoDes);
					}
					// insert folder selection after initializing data
					// initializing the data will cause the folder tree view to select the top node
					folderTreeView.SelectFolder(selectedInfoDes, selectedFolderInfo);
				}
				else {
					// On the name page, Next is enabled only when a name has been entered.
					wizardControl.EnableNextButton = string.IsNullOrEmpty(this.newDocumentNameText.Text) ? Status.No : Status.Yes;
				}
			}
			finally {
				// Reset on every page entry so that Enter presses Finish.
				this.AcceptButton = wizardControl.FinishButton;
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		protected override void OnWizardPageLeave(WizardPage wp, WizardControl wc) {
			base.OnWizardPageLeave(wp, wc);
			this.AcceptButton = wizardControl.FinishButton;
		}
		// allow for enter to press finish when folder is selected
		void folderTreeView_AfterSelect(object sender, TreeViewEventArgs e) {
			if (folderTreeView.SelectedFolder == null) {
				wizardControl.EnableFinishButton = Status.No;
			}
			else {
				wizardControl.EnableFinishButton = Status.Yes;
			}
			this.AcceptButton = wizardControl.FinishButton;
		}

		private class CopyAndRenameTextBox : TextBox {
			/// <summary>
			/// Characters removed from the name box; each entry is a single character, which
			/// CharacterOccurances relies on.
			/// </summary>
			protected string[] _disallow = null;

			public string[] Disallow {
				get {
					return this._disallow;
				}
			}

			public CopyAndRenameTextBox() {
				this._disallow = new string[] {	"\\", "/", "*", ":", "?",
												"\"", "<", ">", "|", "€", "~", "£", "$" };
				// Matches the MaxLength set on the same box in InitializeComponent.
				this.MaxLength = 145;
			}
			public static int CharacterOccurances(string find, string check) {
				char c;
				c = find[0];
				// Counts only the first character of find, which must be non-empty; for example,
				// "a::b" split on ':' gives three parts, so the result is 2.
				return check.Split(c).Length - 1;
			}
		}
	}
}
