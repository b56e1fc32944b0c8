/*
 * Read-only dialog that shows one case-history note. Assigning Note fills the subject, the note
 * date converted to local time, the note text and the user name, and sets the window title to the
 * domain, the case name and " Note". The only action is Close, which sets Cancel as the dialog
 * result.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Forms.Properties;

namespace CMS.Ui.Case.Forms
{
	public class CaseNoteForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Label dateLabel;
		private System.Windows.Forms.Label subjectLabel;
		private System.Windows.Forms.TextBox subjectText;
		private System.Windows.Forms.GroupBox notePanel;
		private System.Windows.Forms.TextBox noteText;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.TextBox userText;
		private System.Windows.Forms.TextBox dateTimeText;

		/// <summary>
		/// Needs a non-null note whose CaseId resolves to a case descriptor, since value and
		/// casedes are both dereferenced without a check.
		/// </summary>
		public CaseHistoryInfo Note
		{
			set
			{
				this.subjectText.Text = value.Action;
				this.dateTimeText.Text = DateTimeUtil.ToLocalDt(value.Timestamp).ToString(DateTimeUtil.DATE_FORMAT);
				this.noteText.Text = value.Notes;
				this.userText.Text = value.User.FriendlyName;
				ICaseInfoDescriptor casedes = BusinessAdapter.Instance.Case.GetCaseDescriptorById(value.CaseId);
				this.Text = DomainManager.Instance.Domain + " - " + casedes.Name  + " Note";
			}
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public CaseNoteForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The button is also the form's CancelButton, so pressing Escape takes the same path.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not during
			// finalisation.
			if(disposing) 
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseNoteForm));
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.cancelButton = new System.Windows.Forms.Button();
			this.topPanel = new System.Windows.Forms.Panel();
			this.userText = new System.Windows.Forms.TextBox();
			this.dateTimeText = new System.Windows.Forms.TextBox();
			this.userLabel = new System.Windows.Forms.Label();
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
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 475);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(543, 48);
			this.fixBottomPanel.TabIndex = 1;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(456, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 0;
			this.cancelButton.Text = "&Close";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.userText);
			this.topPanel.Controls.Add(this.dateTimeText);
			this.topPanel.Controls.Add(this.userLabel);
			this.topPanel.Controls.Add(this.subjectText);
			this.topPanel.Controls.Add(this.dateLabel);
			this.topPanel.Controls.Add(this.subjectLabel);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(543, 99);
			this.topPanel.TabIndex = 2;
			// 
			// userText
			// 
			this.userText.BackColor = System.Drawing.SystemColors.Window;
			this.userText.Location = new System.Drawing.Point(72, 70);
			this.userText.MaxLength = 50;
			this.userText.Name = "userText";
			this.userText.ReadOnly = true;
			this.userText.Size = new System.Drawing.Size(225, 20);
			this.userText.TabIndex = 2;
			// 
			// dateTimeText
			// 
			this.dateTimeText.BackColor = System.Drawing.SystemColors.Window;
			this.dateTimeText.Location = new System.Drawing.Point(72, 41);
			this.dateTimeText.MaxLength = 50;
			this.dateTimeText.Name = "dateTimeText";
			this.dateTimeText.ReadOnly = true;
			this.dateTimeText.Size = new System.Drawing.Size(225, 20);
			this.dateTimeText.TabIndex = 1;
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
			// subjectText
			// 
			this.subjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.subjectText.BackColor = System.Drawing.SystemColors.Window;
			this.subjectText.Location = new System.Drawing.Point(72, 12);
			this.subjectText.MaxLength = 50;
			this.subjectText.Name = "subjectText";
			this.subjectText.ReadOnly = true;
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
			this.noteText.BackColor = System.Drawing.SystemColors.Window;
			this.noteText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.noteText.Location = new System.Drawing.Point(3, 16);
			this.noteText.Multiline = true;
			this.noteText.Name = "noteText";
			this.noteText.ReadOnly = true;
			this.noteText.Size = new System.Drawing.Size(537, 357);
			this.noteText.TabIndex = 0;
			// 
			// CaseNoteForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(543, 523);
			this.Controls.Add(this.notePanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.fixBottomPanel);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "CaseNoteForm";
			this.Text = "Case Note Form";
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
