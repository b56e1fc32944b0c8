/*
 * A read-only version of the follow-up strip that shows the flag, due date, reminder and user as
 * text in read-only text boxes. Every property is write-only. The FollowUpDetails setter is the
 * entry point: it colours the flag box through FollowUpDisplayManager, then passes each value to a
 * setter that formats it into its text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.Case.Digest;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS
{
	public class FollowUpMiniReadOnlyControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel userPanel;
		private System.Windows.Forms.TextBox userText;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.Panel reminderPanel;
		private System.Windows.Forms.Label reminderLabel;
		private System.Windows.Forms.TextBox reminderText;
		private System.Windows.Forms.Panel duePanel;
		private System.Windows.Forms.TextBox dueByText;
		private System.Windows.Forms.Label dueByLabel;
		private System.Windows.Forms.Panel rightPanel;
		private System.Windows.Forms.TextBox flagText;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		public CMS.Business.FollowUp.IFollowUpInfo FollowUpDetails
		{
			set
			{
                // When the flag box is disabled, the whole update is skipped, so the text and
                // colours already shown stay as they were.
                if ( !this.flagText.Enabled )
                    return;

                string flagText = string.Empty;
                Color backgroundColor = Color.White;
                Color foregroundColor = Color.Black;
                // The colours come back through ref parameters, and white on black is kept if the
                // call leaves them unchanged.
                FollowUpDisplayManager.Instance.GetDetails( value, ref flagText, ref backgroundColor, ref foregroundColor );
                this.flagText.BackColor = backgroundColor;
                this.flagText.ForeColor = foregroundColor;

				this.FollowUp = value.FollowUp;
				// The stored due date is converted to local time before it is formatted as text.
				this.DueDate = value.FollowUpDueDate.ToLocalTime();
				this.Reminder = value.FollowUpReminder;
				this.User = BusinessAdapter.Instance.User.GetUserByID(value.FollowUpUserID);
			}
		}

		public DateTime DueDate
		{
			set { dueByText.Text = DateTimeUtil.ToString( value, false ); }
		}

		public int Reminder
		{
			// The text comes from ReminderTimeComboBox's static formatter, so it matches what the
			// editable control would show for the same value.
			set { reminderText.Text = ReminderTimeComboBox.ToString( value ); }
		}

		public IUserInfo User
		{
			set
			{
				// A missing user clears the previous name.
				if ( value == null )
				{
					userText.Text = string.Empty;
					return;
				}
				userText.Text = value.FriendlyName;
			}
		}

		public FollowUpType FollowUp
		{
			// The enum member name is shown as is, for example FollowUpType.Red displays as "Red".
			set { flagText.Text = value.ToString(); }
		}


		public FollowUpMiniReadOnlyControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.topPanel = new System.Windows.Forms.Panel();
			this.userPanel = new System.Windows.Forms.Panel();
			this.userText = new System.Windows.Forms.TextBox();
			this.userLabel = new System.Windows.Forms.Label();
			this.reminderPanel = new System.Windows.Forms.Panel();
			this.reminderLabel = new System.Windows.Forms.Label();
			this.reminderText = new System.Windows.Forms.TextBox();
			this.duePanel = new System.Windows.Forms.Panel();
			this.dueByText = new System.Windows.Forms.TextBox();
			this.dueByLabel = new System.Windows.Forms.Label();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.flagText = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.topPanel.SuspendLayout();
			this.userPanel.SuspendLayout();
			this.reminderPanel.SuspendLayout();
			this.duePanel.SuspendLayout();
			this.rightPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add( this.userPanel );
			this.topPanel.Controls.Add( this.reminderPanel );
			this.topPanel.Controls.Add( this.duePanel );
			this.topPanel.Controls.Add( this.rightPanel );
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point( 0, 0 );
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size( 690, 38 );
			this.topPanel.TabIndex = 7;
			// 
			// userPanel
			// 
			this.userPanel.Controls.Add( this.userText );
			this.userPanel.Controls.Add( this.userLabel );
			this.userPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userPanel.Location = new System.Drawing.Point( 355, 0 );
			this.userPanel.Name = "userPanel";
			this.userPanel.Size = new System.Drawing.Size( 195, 38 );
			this.userPanel.TabIndex = 3;
			// 
			// userText
			// 
            this.userText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.userText.BackColor = System.Drawing.SystemColors.Window;
			this.userText.Location = new System.Drawing.Point( 54, 7 );
			this.userText.Name = "userText";
			this.userText.ReadOnly = true;
			this.userText.Size = new System.Drawing.Size( 135, 20 );
			this.userText.TabIndex = 1;
			// 
			// userLabel
			// 
			this.userLabel.Location = new System.Drawing.Point( 6, 7 );
			this.userLabel.Name = "userLabel";
			this.userLabel.Size = new System.Drawing.Size( 42, 21 );
			this.userLabel.TabIndex = 0;
			this.userLabel.Text = "User:";
			this.userLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// reminderPanel
			// 
			this.reminderPanel.Controls.Add( this.reminderLabel );
			this.reminderPanel.Controls.Add( this.reminderText );
			this.reminderPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.reminderPanel.Location = new System.Drawing.Point( 185, 0 );
			this.reminderPanel.Name = "reminderPanel";
			this.reminderPanel.Size = new System.Drawing.Size( 170, 38 );
			this.reminderPanel.TabIndex = 2;
			// 
			// reminderLabel
			// 
			this.reminderLabel.Location = new System.Drawing.Point( 6, 7 );
			this.reminderLabel.Name = "reminderLabel";
			this.reminderLabel.Size = new System.Drawing.Size( 62, 23 );
			this.reminderLabel.TabIndex = 2;
			this.reminderLabel.Text = "Reminder:";
			this.reminderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// reminderText
			// 
            this.reminderText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.reminderText.BackColor = System.Drawing.SystemColors.Window;
			this.reminderText.Location = new System.Drawing.Point( 74, 7 );
			this.reminderText.Name = "reminderText";
			this.reminderText.ReadOnly = true;
			this.reminderText.Size = new System.Drawing.Size( 82, 20 );
			this.reminderText.TabIndex = 1;
			// 
			// duePanel
			// 
			this.duePanel.Controls.Add( this.dueByText );
			this.duePanel.Controls.Add( this.dueByLabel );
			this.duePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.duePanel.Location = new System.Drawing.Point( 0, 0 );
			this.duePanel.Name = "duePanel";
			this.duePanel.Size = new System.Drawing.Size( 185, 38 );
			this.duePanel.TabIndex = 1;
			// 
			// dueByText
			// 
            this.dueByText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.dueByText.BackColor = System.Drawing.SystemColors.Window;
			this.dueByText.Location = new System.Drawing.Point( 63, 7 );
			this.dueByText.Name = "dueByText";
			this.dueByText.ReadOnly = true;
			this.dueByText.Size = new System.Drawing.Size( 116, 20 );
			this.dueByText.TabIndex = 2;
			// 
			// dueByLabel
			// 
			this.dueByLabel.Location = new System.Drawing.Point( 12, 7 );
			this.dueByLabel.Name = "dueByLabel";
			this.dueByLabel.Size = new System.Drawing.Size( 45, 21 );
			this.dueByLabel.TabIndex = 1;
			this.dueByLabel.Text = "Due By:";
			this.dueByLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rightPanel
			// 
			this.rightPanel.Controls.Add( this.flagText );
			this.rightPanel.Controls.Add( this.label1 );
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightPanel.Location = new System.Drawing.Point( 550, 0 );
			this.rightPanel.Name = "rightPanel";
			this.rightPanel.Size = new System.Drawing.Size( 140, 38 );
			this.rightPanel.TabIndex = 0;
			// 
			// flagText
			// 
            this.flagText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.flagText.BackColor = System.Drawing.SystemColors.Window;
			this.flagText.Location = new System.Drawing.Point( 43, 7 );
			this.flagText.Name = "flagText";
			this.flagText.ReadOnly = true;
			this.flagText.Size = new System.Drawing.Size( 89, 20 );
			this.flagText.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point( 6, 7 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size( 31, 21 );
			this.label1.TabIndex = 1;
			this.label1.Text = "Flag:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FollowUpMiniReadOnlyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.topPanel );
			this.Name = "FollowUpMiniReadOnlyControl";
			this.Size = new System.Drawing.Size( 690, 38 );
			this.topPanel.ResumeLayout( false );
			this.userPanel.ResumeLayout( false );
			this.userPanel.PerformLayout();
			this.reminderPanel.ResumeLayout( false );
			this.reminderPanel.PerformLayout();
			this.duePanel.ResumeLayout( false );
			this.duePanel.PerformLayout();
			this.rightPanel.ResumeLayout( false );
			this.rightPanel.PerformLayout();
			this.ResumeLayout( false );

		}
		#endregion
	}
}
