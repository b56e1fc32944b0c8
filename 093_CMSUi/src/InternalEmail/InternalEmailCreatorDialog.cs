/*
 * Modal dialog that collects an internal mail's recipients and message text for callers such as
 * InternalEmailHelper.ForwardEmails. The constructor first builds the designer controls. It then
 * switches the recipient combo box to multi-select and loads its users, and finally applies the
 * optional allowed and excluded user ID filters; each step works on the combo box the earlier ones
 * set up. Callers may prefill To and Memo before ShowDialog and read them back after an OK result,
 * and the sender is always the logged-on user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using CMS.Ui.Forms;
using CMS.Ui.User;

using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Localisation;

namespace CMS.Ui.InternalEmail
{
	/// <summary>
	/// Summary description for InternalEmailCreatorDialog.
	/// </summary>
	public class InternalEmailCreatorDialog : CMS.Ui.Forms.AutoTimesheetForm, CMS.Ui.Timesheet.ITimeTrackOrphan, CMS.Ui.Timesheet.ITimeTrackSource
	{
		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Panel fillPanel;
		private System.Windows.Forms.Panel northPanel;
		private System.Windows.Forms.GroupBox memoGroupBox;
		private DevExpress.XtraEditors.MemoEdit memoText;
		private System.Windows.Forms.Splitter splitter;
		private CMS.Ui.Forms.UserComboBox userComboBox;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Gets the cancel file dialog button.
		/// </summary>
		/// <value>The cancel file dialog button.</value>
		public System.Windows.Forms.Button CancelDialogButton
		{
			get { return cancelButton; }
		}

		/// <summary>
		/// Exposes the recipient picker itself, so changes made through it act on the live
		/// selection.
		/// </summary>
		public UserComboBox UserComboBox
		{
			get { return userComboBox; }
		}

		/// <summary>
		/// Gets or sets the memo.
		/// </summary>
		/// <value>The memo.</value>
		public string Memo
		{
			get
			{
				// Trims surrounding whitespace, so a message of only spaces or blank lines reads
				// back as an empty string.
				return memoText.Text.Trim();
			}
			set
			{
				memoText.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets to.
		/// </summary>
		/// <value>To.</value>
		public ArrayList To
		{
			get
			{
				// Copies the current selection into a new ArrayList on every call, so adding to or
				// removing from the result leaves the combo box unchanged.
				return new ArrayList(userComboBox.SelectedUsers);
			}
			set
			{
				// Assigning null keeps the existing selection; assign an empty list to clear it.
				if (value == null)
				{
					return;
				}
				var users = new List<IUserInfo>();

				// ToArray with a target type casts every element, so a list holding anything other
				// than IUserInfo throws InvalidCastException here.
				users.AddRange((IUserInfo[]) value.ToArray(typeof (IUserInfo)));

				userComboBox.SelectedUsers = users;

			}
		}

		/// <summary>
		/// Gets from.
		/// </summary>
		/// <value>From.</value>
		public IUserInfo From
		{
			get { return Ui.Util.Authentication.Instance.LoggedOnUser; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InternalEmailCreatorDialog"/> class.
		/// </summary>
		public InternalEmailCreatorDialog(IList<int> allowedUsers = null, IList<int> excludedUsers = null)
		{
			InitializeComponent();

			CustomInitializeComponent();

			InitializeData(allowedUsers, excludedUsers);

			KeyPreview = true;

			// While the recipient box has focus the form has no accept button, so pressing Enter
			// there does not trigger Send; leaving the box restores it.
			userComboBox.Enter += OnUserComboBoxEnter;
			userComboBox.Leave += OnUserComboBoxLeave;

			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		private void OnUserComboBoxEnter(object sender, EventArgs e)
		{
			AcceptButton = null;
		}

		private void OnUserComboBoxLeave(object sender, EventArgs e)
		{
			AcceptButton = okButton;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternalEmailCreatorDialog));
            this.fixBottomPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.memoGroupBox = new System.Windows.Forms.GroupBox();
            this.memoText = new DevExpress.XtraEditors.MemoEdit();
            this.splitter = new System.Windows.Forms.Splitter();
            this.northPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
            this.fixBottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.memoGroupBox.SuspendLayout();
            this.northPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixBottomPanel
            // 
            this.fixBottomPanel.Controls.Add(this.okButton);
            this.fixBottomPanel.Controls.Add(this.cancelButton);
            this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.fixBottomPanel.Location = new System.Drawing.Point(0, 408);
            this.fixBottomPanel.Name = "fixBottomPanel";
            this.fixBottomPanel.Size = new System.Drawing.Size(523, 48);
            this.fixBottomPanel.TabIndex = 0;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(360, 8);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 21);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "&Send";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelButton.Location = new System.Drawing.Point(440, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.memoGroupBox);
            this.fillPanel.Controls.Add(this.splitter);
            this.fillPanel.Controls.Add(this.northPanel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(523, 408);
            this.fillPanel.TabIndex = 13;
            // 
            // memoGroupBox
            // 
            this.memoGroupBox.Controls.Add(this.memoText);
            this.memoGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.memoGroupBox.ForeColor = System.Drawing.SystemColors.Desktop;
            this.memoGroupBox.Location = new System.Drawing.Point(0, 49);
            this.memoGroupBox.Name = "memoGroupBox";
            this.memoGroupBox.Size = new System.Drawing.Size(523, 359);
            this.memoGroupBox.TabIndex = 1;
            this.memoGroupBox.TabStop = false;
            this.memoGroupBox.Text = "Message";
            // 
            // memoText
            // 
            this.memoText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoText.Location = new System.Drawing.Point(3, 16);
            this.memoText.Name = "memoText";
            this.memoText.Size = new System.Drawing.Size(414, 20);
            this.memoText.TabIndex = 1;
            this.memoText.EditValue = string.Empty;
            this.memoText.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.memoText.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.memoText.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.memoText.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.memoText.TabIndex = 0;
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter.Location = new System.Drawing.Point(0, 46);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(523, 3);
            this.splitter.TabIndex = 14;
            this.splitter.TabStop = false;
            // 
            // northPanel
            // 
            this.northPanel.Controls.Add(this.userComboBox);
            this.northPanel.Controls.Add(this.label1);
            this.northPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.northPanel.ForeColor = System.Drawing.SystemColors.Desktop;
            this.northPanel.Location = new System.Drawing.Point(0, 0);
            this.northPanel.Name = "northPanel";
            this.northPanel.Size = new System.Drawing.Size(523, 46);
            this.northPanel.TabIndex = 0;
            this.northPanel.Text = "To";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Recipients:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userComboBox
            // 
            this.userComboBox.Location = new System.Drawing.Point(85, 13);
            this.userComboBox.Name = "userComboBox";
            this.userComboBox.ReadOnly = false;
            this.userComboBox.SelectedUser = null;
            this.userComboBox.SelectedUsers = null;
            this.userComboBox.Size = new System.Drawing.Size(430, 20);
            this.userComboBox.TabIndex = 0;
            // 
            // InternalEmailCreatorDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(523, 456);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.fixBottomPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "InternalEmailCreatorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - Internal Mail";
            this.fixBottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.memoGroupBox.ResumeLayout(false);
            this.memoGroupBox.PerformLayout();
            this.northPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Replaces the designer title with the current domain name and enables multi-select before
		/// the combo box loads its users.
		/// </summary>
		private void CustomInitializeComponent()
		{
			Text = DomainManager.Instance.Domain + " - " + "Internal Mail";

            userComboBox.MultiSelect = true;
            userComboBox.InitializeData(true);

			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			userComboBox.SelectTextBox();
		}

		/// <summary>
		/// A null list leaves the combo box's matching filter untouched; a non-null list is wrapped
		/// read-only rather than copied, so later changes to the caller's list still show through.
		/// </summary>
		private void InitializeData(IList<int> allowedUsers, IList<int> excludedUsers)
		{
			if (allowedUsers != null)
			{
				userComboBox.AllowedUsers = new System.Collections.ObjectModel.ReadOnlyCollection<int>(allowedUsers);
			}

			if (excludedUsers != null)
			{
				userComboBox.ExcludedUsers = new System.Collections.ObjectModel.ReadOnlyCollection<int>(excludedUsers);
			}

			userComboBox.Select();
		}
		#endregion
	
		/// <summary>
		/// Handles the Click event of the okButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void okButton_Click(object sender, EventArgs e)
		{
			// Send only warns while no recipient is chosen, leaving the dialog open; an empty
			// message is allowed.
			if (To.Count == 0)
			{
				MessageBox.Show("Please choose someone to send this document to before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// Setting DialogResult before Close makes the caller's ShowDialog return OK.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Handles the Click event of the cancelButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
