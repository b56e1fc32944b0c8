/*
 * A wizard form for creating a new dictation or editing an existing one. It has a details page for
 * title, priority, recipient, status and audio file, and an archive page that holds a case tree.
 * GetInstance hands out one shared create-mode instance and builds a new one once the old one is
 * disposed, while the DictationInfo constructor opens the wizard in modify mode. On Finish, the
 * Dictation getter copies the control values back into the held DictationInfo. PerformCreate then
 * uploads the audio and creates the record, or PerformModify updates it; each sends a local
 * notification on success.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using CMS.Business.User;
using CMS.Business.Dictation;

namespace CMS.Ui.Dictation.Wizards
{
    // Crownwood's Status, which the CMS.Ui.Status namespace would otherwise hide here.
    using Status = Crownwood.DotNetMagic.Controls.Status;

	public class DictationWizard : Forms.CMSWizard
	{
		/// <summary>
		/// The single object the wizard edits. The Dictation getter changes and returns this same
		/// instance, so anyone holding a reference to it sees the edits.
		/// </summary>
		private DictationInfo dictationInfo                 = null;

		#region Wizard Control Pages

		private WizardPage          dictationDetailsPage;
		private WizardPage          dictationArchivePage;
		/// <summary>
		/// Built in CustomInitializeComponent rather than InitializeComponent, so it stays null
		/// when the parameterless constructor is used.
		/// </summary>
		private Case.TreeView.CMSTreeView dictationCaseTreeView;

		#endregion

		private System.Windows.Forms.ComboBox statusComboBox;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.TextBox audioText;
		private System.Windows.Forms.Button loadDictationBtn;
		private System.Windows.Forms.ComboBox priorityComboBox;
		private Forms.UserComboBox recipientComboBox;
		private Ui.Util.FileNameTextBox titleText;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label audioLabel;

		/// <summary>
		/// Chosen by the constructor and read by CustomInitializeComponent, so it must be set
		/// before that call to hide the audio controls in modify mode.
		/// </summary>
		private bool   modify               = false;

		/// <summary>
		/// The dictation being created.
		/// </summary>
		public DictationInfo Dictation
		{
			// Every read overwrites Name, Creator, User and Priority from the controls. Status is
			// written only when a status item is selected.
			get
			{
				dictationInfo.Name		    = titleText.Text.Trim();
				dictationInfo.Creator       = Ui.Util.Authentication.Instance.LoggedOnUser;
				dictationInfo.User          = this.recipientComboBox.SelectedUser;
				dictationInfo.Priority      = (DictationPriority)this.priorityComboBox.SelectedItem;
				if (this.statusComboBox.SelectedItem != null)
					dictationInfo.Status    = (DictationStatus)this.statusComboBox.SelectedItem;

				// If the dictation info is archived and has a case descriptor set then make sure
				// that the dictation case descriptor reflects the tree node chosen.
				if (dictationInfo.Document.ID == Business.Doc.DocumentHelper.INVALID_DOCUMENT_ID)
				{
					// The tree's case replaces the dictation's case only when Document.ID equals
					// INVALID_DOCUMENT_ID and a case is chosen in the tree.
					if (this.dictationCaseTreeView.CaseDescriptor != null)
						dictationInfo.CaseDescriptor = this.dictationCaseTreeView.CaseDescriptor;
				}

				return dictationInfo;
			}
			// Keeps the given instance as the edited object, then pushes its values into controls
			// that the constructor has already created and filled.
			set
			{
				dictationInfo = value;

				this.titleText.Text = value.Name;

				// A dictation with no user leaves the recipient at its default; the other
				// values are still copied across.
				if (value.User != null)
					this.recipientComboBox.SelectedUser		= value.User;
				this.priorityComboBox.SelectedItem			= value.Priority;
				// The status combo starts with no selection, so this is what gives an existing
				// dictation its status in the list.
				this.statusComboBox.SelectedItem			= value.Status;


				if (value.Document.ID == Business.Doc.DocumentHelper.INVALID_DOCUMENT_ID)
				{
					if (value.CaseDescriptor != null)
						this.dictationCaseTreeView.CaseDescriptor = value.CaseDescriptor;
				}

				if (value.Document != null)
				{
					this.audioText.Text = value.Document.Name;
                }
			}
		}

		/// <summary>
		/// When an audio filename is set, extract the filename that will be used in
		/// the Dictation title.
		/// </summary>
		public string AudioFilename
		{
			// Example: "C:\Audio\memo.dss" gives start at the last backslash, then "memo.dss",
			// then end 4, then "memo". With no backslash, start is -1 and the whole string is
			// kept.
			set
			{
				// find suffix of path
				int start			= value.LastIndexOf("\\");

				// remove suffix to create filename
				string filename	= value.Substring(start + 1, value.Length - (start + 1));

				// check to extension of the file
				int end				= filename.LastIndexOf(".");

				// if no "." then display full filename
				if (end != -1)
					filename		= filename.Substring(0, end);

				// if there is not assigned document title then assigned called filename
				if (String.IsNullOrEmpty(this.titleText.Text))
					this.titleText.Text = filename;

				// The text box holds the full path, and PerformCreate later reads this path back
				// to measure and upload the audio.
				this.audioText.Text = value;

				// if fields are valid then enable the finish button
				this.wizardControl.EnableFinishButton = Crownwood.DotNetMagic.Controls.Status.Yes;
			}
		}

		#region Singleton Methods

		/// <summary>
		/// Shared by every GetInstance call, so repeated requests reopen the same window with
		/// whatever it still holds.
		/// </summary>
		private static DictationWizard dictationWizard;

		public static DictationWizard GetInstance(IUserInfo userInfo)
		{
			// A new wizard is built only when none exists or the previous one was disposed, for
			// example after Close.
			if (dictationWizard == null)
				dictationWizard = new DictationWizard(userInfo);
			else if (dictationWizard.IsDisposed)
				dictationWizard = new DictationWizard(userInfo);

			return dictationWizard;
		}

		#endregion

		#region Constructors/Destructor

		/// <summary>
		/// Default Constructor. Normally only used in development tools.
		/// </summary>
		public DictationWizard()
		{
			// Required for the Windows Forms designer
			InitializeComponent();
		}

		/// <summary>
		/// Constructor used to create a new Dictation Wizard. Default settings are generated for
		/// the DictationInfo object. Default Constructor is set private and therefore only 
		/// be used internally to this object.
		/// </summary>
		/// <param name="userInfo"></param>
		private DictationWizard(IUserInfo userInfo)
		{
			// This order matters. Flags come first, then controls, then combo items, and only then
			// the data, because the setter selects items that InitializeData has added.
			modify			= false;

			// Required for the Windows Forms designer
			InitializeComponent();

			CustomInitializeComponent();

			InitializeData();

			// A fresh dictation whose only preset is the given user, which the setter selects in
			// the recipient box.
			this.Dictation = new DictationInfo { User = userInfo };
		}

		/// <summary>
		/// Constructor used to modify an existing Dictation Wizard. This constructor sets
		/// the object to modify mode.
		/// </summary>
		/// <param name="dictation"></param>
		public DictationWizard(DictationInfo dictation)
		{
			// Modify mode, chosen here, hides the audio controls and makes Finish available from
			// the start.
			modify			= true;

			// Assigned before CustomInitializeComponent, which reads dictationInfo.Document.ID in
			// modify mode to decide whether the archive page can be reached.
			dictationInfo	= dictation;

			// Required for the Windows Forms designer
			InitializeComponent();

			CustomInitializeComponent();

			InitializeData();

			this.Dictation	= dictation;
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DictationWizard));
			this.dictationDetailsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.statusComboBox = new System.Windows.Forms.ComboBox();
			this.statusLabel = new System.Windows.Forms.Label();
			this.audioLabel = new System.Windows.Forms.Label();
			this.audioText = new System.Windows.Forms.TextBox();
			this.loadDictationBtn = new System.Windows.Forms.Button();
			this.priorityComboBox = new System.Windows.Forms.ComboBox();
			this.recipientComboBox = new CMS.Ui.Forms.UserComboBox(false);
			this.titleText = new CMS.Ui.Util.FileNameTextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.dictationArchivePage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.dictationDetailsPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardControl
			// 
			this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
			this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.wizardControl.HeaderPanel.Name = "_panelTop";
			this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(421, 75);
			this.wizardControl.HeaderPanel.TabIndex = 1;
			this.wizardControl.SelectedIndex = 0;
			this.wizardControl.Size = new System.Drawing.Size(421, 364);
			this.wizardControl.SubTitleFont = new System.Drawing.Font("Verdana", 8F);
			this.wizardControl.Title = "New Dictation Wizard";
			// 
			// wizardControl.TrailerPanel
			// 
			this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 316);
			this.wizardControl.TrailerPanel.Name = "_panelBottom";
			this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(421, 48);
			this.wizardControl.TrailerPanel.TabIndex = 2;
			// 
			// wizardControl
			// 
			this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
            this.dictationDetailsPage,
            this.dictationArchivePage});
			// 
			// dictationDetailsPage
			// 
			this.dictationDetailsPage.CaptionTitle = "Dictation Wizard";
			this.dictationDetailsPage.Controls.Add(this.statusComboBox);
			this.dictationDetailsPage.Controls.Add(this.statusLabel);
			this.dictationDetailsPage.Controls.Add(this.audioLabel);
			this.dictationDetailsPage.Controls.Add(this.audioText);
			this.dictationDetailsPage.Controls.Add(this.loadDictationBtn);
			this.dictationDetailsPage.Controls.Add(this.priorityComboBox);
			this.dictationDetailsPage.Controls.Add(this.recipientComboBox);
			this.dictationDetailsPage.Controls.Add(this.titleText);
			this.dictationDetailsPage.Controls.Add(this.label3);
			this.dictationDetailsPage.Controls.Add(this.label2);
			this.dictationDetailsPage.Controls.Add(this.label1);
			this.dictationDetailsPage.FullPage = false;
			this.dictationDetailsPage.InactiveBackColor = System.Drawing.Color.Empty;
			this.dictationDetailsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.dictationDetailsPage.InactiveTextColor = System.Drawing.Color.Empty;
			this.dictationDetailsPage.Location = new System.Drawing.Point(0, 0);
			this.dictationDetailsPage.Name = "dictationDetailsPage";
			this.dictationDetailsPage.SelectBackColor = System.Drawing.Color.Empty;
			this.dictationDetailsPage.SelectTextBackColor = System.Drawing.Color.Empty;
			this.dictationDetailsPage.SelectTextColor = System.Drawing.Color.Empty;
			this.dictationDetailsPage.Size = new System.Drawing.Size(421, 241);
			this.dictationDetailsPage.SubTitle = "This wizard allows you to enter all the information relevant to a Dictation. If a" +
    "ll the information is not available it may be entered at a later date.";
			this.dictationDetailsPage.TabIndex = 0;
			this.dictationDetailsPage.Title = "Dictation Wizard";
			this.dictationDetailsPage.ToolTip = "Page";
			// 
			// statusComboBox
			// 
			this.statusComboBox.FormattingEnabled = true;
			this.statusComboBox.Location = new System.Drawing.Point(110, 142);
			this.statusComboBox.Name = "statusComboBox";
			this.statusComboBox.Size = new System.Drawing.Size(158, 23);
			this.statusComboBox.TabIndex = 48;
			// 
			// statusLabel
			// 
			this.statusLabel.Location = new System.Drawing.Point(36, 142);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(66, 21);
			this.statusLabel.TabIndex = 49;
			this.statusLabel.Text = "Status";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// audioLabel
			// 
			this.audioLabel.Location = new System.Drawing.Point(36, 176);
			this.audioLabel.Name = "audioLabel";
			this.audioLabel.Size = new System.Drawing.Size(66, 21);
			this.audioLabel.TabIndex = 47;
			this.audioLabel.Text = "Audio";
			this.audioLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// audioText
			// 
			this.audioText.Enabled = false;
			this.audioText.Location = new System.Drawing.Point(110, 176);
			this.audioText.Name = "audioText";
			this.audioText.Size = new System.Drawing.Size(238, 23);
			this.audioText.TabIndex = 45;
			// 
			// loadDictationBtn
			// 
			this.loadDictationBtn.Location = new System.Drawing.Point(355, 176);
			this.loadDictationBtn.Name = "loadDictationBtn";
			this.loadDictationBtn.Size = new System.Drawing.Size(30, 21);
			this.loadDictationBtn.TabIndex = 46;
			this.loadDictationBtn.Text = "...";
			this.loadDictationBtn.Click += new System.EventHandler(this.loadDictationBtn_Click);
			// 
			// priorityComboBox
			// 
			this.priorityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.priorityComboBox.Location = new System.Drawing.Point(110, 74);
			this.priorityComboBox.Name = "priorityComboBox";
			this.priorityComboBox.Size = new System.Drawing.Size(158, 23);
			this.priorityComboBox.TabIndex = 40;
			// 
			// recipientComboBox
			// 
			this.recipientComboBox.Location = new System.Drawing.Point(110, 108);
			this.recipientComboBox.MultiSelect = false;
			this.recipientComboBox.Name = "recipientComboBox";
			this.recipientComboBox.Size = new System.Drawing.Size(158, 23);
			this.recipientComboBox.TabIndex = 41;
			// 
			// titleText
			// 
			this.titleText.Location = new System.Drawing.Point(110, 40);
			this.titleText.MaxLength = 145;
			this.titleText.Name = "titleText";
			this.titleText.Size = new System.Drawing.Size(238, 23);
			this.titleText.TabIndex = 39;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(36, 74);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(66, 21);
			this.label3.TabIndex = 44;
			this.label3.Text = "Priority";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(36, 108);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(66, 21);
			this.label2.TabIndex = 43;
			this.label2.Text = "Recipient";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(36, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 21);
			this.label1.TabIndex = 42;
			this.label1.Text = "Title";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dictationArchivePage
			// 
			this.dictationArchivePage.CaptionTitle = "Dictation Archive Information";
			this.dictationArchivePage.FullPage = false;
			this.dictationArchivePage.InactiveBackColor = System.Drawing.Color.Empty;
			this.dictationArchivePage.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.dictationArchivePage.InactiveTextColor = System.Drawing.Color.Empty;
			this.dictationArchivePage.Location = new System.Drawing.Point(0, 0);
			this.dictationArchivePage.Name = "dictationArchivePage";
			this.dictationArchivePage.SelectBackColor = System.Drawing.Color.Empty;
			this.dictationArchivePage.Selected = false;
			this.dictationArchivePage.SelectTextBackColor = System.Drawing.Color.Empty;
			this.dictationArchivePage.SelectTextColor = System.Drawing.Color.Empty;
			this.dictationArchivePage.Size = new System.Drawing.Size(421, 171);
			this.dictationArchivePage.SubTitle = "Use the area below to identify the  this dictation will be " +
    "associated with. If this is not know at present time then it can always be enter" +
    "ed in later.";
			this.dictationArchivePage.TabIndex = 3;
			this.dictationArchivePage.Title = "Dictation Archive";
			this.dictationArchivePage.ToolTip = "Page";
			// 
			// DictationWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(421, 364);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "DictationWizard";
			this.Text = "CMS";
			this.dictationDetailsPage.ResumeLayout(false);
			this.dictationDetailsPage.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		#region Wizard Initialisation

		/// <summary>
		/// Initialise the controls required for the wizard.
		/// </summary>
		private void CustomInitializeComponent()
		{

			this.recipientComboBox.InitializeData("Transcriber");
			this.recipientComboBox.ReadOnly		= false;
			
			this.dictationCaseTreeView          = new CMS.Ui.Case.TreeView.CMSTreeView
			{
				Dock                            = DockStyle.Fill,
				ImageIndex                      = -1,
				Location                        = new System.Drawing.Point(0, 0),
				Name                            = "dictationCaseTreeView",
				SelectedImageIndex              = -1,
				Size                            = new System.Drawing.Size(421, 171),
				TabIndex                        = 0
			};

			dictationArchivePage.Controls.Add(this.dictationCaseTreeView);

			this.wizardControl.EnableFinishButton		= Status.No;
			this.wizardControl.EnableNextButton			= Status.No;

			// If this is a modify dictation wizard then the audio is NEVER editable. In
			// which case the audio controls should NOT be visible.
			if (modify)
			{
				this.loadDictationBtn.Enabled	= this.loadDictationBtn.Visible	= this.audioText.Visible = this.audioLabel.Visible	= false;

				this.wizardControl.EnableFinishButton		= Status.Default;
				this.wizardControl.EnableNextButton			= Status.Default;

				// If the dictation is already archived then the archive page
				// should not be reachable
				if (dictationInfo.Document.ID != Business.Doc.DocumentHelper.INVALID_DOCUMENT_ID)
					this.wizardControl.EnableNextButton = Status.No;
			}

			Text = Business.Domain.DomainManager.Instance.Domain + " - Dictation";

			this.dictationCaseTreeView.Depth = Ui.Case.TreeView.CMSDepth.Case;
		}

		/// <summary>
		/// Adds every enum value to both combos. Priority selects the first value, while status is
		/// left unselected until the setter or the user picks one.
		/// </summary>
		private void InitializeData()
		{
			foreach (DictationPriority priority in Enum.GetValues(typeof(DictationPriority)))
			{
				this.priorityComboBox.Items.Add(priority);
			}

			this.priorityComboBox.SelectedIndex = 0;

			foreach (DictationStatus status in Enum.GetValues(typeof(DictationStatus)))
			{
				this.statusComboBox.Items.Add(status);
			}
		}

		#endregion

		/// <summary>
		/// Create mode starts with Next disabled; entering the archive page sets it back to
		/// Default.
		/// </summary>
		protected override void OnWizardPageEnter(WizardPage wp, WizardControl wc)
		{
			base.OnWizardPageEnter (wp, wc);

			if (wp.Name.Equals(dictationArchivePage.Name))
			{
				this.wizardControl.EnableNextButton			= Status.Default;
			}
		}
		
		/// <summary>
		/// Close runs after either branch, so the wizard closes even when the create or update
		/// failed and an error was shown.
		/// </summary>
		protected override void OnFinishClick(object sender, EventArgs e)
		{
			if (modify)
				PerformModify();
			else
				PerformCreate();

			Close();
		}

		/// <summary>
		///     Attempts to create the new dictation.
		/// </summary>
		protected void PerformCreate()
		{
			Cursor.Current				= Cursors.WaitCursor;

			// Reading Dictation pulls the current control values into the held object before it is
			// stamped.
			DictationInfo info			= Dictation;
			info.Created				= Business.Util.DateTimeUtil.CurrentUtcTime;
			// A newly created dictation always starts as Pending, whatever was chosen in the
			// status box.
			info.Status					= DictationStatus.Pending;

			// Try to get length for dictation sound file
			try
			{
				// Failing to read the length is only logged; creation carries on with whatever
				// Length the object already had.
				FileInfo fileInfo			= new FileInfo(audioText.Text.Trim());
				info.Length					= DictationSize.GetDictationLength(fileInfo);
			}
			catch (Exception ex)
			{
				Business.Util.CMSLogger.Logger.Error("Unable to determine dictation length - " + audioText.Text, ex);
			}

			// The compressed file, not the picked file, is what gets uploaded, and its file name
			// is what is sent to CreateDictation.
			string filename             = DictationHelper.Instance.GetCompressedAudioFile(
				audioText.Text.Trim(), info.Name);

            // sent the audio file to the server for archive
            try
            {
                Business.Doc.Transfer.FileTransferClient client
                    = new Business.Doc.Transfer.FileTransferClient(false);

                Business.Doc.Transfer.IFileTransferContext file
                    = client.Upload(filename, null);

                // info is passed by ref, so the notification below carries whatever object the
                // business layer leaves in it.
                Ui.Util.BusinessAdapter.Instance.Dictation.CreateDictation(
                    ref info, Path.GetFileName(filename), file, Ui.Util.Authentication.Instance.LoggedOnUser);
			}
			catch (DictationException ex)
			{
				// Only DictationException is caught here; other exceptions from the upload or
				// create call are not handled in this method.
				Business.Util.CMSLogger.Logger.Error(ex);

				Cursor.Current			= Cursors.Default;

				MessageBox.Show("Failed to create the " + Ui.Util.CMSResources.GetString("CMS.Dictation") + ".", CMS.Business.Domain.DomainManager.Instance.Domain + " - Create " + Ui.Util.CMSResources.GetString("CMS.Dictation") + " Error", MessageBoxButtons.OK,  MessageBoxIcon.Error);
				return;
			}

			// Sent only after a successful create, carrying the CREATE type and the dictation.
			Notification.EventSinkResponse.Instance.Respond(
				new Notification.LocalObjectEventArgs(
					Business.Notification.NotificationClass.DICTATION,
					Business.Notification.NotificationType.CREATE,
					info));

			Cursor.Current				= Cursors.Default;
		}

		/// <summary>
		///     Attempts to modify the current dictation.
		/// </summary>
		protected void PerformModify()
		{
			Cursor.Current				= Cursors.WaitCursor;

			DictationInfo info			= Dictation;

			try
			{
				// The update is sent by ref, as in creation, and only a DictationException stops
				// the UPDATE notification below.
				Ui.Util.BusinessAdapter.Instance.Dictation.UpdateDictation(ref info, Ui.Util.Authentication.Instance.LoggedOnUser);
			}
			catch (DictationException ex)
			{
				Business.Util.CMSLogger.Logger.Error(ex);

				Cursor.Current			= Cursors.Default;

				MessageBox.Show("Failed to modify the " + Ui.Util.CMSResources.GetString("CMS.Dictation") + ".", CMS.Business.Domain.DomainManager.Instance.Domain + " - Modify " + Ui.Util.CMSResources.GetString("CMS.Dictation") + " Error",  MessageBoxButtons.OK,  MessageBoxIcon.Error);
				return;
			}

			Notification.EventSinkResponse.Instance.Respond(
				new Notification.LocalObjectEventArgs(
					Business.Notification.NotificationClass.DICTATION,
					Business.Notification.NotificationType.UPDATE,
					info));

			Cursor.Current				= Cursors.Default;
		}


		/// <summary>
		/// Lets the user pick one existing audio file, starting in the last folder used for an
		/// import.
		/// </summary>
		private void loadDictationBtn_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg			= new OpenFileDialog();
			dlg.Title					= CMS.Business.Domain.DomainManager.Instance.Domain + " - Dictation Wizard - Import Audio";

			dlg.Multiselect				= false;
			dlg.InitialDirectory		= Archive.Util.ImportExistingLocation.Location;

			dlg.CheckFileExists			= true;
			dlg.CheckPathExists			= true;

			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("All files (*.*)|*.*");
			builder.Append("|Wave Audio (*.wav)|*.wav");
			builder.Append("|Compress Audio (*.mp3)|*.mp3");
			builder.Append("|Philips Audio (*.dss)|*.dss");
			builder.Append("|NCH Audio (*.dct)|*.dct");

			dlg.Filter					= builder.ToString();

			if (dlg.ShowDialog() == DialogResult.Cancel)
				return;

			if (dlg.FileNames.Length == 0)
				return;

			// A file that another application still has open is refused before anything is set on
			// the wizard.
			if (Business.Doc.FileSystemLayer.IsFileOpen(dlg.FileName))
			{
				MessageBox.Show("The audio file '" + Path.GetFileName(dlg.FileName) +
					"' is currently open by another application. " +
					"Close that application before attempting to continue.", CMS.Business.Domain.DomainManager.Instance.Domain + " - Dictation Wizard",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Going through the setter fills the title if it is empty, shows the path and enables
			// Finish.
			AudioFilename				= dlg.FileName;

			// Remember the last place this user archived from
			Archive.Util.ImportExistingLocation.Location = Path.GetDirectoryName(dlg.FileName);
		}
	}
}
