/*
 * Combines a FollowUpMiniControl, docked on top, with a multi-line message box below it, separated
 * by a splitter. The due date, reminder, user and type properties forward directly to the mini
 * control. FollowUpDetails takes the mini control's follow-up info and writes the trimmed message
 * into its FollowUpNote before returning it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS;

using CMS.Business.FollowUp;
using CMS.Business.User;

namespace CMS.Ui.Forms
{
	public class FollowUpControl : System.Windows.Forms.UserControl
	{
		private FollowUpMiniControl followUpMiniControl;
		private System.Windows.Forms.Splitter splitter;
		private System.Windows.Forms.GroupBox messageGroup;
		private System.Windows.Forms.TextBox messageText;

		/// <summary>
		/// Follow Up details are returned.
		/// </summary>
		public IFollowUpInfo FollowUpDetails
		{
			get
			{
				// The object returned by the mini control is modified in place with the current
				// note, so each read overwrites FollowUpNote.
				IFollowUpInfo followUpInfo = followUpMiniControl.FollowUpDetails;
				followUpInfo.FollowUpNote = Note;

				return followUpInfo;
			}
		}

		/// <summary>
		/// The ::DueDate.
		/// </summary>
		public DateTime DueDate
		{
			get { return followUpMiniControl.DueDate; }
			set { followUpMiniControl.DueDate = value; }
		}
		
		/// <summary>
		/// The ::Reminder in hours.
		/// </summary>
		public int Reminder
		{
			get { return followUpMiniControl.Reminder; }
			set { followUpMiniControl.Reminder = value; }
		}

		/// <summary>
		/// The ::User.
		/// </summary>
		public IUserInfo User
		{
			get { return followUpMiniControl.User; }
			set { followUpMiniControl.User = value; }
		}

		/// <summary>
		/// The ::FollowUpType.
		/// </summary>
		public FollowUpType FollowUp
		{
			get { return followUpMiniControl.FollowUp; }
			set { followUpMiniControl.FollowUp = value; }
		}

		/// <summary>
		/// The ::Note.
		/// </summary>
		public string Note
		{
			// The text is trimmed on read, so "  call back \r\n" gives "call back". The text box
			// caps input at 1000 characters.
			get { return messageText.Text.Trim(); }
			// A null value is ignored and leaves the existing text unchanged.
			set { if (value != null) messageText.Text = value; }
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initialization of a <see cref="FollowUpControl"/> class.
		/// </summary>
		public FollowUpControl()
		{
			InitializeComponent();
			CustomInitializeComponent();
		}

		private void CustomInitializeComponent()
		{
		}

		/// <summary>
		/// Initialize the component.
		/// </summary>
		public void InitializeData()
		{
			// This passes initialization on to the mini control; the message box needs none.
			followUpMiniControl.InitializeData();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.followUpMiniControl = new CMS.FollowUpMiniControl();
			this.splitter = new System.Windows.Forms.Splitter();
			this.messageGroup = new System.Windows.Forms.GroupBox();
			this.messageText = new System.Windows.Forms.TextBox();
			this.messageGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// followUpMiniControl
			// 
			this.followUpMiniControl.Dock = DockStyle.Top;
			this.followUpMiniControl.Location = new System.Drawing.Point(0, 0);
			this.followUpMiniControl.Name = "followUpMiniControl";
			this.followUpMiniControl.Size = new System.Drawing.Size(696, 38);
			this.followUpMiniControl.TabIndex = 0;
			// 
			// splitter
			// 
			this.splitter.Dock = DockStyle.Top;
			this.splitter.Location = new System.Drawing.Point(0, 38);
			this.splitter.Name = "splitter";
			this.splitter.Size = new System.Drawing.Size(696, 3);
			this.splitter.TabIndex = 1;
			this.splitter.TabStop = false;
			// 
			// messageGroup
			// 
			this.messageGroup.Controls.Add(this.messageText);
			this.messageGroup.Dock = DockStyle.Fill;
			this.messageGroup.Location = new System.Drawing.Point(0, 41);
			this.messageGroup.Name = "messageGroup";
			this.messageGroup.Size = new System.Drawing.Size(696, 147);
			this.messageGroup.TabIndex = 9;
			this.messageGroup.TabStop = false;
			this.messageGroup.Text = "Message";
			// 
			// messageText
			// 
			this.messageText.AcceptsReturn = true;
			this.messageText.AcceptsTab = true;
			this.messageText.Dock = DockStyle.Fill;
			this.messageText.Location = new System.Drawing.Point(3, 16);
			this.messageText.MaxLength = 1000;
			this.messageText.Multiline = true;
			this.messageText.Name = "messageText";
			this.messageText.Size = new System.Drawing.Size(690, 128);
			this.messageText.TabIndex = 0;
			// 
			// FollowUpControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.messageGroup);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.followUpMiniControl);
			this.Name = "FollowUpControl";
			this.Size = new System.Drawing.Size(696, 188);
			this.messageGroup.ResumeLayout(false);
			this.messageGroup.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
