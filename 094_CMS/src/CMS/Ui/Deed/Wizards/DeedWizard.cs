/*
 * Single-page wizard form for entering or editing a deed's title, dates, transferor, fees,
 * disposal, storage, notes and an optional attached document. The constructor used sets the mode:
 * a client descriptor starts a new deed, while a deed object loads an existing one into the
 * controls. On Finish, the Deed property copies the controls back into the held deed object.
 * PerformCreate or PerformModify then saves it through the deed management session, uploading the
 * picked file first if there is one. On success, a DEED notification of type CREATE or UPDATE is
 * raised.
 */
using System;
using Crownwood.DotNetMagic.Forms;
using Crownwood.DotNetMagic.Controls;
using System.Windows.Forms;
using CMS.Business.Deed;
using CMS.Ui.Util;

namespace CMS.Ui.Deed.Wizards
{
	public class DeedWizard : WizardDialog
	{
		#region "INITIALISATION"

		#region "CONTROL VARIABLES"
			
		private System.Windows.Forms.Label label1;
		private Crownwood.DotNetMagic.Controls.WizardPage deedDetailsPage;

		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox storageText;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox notesText;
		private System.Windows.Forms.DateTimePicker instructionDate;
		private System.Windows.Forms.DateTimePicker lodgmentDate;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.TextBox transferorText;
		private System.Windows.Forms.DateTimePicker registrationDate;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox stampDutyText;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox registrationFeesText;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox disposalText;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button loadDocumentBtn;
		private System.Windows.Forms.TextBox documentNameText;

		#endregion
		#region "PROPERTIES"

		public CMS.Ui.Notification.EventSinkResponse Response
		{
			set
			{
				response = value;
			}
		}

		/// <summary>
		/// Each get overwrites the held deed's fields with the trimmed text values and the date
		/// part of each picker, then returns that same object, so callers and deedInfo share one
		/// instance. DocumentName is not copied here; only the save methods set it.
		/// </summary>
		public DeedInfo Deed
		{
			get
			{
				deedInfo.Name = nameText.Text.Trim();
				deedInfo.InstructionDate = instructionDate.Value.Date;
				deedInfo.RegistrationDate = registrationDate.Value.Date;
				deedInfo.TransferorName = transferorText.Text.Trim();
				deedInfo.LodgmentDate = lodgmentDate.Value.Date;
				deedInfo.StampDuty = stampDutyText.Text.Trim();
				deedInfo.RegistrationFees = registrationFeesText.Text.Trim();
				deedInfo.DocumentDisposal = disposalText.Text.Trim();
				deedInfo.Storage = storageText.Text.Trim();
				deedInfo.Notes = notesText.Text.Trim();

				return deedInfo;
			}
			// Stores the given object as the held deed and fills the controls, so
			// InitializeComponent must already have run. The pickers have a MinDate of 1 January
			// 1900, and WinForms throws ArgumentOutOfRangeException for a value outside MinDate to
			// MaxDate.
			set
			{
				deedInfo = value;
				nameText.Text = value.Name;
				instructionDate.Value = deedInfo.InstructionDate.Date;
				registrationDate.Value = deedInfo.RegistrationDate.Date;
				transferorText.Text = deedInfo.TransferorName;
				lodgmentDate.Value = deedInfo.LodgmentDate.Date;
				stampDutyText.Text = deedInfo.StampDuty;
				registrationFeesText.Text = deedInfo.RegistrationFees;
				disposalText.Text = deedInfo.DocumentDisposal;
				storageText.Text = value.Storage;
				documentNameText.Text = value.DocumentName;
				notesText.Text = value.Notes;
			}
		}


		#endregion

		/// <summary>
		/// Set only by the create constructor. PerformCreate copies its ID into the new deed as the
		/// client; in modify mode it stays null.
		/// </summary>
		private CMS.Business.DataDriven.IClientInfoDescriptor clientDes  = null;
		private CMS.Ui.Notification.EventSinkResponse response           = null;
		private CMS.Business.Deed.DeedInfo            deedInfo           = null;
		/// <summary>
		/// Full path of the file picked with the load button, or null if none was picked. When it
		/// is non-null, the save methods upload the file and call the session overloads that take a
		/// transfer context.
		/// </summary>
		private string                                importDeedFilename = null;


