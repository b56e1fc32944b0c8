/*
 * Shows one diary entry read-only. The entry arrives through the Appointment setter, which copies
 * its subject, joined attachment names, local start and end times, creator and message into
 * read-only text boxes, and hands the entry to the follow-up control. The constructor builds the
 * layout and then sets the window title twice. CustomInitializeComponent sets a call-log title,
 * which InitializeText then replaces, so the final title is the domain followed by " - Appointment
 * Information".
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.Diary.Forms
{
	public class AppointmentForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel infoPanel;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.TextBox endTimeText;
		private System.Windows.Forms.Label fromLabel;
		private System.Windows.Forms.TextBox subjectText;
		private System.Windows.Forms.TextBox startTimeText;
		private System.Windows.Forms.TextBox fromText;
		private AttachmentTextBox attachmentText;
		private System.Windows.Forms.Label subjectLabel;
		private System.Windows.Forms.Label startTimeLabel;
		private System.Windows.Forms.Label attachmentLabel;
		private System.Windows.Forms.Label endTimeLabel;
        private System.Windows.Forms.GroupBox messageGroupBox;
        private System.Windows.Forms.TextBox messageText;
        private System.Windows.Forms.GroupBox followUpGroup;
        private CMS.FollowUpMiniReadOnlyControl followUpMiniReadOnlyControl;

		/// <summary>
		/// Write-only. A null value returns at once and leaves every field showing its previous
		/// content.
		/// </summary>
		public CMS.Business.Diary.DiaryEntryInfo Appointment
		{
			set
			{
				if (value == null) return;
				this.subjectText.Text = value.Subject;
				System.Text.StringBuilder attachments = new System.Text.StringBuilder();
				foreach (CMS.Business.DataDriven.IDDInfoDescriptor descriptor in value.Attachments)
				{
					// The separator goes only before the second and later names, so the names
					// "a.doc" and "b.pdf" are shown as "a.doc; b.pdf". With no attachments the
					// text is empty.
					if (attachments.Length > 0)
					{
						attachments.Append("; ");
					}
					attachments.Append(descriptor.Name);
				}
				this.attachmentText.Text = attachments.ToString();
				// Besides the joined display text, the box is given the descriptor list itself.
				this.attachmentText.Attachments = value.Attachments;
				// Stored dates are converted with ToLocalDt before they are formatted for display.
				this.startTimeText.Text = CMS.Business.Util.DateTimeUtil.ToString(CMS.Business.Util.DateTimeUtil.ToLocalDt(value.StartDate), true);
				this.endTimeText.Text = CMS.Business.Util.DateTimeUtil.ToString(CMS.Business.Util.DateTimeUtil.ToLocalDt(value.EndDate), true);
				this.fromText.Text = value.From.ToString();
                this.followUpMiniReadOnlyControl.FollowUpDetails = value;
                this.messageText.Text = value.Name;
                // The follow-up group is enabled only when FollowUp is neither None nor Complete;
                // otherwise it stays greyed out, as the designer code leaves it, even though the
                // control still gets the entry.
                this.followUpGroup.Enabled = value.FollowUp != CMS.Business.FollowUp.FollowUpType.None && value.FollowUp != CMS.Business.FollowUp.FollowUpType.Complete;
                this.followUpMiniReadOnlyControl.FollowUpDetails = value;
            }
		}

		private System.ComponentModel.Container components = null;

		public AppointmentForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();
			// This call must stay last: its title overwrites the one set by
			// CustomInitializeComponent, and its label texts replace the designer's.
			InitializeText();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppointmentForm));
            this.infoPanel = new System.Windows.Forms.Panel();
            this.endTimeText = new System.Windows.Forms.TextBox();
            this.endTimeLabel = new System.Windows.Forms.Label();
            this.fromText = new System.Windows.Forms.TextBox();
            this.fromLabel = new System.Windows.Forms.Label();
            this.subjectText = new System.Windows.Forms.TextBox();
            this.startTimeText = new System.Windows.Forms.TextBox();
            this.attachmentText = new CMS.Ui.Forms.AttachmentTextBox();
            this.subjectLabel = new System.Windows.Forms.Label();
            this.startTimeLabel = new System.Windows.Forms.Label();
            this.attachmentLabel = new System.Windows.Forms.Label();
            this.splitter = new System.Windows.Forms.Splitter();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.messageGroupBox = new System.Windows.Forms.GroupBox();
            this.messageText = new System.Windows.Forms.TextBox();
            this.followUpGroup = new System.Windows.Forms.GroupBox();
            this.followUpMiniReadOnlyControl = new CMS.FollowUpMiniReadOnlyControl();
            this.infoPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.messageGroupBox.SuspendLayout();
            this.followUpGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // infoPanel
            // 
            this.infoPanel.Controls.Add(this.endTimeText);
            this.infoPanel.Controls.Add(this.endTimeLabel);
            this.infoPanel.Controls.Add(this.fromText);
            this.infoPanel.Controls.Add(this.fromLabel);
            this.infoPanel.Controls.Add(this.subjectText);
            this.infoPanel.Controls.Add(this.startTimeText);
            this.infoPanel.Controls.Add(this.attachmentText);
            this.infoPanel.Controls.Add(this.subjectLabel);
            this.infoPanel.Controls.Add(this.startTimeLabel);
            this.infoPanel.Controls.Add(this.attachmentLabel);
            this.infoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel.Location = new System.Drawing.Point(0, 0);
            this.infoPanel.Name = "infoPanel";
            this.infoPanel.Size = new System.Drawing.Size(682, 145);
            this.infoPanel.TabIndex = 0;
            // 
            // endTimeText
            // 
            this.endTimeText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.endTimeText.BackColor = System.Drawing.SystemColors.Window;
            this.endTimeText.Location = new System.Drawing.Point(91, 90);
            this.endTimeText.Name = "endTimeText";
            this.endTimeText.ReadOnly = true;
            this.endTimeText.Size = new System.Drawing.Size(245, 20);
            this.endTimeText.TabIndex = 3;
            // 
            // endTimeLabel
            // 
            this.endTimeLabel.Location = new System.Drawing.Point(12, 90);
            this.endTimeLabel.Name = "endTimeLabel";
            this.endTimeLabel.Size = new System.Drawing.Size(73, 20);
            this.endTimeLabel.TabIndex = 57;
            this.endTimeLabel.Text = "End time:";
            this.endTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // fromText
            // 
            this.fromText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fromText.BackColor = System.Drawing.SystemColors.Window;
            this.fromText.Location = new System.Drawing.Point(91, 116);
            this.fromText.Name = "fromText";
            this.fromText.ReadOnly = true;
            this.fromText.Size = new System.Drawing.Size(245, 20);
            this.fromText.TabIndex = 58;
            // 
            // fromLabel
            // 
            this.fromLabel.Location = new System.Drawing.Point(12, 117);
            this.fromLabel.Name = "fromLabel";
            this.fromLabel.Size = new System.Drawing.Size(73, 20);
            this.fromLabel.TabIndex = 57;
            this.fromLabel.Text = "Created by:";
            this.fromLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // subjectText
            // 
            this.subjectText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.subjectText.BackColor = System.Drawing.SystemColors.Window;
            this.subjectText.Location = new System.Drawing.Point(91, 13);
            this.subjectText.Name = "subjectText";
            this.subjectText.ReadOnly = true;
            this.subjectText.Size = new System.Drawing.Size(579, 20);
            this.subjectText.TabIndex = 0;
            // 
            // startTimeText
            // 
            this.startTimeText.BackColor = System.Drawing.SystemColors.Window;
            this.startTimeText.Location = new System.Drawing.Point(91, 64);
            this.startTimeText.Name = "startTimeText";
            this.startTimeText.ReadOnly = true;
            this.startTimeText.Size = new System.Drawing.Size(245, 20);
            this.startTimeText.TabIndex = 2;
            // 
            // attachmentText
            // 
            this.attachmentText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.attachmentText.BackColor = System.Drawing.SystemColors.Window;
            this.attachmentText.Location = new System.Drawing.Point(91, 38);
            this.attachmentText.Name = "attachmentText";
            this.attachmentText.ReadOnly = true;
            this.attachmentText.Size = new System.Drawing.Size(579, 20);
            this.attachmentText.TabIndex = 1;
            // 
            // subjectLabel
            // 
            this.subjectLabel.Location = new System.Drawing.Point(12, 13);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.Size = new System.Drawing.Size(73, 20);
            this.subjectLabel.TabIndex = 55;
            this.subjectLabel.Text = "Subject:";
            this.subjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // startTimeLabel
            // 
            this.startTimeLabel.Location = new System.Drawing.Point(12, 63);
            this.startTimeLabel.Name = "startTimeLabel";
            this.startTimeLabel.Size = new System.Drawing.Size(73, 20);
            this.startTimeLabel.TabIndex = 51;
            this.startTimeLabel.Text = "Start time:";
            this.startTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // attachmentLabel
            // 
            this.attachmentLabel.Location = new System.Drawing.Point(12, 37);
            this.attachmentLabel.Name = "attachmentLabel";
            this.attachmentLabel.Size = new System.Drawing.Size(73, 20);
            this.attachmentLabel.TabIndex = 49;
            this.attachmentLabel.Text = "Attachments:";
            this.attachmentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter.Location = new System.Drawing.Point(0, 145);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(682, 3);
            this.splitter.TabIndex = 1;
            this.splitter.TabStop = false;
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.messageGroupBox);
            this.bottomPanel.Controls.Add(this.followUpGroup);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.Location = new System.Drawing.Point(0, 148);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(682, 435);
            this.bottomPanel.TabIndex = 12;
            // 
            // messageGroupBox
            // 
            this.messageGroupBox.Controls.Add(this.messageText);
            this.messageGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.messageGroupBox.ForeColor = System.Drawing.SystemColors.Desktop;
            this.messageGroupBox.Location = new System.Drawing.Point(0, 54);
            this.messageGroupBox.Name = "messageGroupBox";
            this.messageGroupBox.Size = new System.Drawing.Size(682, 381);
            this.messageGroupBox.TabIndex = 1;
            this.messageGroupBox.TabStop = false;
            this.messageGroupBox.Text = "Message";
            // 
            // messageText
            // 
            this.messageText.BackColor = System.Drawing.SystemColors.Window;
            this.messageText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageText.Location = new System.Drawing.Point(3, 16);
            this.messageText.Multiline = true;
            this.messageText.Name = "messageText";
            this.messageText.ReadOnly = true;
            this.messageText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.messageText.Size = new System.Drawing.Size(676, 362);
            this.messageText.TabIndex = 0;
            // 
            // followUpGroup
            // 
            this.followUpGroup.Controls.Add(this.followUpMiniReadOnlyControl);
            this.followUpGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.followUpGroup.Enabled = false;
            this.followUpGroup.Location = new System.Drawing.Point(0, 0);
            this.followUpGroup.Name = "followUpGroup";
            this.followUpGroup.Size = new System.Drawing.Size(682, 54);
            this.followUpGroup.TabIndex = 0;
            this.followUpGroup.TabStop = false;
            this.followUpGroup.Text = "Follow Up";
            // 
            // followUpMiniReadOnlyControl
            // 
            this.followUpMiniReadOnlyControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.followUpMiniReadOnlyControl.Location = new System.Drawing.Point(3, 16);
            this.followUpMiniReadOnlyControl.Name = "followUpMiniReadOnlyControl";
            this.followUpMiniReadOnlyControl.Size = new System.Drawing.Size(676, 35);
            this.followUpMiniReadOnlyControl.TabIndex = 0;
            // 
            // AppointmentForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(682, 583);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.infoPanel);
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "AppointmentForm";
            this.Text = "f";
            this.infoPanel.ResumeLayout(false);
            this.infoPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.messageGroupBox.ResumeLayout(false);
            this.messageGroupBox.PerformLayout();
            this.followUpGroup.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        
        private void CustomInitializeComponent()
        {
            this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Call Log Form";
        }

        private void InitializeText()
        {
            this.messageGroupBox.Text = "Message";
            this.endTimeLabel.Text = "End time:";
            this.subjectLabel.Text = "Subject:";
            this.startTimeLabel.Text = "Start time:";
            this.attachmentLabel.Text = "Attachments:";
            this.fromLabel.Text = "Created by:";
            this.Text = CMS.Business.Domain.DomainManager.Instance.Domain + " - Appointment Information";
        }
    }
}
