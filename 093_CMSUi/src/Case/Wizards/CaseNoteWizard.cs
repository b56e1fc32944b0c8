/*
 * Shows a dialog for creating or editing one case note. The caller sets CaseDescriptor and, to
 * edit, also sets Note; setting Note turns on modify mode and covers the date and user controls
 * with read-only text boxes. On Save, the Note getter copies the controls into the note object.
 * The note is then updated or added through BusinessAdapter and announced to listeners as a case
 * UPDATE or CREATE event. CaseDescriptor must be set before Save, because the getter reads its ID.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;

using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;


namespace CMS.Ui.Case.Wizards
{
	public class CaseNoteWizard : System.Windows.Forms.Form
	{
		#region Controls
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.Label subjectLabel;
		private System.Windows.Forms.TextBox subjectText;
		private System.Windows.Forms.DateTimePicker dateTimePicker;

		private System.Windows.Forms.GroupBox notePanel;
		private System.Windows.Forms.TextBox noteText;
		
		/// <summary>
		/// Created in CustomInitializeComponent rather than in designer code, so it exists only
		/// once the constructor has finished.
		/// </summary>
		private UserComboBox userComboBox = null;
		private System.Windows.Forms.Label userLabel;
		#endregion
		
		#region Private Data

		private ICaseInfoDescriptor caseInfoDes = null;
		/// <summary>
		/// Becomes true only through the Note setter; it decides between update and add on Save.
		/// </summary>
		private bool modify = false;
		/// <summary>
		/// Starts as an empty note for the add path; the Note setter replaces it with the caller's
		/// note when editing.
		/// </summary>
		private CaseHistoryInfo noteInfo = new CaseHistoryInfo();
		private System.ComponentModel.IContainer components = null;

			#endregion

		#region Public Properties

		/// <summary>
		/// Set Case Information.
		/// </summary>
		public ICaseInfoDescriptor CaseDescriptor
		{
			set
			{
				caseInfoDes = value;
				this.Text = DomainManager.Instance.Domain + " - New " + DomainManager.Instance.CaseSingular + " Note";
			}
			
			get
			{
				return caseInfoDes;
			}
		}

		/// <summary>
		/// Indicates the NoteInfo
		/// </summary>
		public CaseHistoryInfo Note
		{
			get
			{
				// Each read writes the current control values into the same note object, so in
				// modify mode the caller's note is changed in place.
				if(noteInfo == null)
				{
					noteInfo = new CaseHistoryInfo();
				}
				noteInfo.Action = subjectText.Text.Trim();
				// Throws if CaseDescriptor was never set.
				noteInfo.CaseId = caseInfoDes.ID;
				noteInfo.Timestamp = DateTimeUtil.AsLocalDt(dateTimePicker.Value);
				noteInfo.Notes = noteText.Text.Trim();				
				noteInfo.User = userComboBox.SelectedUser;
				return noteInfo;
			}
			// value.User must be non-null, because its FriendlyName is shown in the read-only user
			// box.
			set
			{
				noteInfo = value;
				modify = true;
				subjectText.Text = value.Action;
                TextBox textBox = new TextBox();

				textBox.Location = dateTimePicker.Location;
				textBox.Size = dateTimePicker.Size;
				textBox.ReadOnly = true;
				textBox.BackColor = SystemColors.Window;
				// The picker is hidden, not removed, and still receives the note's timestamp, so
				// the getter writes back the original date.
				dateTimePicker.Visible = false;
				this.topPanel.Controls.Add(textBox);

				textBox.Text = DateTimeUtil.ToLocalDt(value.Timestamp).ToString((DateTimeUtil.DATE_FORMAT));
				dateTimePicker.Value = DateTimeUtil.ToLocalDt(value.Timestamp);
				noteText.Text = value.Notes;

				TextBox userTextBox = new TextBox();
				userTextBox.Location = userComboBox.Location;
				userTextBox.Size = userComboBox.Size;
				userTextBox.ReadOnly = true;
				userTextBox.BackColor = SystemColors.Window;
				// The combo box is likewise kept hidden with the note's user selected, so a
				// modified note keeps its user.
				userComboBox.Visible = false;
				this.topPanel.Controls.Add(userTextBox);
				userTextBox.Text = value.User.FriendlyName;
				userComboBox.SelectedUser = value.User;
			}
		}
		
		#endregion
		#region Constructors
		public CaseNoteWizard()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it places the user combo box relative to
			// designer-created controls.
			CustomInitializeComponent();
		}
		#endregion

		#region Private Methods
		
		/// <summary>
		/// Initialises the components for the wizard.
		/// </summary>
		private void CustomInitializeComponent() 
		{
			// setup max lengths and popups
			subjectText.MaxLength = 50;
			noteText.MaxLength = 1000;

			#region User
			//Set Up user
			userComboBox = new UserComboBox(false);					
			this.topPanel.Controls.Add(userComboBox);
			userComboBox.Location = new Point(subjectText.Location.X, userLabel.Location.Y);
			userComboBox.Width = dateTimePicker.Width;
			userComboBox.InitializeData(true);
			#endregion
			
			subjectText.Focus();
		}
		
		/// <summary>
		/// Saves the Case Note and closes the wizard
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Note is read before the try block, so an exception while building the note is not
			// handled by the catch below.
			CaseHistoryInfo info = Note;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// if it's a modify then make sure to modify and not add
				if (modify)
				{
					BusinessAdapter.Instance.CaseHistory.UpdateCaseHistory(info);
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, info));
				}
				else
				{
					// The id returned by the add is stored on the note before the CREATE event, so
					// listeners receive the stored note's key.
					int key = BusinessAdapter.Instance.CaseHistory.AddCaseHistory(info);
					info.ID = key;
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.CREATE, info));
				}
				DialogResult = DialogResult.OK;
				Close();
			}
			catch(Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("An unexpected problem occurred while attempting to create the Note. Please try again and if the problem persists contact a member of technical support.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The dialog stays open after a failure, so the user can retry Save or cancel.
				return;
			}
			finally
			{
				// Runs on success and on failure, putting back the wait cursor set at the start.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Simply closes the wizard.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			// The button's DialogResult is already Cancel; setting it here as well keeps the
			// result explicit before Close.
			DialogResult = DialogResult.Cancel;
			Close();
		}
		
		#endregion

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.topPanel = new System.Windows.Forms.Panel();
			this.userLabel = new System.Windows.Forms.Label();
			this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.subjectText = new System.Windows.Forms.TextBox();
			this.dateLabel = new System.Windows.Forms.Label();
			this.subjectLabel = new System.Windows.Forms.Label();
			this.notePanel = new System.Windows.Forms.GroupBox();
			this.noteText = new System.Windows.Forms.TextBox();
			this.fixBottomPanel.SuspendLayout();
			this.topPanel.SuspendLayout();
			this.notePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.okButton);
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 475);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(543, 48);
			this.fixBottomPanel.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(375, 6);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 21);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "&Save";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(456, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.userLabel);
			this.topPanel.Controls.Add(this.dateTimePicker);
			this.topPanel.Controls.Add(this.subjectText);
			this.topPanel.Controls.Add(this.dateLabel);
			this.topPanel.Controls.Add(this.subjectLabel);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(543, 99);
			this.topPanel.TabIndex = 2;
			// 
			// userLabel
			// 
			this.userLabel.Location = new System.Drawing.Point(12, 70);
			this.userLabel.Name = "userLabel";
			this.userLabel.Size = new System.Drawing.Size(54, 21);
			this.userLabel.TabIndex = 2;
			this.userLabel.Text = "User:";
			this.userLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateTimePicker
			// 
			this.dateTimePicker.Location = new System.Drawing.Point(72, 41);
			this.dateTimePicker.Name = "dateTimePicker";
			this.dateTimePicker.Size = new System.Drawing.Size(134, 20);
			this.dateTimePicker.TabIndex = 1;
			// 
			// subjectText
			// 
			this.subjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.subjectText.Location = new System.Drawing.Point(72, 12);
			this.subjectText.MaxLength = 50;
			this.subjectText.Name = "subjectText";
			this.subjectText.Size = new System.Drawing.Size(459, 20);
			this.subjectText.TabIndex = 0;
			// 
			// dateLabel
			// 
			this.dateLabel.Location = new System.Drawing.Point(12, 41);
			this.dateLabel.Name = "dateLabel";
			this.dateLabel.Size = new System.Drawing.Size(54, 21);
			this.dateLabel.TabIndex = 1;
			this.dateLabel.Text = "Date:";
			this.dateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// subjectLabel
			// 
			this.subjectLabel.Location = new System.Drawing.Point(12, 12);
			this.subjectLabel.Name = "subjectLabel";
			this.subjectLabel.Size = new System.Drawing.Size(54, 21);
			this.subjectLabel.TabIndex = 0;
			this.subjectLabel.Text = "Subject:";
			this.subjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// notePanel
			// 
			this.notePanel.Controls.Add(this.noteText);
			this.notePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.notePanel.Location = new System.Drawing.Point(0, 99);
			this.notePanel.Name = "notePanel";
			this.notePanel.Size = new System.Drawing.Size(543, 376);
			this.notePanel.TabIndex = 3;
			this.notePanel.TabStop = false;
			this.notePanel.Text = "Note";
			// 
			// noteText
			// 
			this.noteText.AcceptsReturn = true;
			this.noteText.AcceptsTab = true;
			this.noteText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.noteText.Location = new System.Drawing.Point(3, 16);
			this.noteText.Multiline = true;
			this.noteText.Name = "noteText";
			this.noteText.Size = new System.Drawing.Size(537, 357);
			this.noteText.TabIndex = 0;
			// 
			// CaseNoteWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(543, 523);
			this.Controls.Add(this.notePanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.fixBottomPanel);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "CaseNoteWizard";
			this.Text = "Case Note Wizard";
			this.fixBottomPanel.ResumeLayout(false);
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.notePanel.ResumeLayout(false);
			this.notePanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