		/// <summary>
		/// True when the wizard was built from an existing deed; OnFinishClick uses it to pick
		/// PerformModify over PerformCreate.
		/// </summary>
		protected bool modify = false;

		public DeedWizard(CMS.Business.DataDriven.IClientInfoDescriptor clientDes)
		{
			modify = false;
			InitializeComponent();

			this.clientDes = clientDes;
			deedInfo = new CMS.Business.Deed.DeedInfo();
		}

		public DeedWizard(CMS.Business.Deed.DeedInfo deed)
		{
			modify = true;
			// InitializeComponent must come first because the Deed setter writes into the
			// controls.
			InitializeComponent();

			Deed = deed;
		}

		private void InitializeComponent()
		{
			this.deedDetailsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.loadDocumentBtn = new System.Windows.Forms.Button();
			this.documentNameText = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.disposalText = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.registrationFeesText = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.stampDutyText = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.registrationDate = new System.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.instructionDate = new System.Windows.Forms.DateTimePicker();
			this.label15 = new System.Windows.Forms.Label();
			this.nameText = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.lodgmentDate = new System.Windows.Forms.DateTimePicker();
			this.label10 = new System.Windows.Forms.Label();
			this.storageText = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.notesText = new System.Windows.Forms.TextBox();
			this.transferorText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.deedDetailsPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardControl.HeaderPanel
			// 
			this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
			this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.wizardControl.HeaderPanel.Name = "_panelTop";
			this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(421, 79);
			this.wizardControl.HeaderPanel.TabIndex = 1;
			this.wizardControl.SelectedIndex = 0;
			this.wizardControl.Size = new System.Drawing.Size(421, 578);
			this.wizardControl.Title = "New Deed Wizard";
			// 
			// wizardControl.TrailerPanel
			// 
			this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 530);
			this.wizardControl.TrailerPanel.Name = "_panelBottom";
			this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(421, 48);
			this.wizardControl.TrailerPanel.TabIndex = 2;
			this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
																										 this.deedDetailsPage});
			// 
			// deedDetailsPage
			// 
			this.deedDetailsPage.CaptionTitle = "Deed Wizard";
			this.deedDetailsPage.Controls.Add(this.loadDocumentBtn);
			this.deedDetailsPage.Controls.Add(this.documentNameText);
			this.deedDetailsPage.Controls.Add(this.label7);
			this.deedDetailsPage.Controls.Add(this.disposalText);
			this.deedDetailsPage.Controls.Add(this.label6);
			this.deedDetailsPage.Controls.Add(this.registrationFeesText);
			this.deedDetailsPage.Controls.Add(this.label5);
			this.deedDetailsPage.Controls.Add(this.stampDutyText);
			this.deedDetailsPage.Controls.Add(this.label4);
			this.deedDetailsPage.Controls.Add(this.registrationDate);
			this.deedDetailsPage.Controls.Add(this.label3);
			this.deedDetailsPage.Controls.Add(this.instructionDate);
			this.deedDetailsPage.Controls.Add(this.label15);
			this.deedDetailsPage.Controls.Add(this.nameText);
			this.deedDetailsPage.Controls.Add(this.label12);
			this.deedDetailsPage.Controls.Add(this.lodgmentDate);
			this.deedDetailsPage.Controls.Add(this.label10);
			this.deedDetailsPage.Controls.Add(this.storageText);
			this.deedDetailsPage.Controls.Add(this.label13);
			this.deedDetailsPage.Controls.Add(this.notesText);
			this.deedDetailsPage.Controls.Add(this.transferorText);
			this.deedDetailsPage.Controls.Add(this.label2);
			this.deedDetailsPage.Controls.Add(this.label1);
			this.deedDetailsPage.FullPage = false;
			this.deedDetailsPage.InactiveBackColor = System.Drawing.Color.Empty;
			this.deedDetailsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.deedDetailsPage.InactiveTextColor = System.Drawing.Color.Empty;
			this.deedDetailsPage.Location = new System.Drawing.Point(0, 0);
			this.deedDetailsPage.Name = "deedDetailsPage";
			this.deedDetailsPage.SelectBackColor = System.Drawing.Color.Empty;
			this.deedDetailsPage.SelectTextBackColor = System.Drawing.Color.Empty;
			this.deedDetailsPage.SelectTextColor = System.Drawing.Color.Empty;
			this.deedDetailsPage.Size = new System.Drawing.Size(421, 451);
			this.deedDetailsPage.SubTitle = "This wizard allows you to enter all the information relevant to a Deed. If all th" +
				"e information is not available it may be entered at a later date.";
			this.deedDetailsPage.TabIndex = 0;
			this.deedDetailsPage.Title = "Deed Wizard";
			this.deedDetailsPage.ToolTip = "Page";
			// 
			// loadDocumentBtn
			// 
			this.loadDocumentBtn.Location = new System.Drawing.Point(342, 324);
			this.loadDocumentBtn.Name = "loadDocumentBtn";
			this.loadDocumentBtn.Size = new System.Drawing.Size(30, 21);
			this.loadDocumentBtn.TabIndex = 10;
			this.loadDocumentBtn.Text = "...";
			this.loadDocumentBtn.Click += new System.EventHandler(this.loadDocumentBtn_Click);
			// 
			// documentNameText
			// 
			this.documentNameText.Location = new System.Drawing.Point(140, 324);
			this.documentNameText.Name = "documentNameText";
			this.documentNameText.ReadOnly = true;
			this.documentNameText.Size = new System.Drawing.Size(195, 23);
			this.documentNameText.TabIndex = 9;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(42, 324);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(89, 31);
			this.label7.TabIndex = 27;
			this.label7.Text = "Document";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// disposalText
			// 
			this.disposalText.Location = new System.Drawing.Point(141, 225);
			this.disposalText.Name = "disposalText";
			this.disposalText.Size = new System.Drawing.Size(195, 23);
			this.disposalText.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(22, 225);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(111, 21);
			this.label6.TabIndex = 26;
			this.label6.Text = "Document disposal";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// registrationFeesText
			// 
			this.registrationFeesText.Location = new System.Drawing.Point(141, 194);
			this.registrationFeesText.Name = "registrationFeesText";
			this.registrationFeesText.Size = new System.Drawing.Size(195, 23);
			this.registrationFeesText.TabIndex = 6;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(37, 194);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(98, 21);
			this.label5.TabIndex = 24;
			this.label5.Text = "Registration fees";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// stampDutyText
			// 
			this.stampDutyText.Location = new System.Drawing.Point(141, 163);
			this.stampDutyText.Name = "stampDutyText";
			this.stampDutyText.Size = new System.Drawing.Size(195, 23);
			this.stampDutyText.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(34, 163);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(98, 21);
			this.label4.TabIndex = 22;
			this.label4.Text = "Stamp duty";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// registrationDate
			// 
			this.registrationDate.AllowDrop = true;
			this.registrationDate.CustomFormat = "";
			this.registrationDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.registrationDate.Location = new System.Drawing.Point(140, 72);
			this.registrationDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.registrationDate.Name = "registrationDate";
			this.registrationDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.registrationDate.Size = new System.Drawing.Size(100, 23);
			this.registrationDate.TabIndex = 2;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(25, 70);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 31);
			this.label3.TabIndex = 20;
			this.label3.Text = "Registration date";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// instructionDate
			// 
			this.instructionDate.AllowDrop = true;
			this.instructionDate.CustomFormat = "";
			this.instructionDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.instructionDate.Location = new System.Drawing.Point(141, 34);
			this.instructionDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.instructionDate.Name = "instructionDate";
			this.instructionDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.instructionDate.Size = new System.Drawing.Size(100, 23);
			this.instructionDate.TabIndex = 1;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(43, 132);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(89, 21);
			this.label15.TabIndex = 18;
			this.label15.Text = "Lodgment date";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nameText
			// 
			this.nameText.Location = new System.Drawing.Point(141, 5);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(161, 23);
			this.nameText.TabIndex = 0;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(44, 5);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(87, 34);
			this.label12.TabIndex = 14;
			this.label12.Text = "Title/Reference";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lodgmentDate
			// 
			this.lodgmentDate.AllowDrop = true;
			this.lodgmentDate.CustomFormat = "";
			this.lodgmentDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.lodgmentDate.Location = new System.Drawing.Point(141, 132);
			this.lodgmentDate.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.lodgmentDate.Name = "lodgmentDate";
			this.lodgmentDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lodgmentDate.Size = new System.Drawing.Size(100, 23);
			this.lodgmentDate.TabIndex = 4;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(42, 246);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(89, 52);
			this.label10.TabIndex = 13;
			this.label10.Text = "Storage location";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// storageText
			// 
			this.storageText.Location = new System.Drawing.Point(140, 256);
			this.storageText.Multiline = true;
			this.storageText.Name = "storageText";
			this.storageText.Size = new System.Drawing.Size(215, 58);
			this.storageText.TabIndex = 8;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(82, 355);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(48, 21);
			this.label13.TabIndex = 12;
			this.label13.Text = "Notes";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// notesText
			// 
			this.notesText.Location = new System.Drawing.Point(140, 355);
			this.notesText.Multiline = true;
			this.notesText.Name = "notesText";
			this.notesText.Size = new System.Drawing.Size(240, 90);
			this.notesText.TabIndex = 11;
			// 
			// transferorText
			// 
			this.transferorText.Location = new System.Drawing.Point(141, 106);
			this.transferorText.Name = "transferorText";
			this.transferorText.Size = new System.Drawing.Size(228, 23);
			this.transferorText.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(33, 101);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(98, 31);
			this.label2.TabIndex = 1;
			this.label2.Text = "Transferor name";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(28, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(103, 31);
			this.label1.TabIndex = 0;
			this.label1.Text = "Instruction date";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DeedWizard
			// 
			this.AcceptButton = this.wizardControl.FinishButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.wizardControl.CancelButton;
			this.ClientSize = new System.Drawing.Size(421, 578);
			this.Name = "DeedWizard";
			this.Text = "CMS";
			this.deedDetailsPage.ResumeLayout(false);
			this.deedDetailsPage.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		protected override void OnFinishClick(object sender, EventArgs e)
		{
			// Reading Deed refreshes the held object from the controls. Name is trimmed, so a
			// title of only spaces counts as empty and keeps the wizard open with a warning.
			if (Deed != null && Deed.Name == string.Empty)
			{
				MessageBox.Show("Please enter a Deed Title/Reference.", "CMS - Deed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else
			{
				if (modify)
				{
					PerformModify();
				}
				else
				{
					PerformCreate();
				}

				// The form closes whether or not the session call succeeded; a failure has already
				// been shown by the save method.
				Close();
			}
		}

		protected void PerformCreate()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			DeedMgmtSession deedSession   = DeedMgmtSessionSingleton.Session;
			// deed is the same object as deedInfo, so the DocumentName set below becomes part of
			// what is created. It is passed by ref, so the notification carries whatever object
			// CreateDeed leaves in it.
			DeedInfo        deed          = Deed;
			deed.ClientID = clientDes.ID;
			bool            ok            = false;

			if (importDeedFilename != null)
			{
				CMS.Business.Doc.Transfer.FileTransferClient  transferClient  = new CMS.Business.Doc.Transfer.FileTransferClient();
				CMS.Business.Doc.Transfer.IFileTransferContext transferContext =  transferClient.Upload(importDeedFilename, null);
				deedInfo.DocumentName = documentNameText.Text.Trim(); 

				ok = deedSession.CreateDeed(ref deed, transferContext, Authentication.Instance.LoggedOnUser);
			}
			else
			{
				ok = deedSession.CreateDeed(ref deed, Authentication.Instance.LoggedOnUser);
			}
			

			if (! ok)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to create the Deed.", "CMS - Create Deed Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			else
			{
				// Dispatch a notification message so that an event handler can update the tree node.
				CMS.Business.Notification.NotificationClass notificationClass = CMS.Business.Notification.NotificationClass.DEED;
				CMS.Business.Notification.NotificationType notificationType  = CMS.Business.Notification.NotificationType.CREATE;
				object notificationObject = deed;
				CMS.Ui.Notification.LocalObjectEventArgs eventArgs = new CMS.Ui.Notification.LocalObjectEventArgs(notificationClass, notificationType, notificationObject);
				CMS.Ui.Notification.EventSinkResponse.Instance.Respond(eventArgs);

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		protected void PerformModify()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			DeedMgmtSession deedSession   = DeedMgmtSessionSingleton.Session;
			DeedInfo        deed          = Deed;
			bool            ok            = false;

			if (importDeedFilename != null)
			{
				CMS.Business.Doc.Transfer.FileTransferClient  transferClient  = new CMS.Business.Doc.Transfer.FileTransferClient();
				CMS.Business.Doc.Transfer.IFileTransferContext transferContext =  transferClient.Upload(importDeedFilename, null);

				deedInfo.DocumentName = documentNameText.Text.Trim(); 

				// deedInfo is the same object that the Deed read above filled from the controls.
				ok = deedSession.UpdateDeed(deedInfo, transferContext, Authentication.Instance.LoggedOnUser);
			}
			else
			{
				ok = deedSession.UpdateDeed(deedInfo, Authentication.Instance.LoggedOnUser);
			}


			if (! ok)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				MessageBox.Show("Failed to modify the Deed.", "CMS - Modify Deed Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			else
			{
				// Dispatch a notification message so that an event handler can update the tree node.
				CMS.Business.Notification.NotificationClass notificationClass = CMS.Business.Notification.NotificationClass.DEED;
				CMS.Business.Notification.NotificationType notificationType  = CMS.Business.Notification.NotificationType.UPDATE;
				object notificationObject = deed;
				CMS.Ui.Notification.LocalObjectEventArgs eventArgs = new CMS.Ui.Notification.LocalObjectEventArgs(notificationClass, notificationType, notificationObject);
				CMS.Ui.Notification.EventSinkResponse.Instance.Respond(eventArgs);

				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
		}

		private void loadDocumentBtn_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "CMS - Deed Wizard - Import Deed";
			openFileDialog.Multiselect    = false;
			openFileDialog.InitialDirectory = CMS.Ui.Archive.Util.ImportExistingLocation.Location;
			openFileDialog.CheckFileExists  = true;
			openFileDialog.CheckPathExists  = true;

			// The filter is built as description|pattern pairs joined by bars: nine entries, with
			// All files last.
			System.Text.StringBuilder styleStr = new System.Text.StringBuilder();
			styleStr.Append("Microsoft word files (*.doc)|*.doc");
			styleStr.Append("|Adobe Acrobat Document (*.pdf)|*.pdf");
			styleStr.Append("|Microsoft word template files (*.dot)|*.dot");
			styleStr.Append("|Rich text files (*.rtf)|*.rtf");
			styleStr.Append("|Text files (*.txt)|*.txt");
			styleStr.Append("|Tif files (*.tif)|*.tif");
			styleStr.Append("|Jpg files (*.jpg)|*.jpg");
			styleStr.Append("|Bitmap files (*.bmp)|*.bmp");
			styleStr.Append("|All files (*.*)|*.*");
			openFileDialog.Filter = styleStr.ToString();

			// Cancelling keeps any file and name chosen earlier.
			if (openFileDialog.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			if (openFileDialog.FileNames.Length == 0)
			{
				return;
			}

			importDeedFilename = openFileDialog.FileName;
			// Only the text after the last backslash is shown as the name. For C:\docs\deed.pdf,
			// pos is 7 and Substring(8, 8) gives deed.pdf. With no backslash, pos is -1 and the
			// whole path is kept.
			int pos =  importDeedFilename.LastIndexOf(@"\");
			documentNameText.Text = importDeedFilename.Substring(pos+1,importDeedFilename.Length - (pos+1));
		}

	}
}
