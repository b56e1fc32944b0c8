/*
 * An editable strip where the user picks a follow-up flag, due date, reminder and user, and which
 * converts those picks to and from a follow-up info object. The constructor builds the child
 * controls, then fills the flag list with seven items whose Tag holds the FollowUpType and whose
 * image index points into the image list. InitializeData should run before values are read, to
 * load users and set defaults. The typed properties read and write the child controls directly,
 * and FollowUpDetails is built from those properties, so the control keeps no values of its own.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Util;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Ui.Util;
using CMS.Ui.Forms;

namespace CMS
{
	public class FollowUpMiniControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Panel userPanel;
		private UserComboBox userComboBox;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.Panel reminderPanel;
		private System.Windows.Forms.Label reminderLabel;
		private ReminderTimeComboBox reminderTimeComboBox;
		private System.Windows.Forms.Panel duePanel;
		private System.Windows.Forms.DateTimePicker dueByPicker;
		private System.Windows.Forms.Label dueByLabel;
		private System.Windows.Forms.Panel rightPanel;
		private ComboBoxEx flagComboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ImageList followUpImageList;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The getter builds a new info object on every call, with INVALID_ID and an empty string.
		/// The due date is marked as Local, and the user ID falls back to INVALID_ID when nothing
		/// is selected. The setter converts the stored due date to local time and looks the user up
		/// by ID.
		/// </summary>
		public CMS.Business.FollowUp.IFollowUpInfo FollowUpDetails
		{
			get
			{
                FollowUpInfoBase details = new FollowUpInfoBase(InfoBase.INVALID_ID, string.Empty);
				details.FollowUp = FollowUp;
				details.FollowUpDueDate = System.DateTime.SpecifyKind(DueDate, DateTimeKind.Local);
				details.FollowUpReminder = Reminder;
				details.FollowUpUserID = this.User != null ? this.User.ID : InfoBase.INVALID_ID;
				return details;
			}
			set
			{
				this.FollowUp = value.FollowUp;
				this.DueDate = value.FollowUpDueDate.ToLocalTime();
				this.Reminder = value.FollowUpReminder;
				this.User = BusinessAdapter.Instance.User.GetUserByID(value.FollowUpUserID);
			}
		}

		public DateTime DueDate
		{
			get { return dueByPicker.Value; }
			set { dueByPicker.Value = value; }
		}

		public int Reminder
		{
			get { return this.reminderTimeComboBox.Reminder; }
			set { reminderTimeComboBox.Reminder = value; }
		}

		public IUserInfo User
		{
			get { return userComboBox.SelectedUser; }
			set
			{
				// A null user, such as a failed lookup by ID, leaves the current selection in
				// place instead of clearing it.
				if (value == null)
					return;
				userComboBox.SelectedUser = value;
			}
		}

		public FollowUpType FollowUp
		{
			get
			{
				if (flagComboBox.SelectedItem == null)
					return FollowUpType.None;

				// Each item's Tag is the FollowUpType added in CustomInitializeComponent, so the
				// cast holds for every item in the list.
				return (FollowUpType) ((ComboBoxExItem)flagComboBox.SelectedItem).Tag;
			}
			set
			{
				// If no item's Tag matches, for example FollowUpType.None, which is not in the
				// list, the current selection stays unchanged.
				foreach (ComboBoxExItem item in flagComboBox.Items)
				{
					if (((FollowUpType) item.Tag) == value)
					{
						flagComboBox.SelectedItem = item;
						return;
					}
				}
			}
		}


		public FollowUpMiniControl()
		{
			InitializeComponent();

			CustomInitializeComponent();
		}

		/// <summary>
		/// Image indexes 0 to 6 follow the key order of followUpImageList. The tab indexes replace
		/// the designer's values, giving the order date, reminder, user, flag.
		/// </summary>
		private void CustomInitializeComponent()
		{
			flagComboBox.ImageList = followUpImageList;
			flagComboBox.Items.Add(new ComboBoxExItem("Red Flag", 0, FollowUpType.Red));
			flagComboBox.Items.Add(new ComboBoxExItem("Blue Flag", 1, FollowUpType.Blue));
			flagComboBox.Items.Add(new ComboBoxExItem("Yellow Flag", 2, FollowUpType.Yellow));
			flagComboBox.Items.Add(new ComboBoxExItem("Green Flag", 3, FollowUpType.Green));
			flagComboBox.Items.Add(new ComboBoxExItem("Orange Flag", 4, FollowUpType.Orange));
			flagComboBox.Items.Add(new ComboBoxExItem("Purple Flag", 5, FollowUpType.Purple));
			flagComboBox.Items.Add(new ComboBoxExItem("Complete", 6, FollowUpType.Complete));

			dueByPicker.TabIndex = 0;
			reminderTimeComboBox.TabIndex = 1;
			userComboBox.TabIndex = 2;
			flagComboBox.TabIndex = 3;
		}

		public void InitializeData()
		{
			userComboBox.InitializeData(true);
			reminderTimeComboBox.SelectedIndex = 0;
			// The default flag is the first item added, Red, and the due date defaults to the
			// start of today.
			flagComboBox.SelectedItem = flagComboBox.Items[0];
			dueByPicker.Value = DateTimeUtil.StartOfDay(DateTime.Now);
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FollowUpMiniControl));
			this.topPanel = new System.Windows.Forms.Panel();
			this.userPanel = new System.Windows.Forms.Panel();
			this.userComboBox = new CMS.Ui.Forms.UserComboBox( false );
			this.userLabel = new System.Windows.Forms.Label();
			this.reminderPanel = new System.Windows.Forms.Panel();
			this.reminderLabel = new System.Windows.Forms.Label();
			this.reminderTimeComboBox = new CMS.Ui.Forms.ReminderTimeComboBox();
			this.duePanel = new System.Windows.Forms.Panel();
			this.dueByPicker = new System.Windows.Forms.DateTimePicker();
			this.dueByLabel = new System.Windows.Forms.Label();
			this.rightPanel = new System.Windows.Forms.Panel();
			this.flagComboBox = new CMS.Ui.Forms.ComboBoxEx();
			this.label1 = new System.Windows.Forms.Label();
			this.followUpImageList = new System.Windows.Forms.ImageList( this.components );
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
			this.userPanel.Controls.Add( this.userComboBox );
			this.userPanel.Controls.Add( this.userLabel );
			this.userPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.userPanel.Location = new System.Drawing.Point( 367, 0 );
			this.userPanel.Name = "userPanel";
			this.userPanel.Size = new System.Drawing.Size( 183, 38 );
			this.userPanel.TabIndex = 3;
			// 
			// userComboBox
			// 
            this.userComboBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.userComboBox.Location = new System.Drawing.Point( 54, 7 );
			this.userComboBox.Name = "userComboBox";
			this.userComboBox.SelectedUser = null;
			this.userComboBox.Size = new System.Drawing.Size( 123, 21 );
			this.userComboBox.TabIndex = 1;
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
			this.reminderPanel.Controls.Add( this.reminderTimeComboBox );
			this.reminderPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.reminderPanel.Location = new System.Drawing.Point( 197, 0 );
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
			// reminderTimeComboBox
			// 
            this.reminderTimeComboBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.reminderTimeComboBox.FormattingEnabled = true;
			this.reminderTimeComboBox.Location = new System.Drawing.Point( 74, 7 );
			this.reminderTimeComboBox.Name = "reminderTimeComboBox";
			this.reminderTimeComboBox.Reminder = -1;
			this.reminderTimeComboBox.SelectedIndex = -1;
			this.reminderTimeComboBox.SelectedItem = null;
			this.reminderTimeComboBox.Size = new System.Drawing.Size( 82, 21 );
			this.reminderTimeComboBox.Sorted = false;
			this.reminderTimeComboBox.TabIndex = 1;
			// 
			// duePanel
			// 
			this.duePanel.Controls.Add( this.dueByPicker );
			this.duePanel.Controls.Add( this.dueByLabel );
			this.duePanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.duePanel.Location = new System.Drawing.Point( 0, 0 );
			this.duePanel.Name = "duePanel";
			this.duePanel.Size = new System.Drawing.Size( 197, 38 );
			this.duePanel.TabIndex = 1;
			// 
			// dueByPicker
			// 
            this.dueByPicker.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.dueByPicker.CustomFormat = CMS.Business.Util.DateTimeUtil.GetCustomFormat( CMS.Business.Util.CMSDateTimePattern.DATE_PATTERN );
			this.dueByPicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dueByPicker.Location = new System.Drawing.Point( 63, 7 );
			this.dueByPicker.Name = "dueByPicker";
			this.dueByPicker.Size = new System.Drawing.Size( 128, 20 );
			this.dueByPicker.TabIndex = 2;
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
			this.rightPanel.Controls.Add( this.flagComboBox );
			this.rightPanel.Controls.Add( this.label1 );
			this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.rightPanel.Location = new System.Drawing.Point( 550, 0 );
			this.rightPanel.Name = "rightPanel";
			this.rightPanel.Size = new System.Drawing.Size( 140, 38 );
			this.rightPanel.TabIndex = 0;
			// 
			// flagComboBox
			// 
            this.flagComboBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.flagComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.flagComboBox.FormattingEnabled = true;
			this.flagComboBox.ImageList = null;
			this.flagComboBox.Location = new System.Drawing.Point( 43, 7 );
			this.flagComboBox.Name = "flagComboBox";
			this.flagComboBox.Size = new System.Drawing.Size( 89, 21 );
			this.flagComboBox.TabIndex = 2;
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
			// followUpImageList
			// 
			this.followUpImageList.ImageStream = ( (System.Windows.Forms.ImageListStreamer)( resources.GetObject( "followUpImageList.ImageStream" ) ) );
			this.followUpImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.followUpImageList.Images.SetKeyName( 0, "red followup.gif" );
			this.followUpImageList.Images.SetKeyName( 1, "blue followup.gif" );
			this.followUpImageList.Images.SetKeyName( 2, "yellow followup.gif" );
			this.followUpImageList.Images.SetKeyName( 3, "green followup.gif" );
			this.followUpImageList.Images.SetKeyName( 4, "orange followup.gif" );
			this.followUpImageList.Images.SetKeyName( 5, "purple followup.gif" );
			this.followUpImageList.Images.SetKeyName( 6, "followup completed.gif" );
			// 
			// FollowUpMiniControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.topPanel );
			this.Name = "FollowUpMiniControl";
			this.Size = new System.Drawing.Size( 690, 38 );
			this.topPanel.ResumeLayout( false );
			this.userPanel.ResumeLayout( false );
			this.reminderPanel.ResumeLayout( false );
			this.duePanel.ResumeLayout( false );
			this.rightPanel.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		#endregion
	}
}
