/*
 * Asks for a name and, on Finish, creates and stores a booklet tied to the info descriptor given
 * to the constructor. The caller sets BriefTitle after construction to fill the placeholders in
 * the label and caption. After OK, Brief holds the stored booklet with its new ID; after Cancel it
 * stays null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Domain;
using CMS.Business.Booklet;
using CMS.Business.DataDriven;
using ConfigUtil = CMS.Config.CMSConfigurationSettings;

namespace CMS.Ui.Archive.Util {
	/// <summary>
	/// Summary description for NewBriefForm.
	/// </summary>
	public class NewBriefForm : System.Windows.Forms.Form
	{
		private IBooklet _booklet = null;
		private string _briefTitle = string.Empty;
		private IDDInfoDescriptor _infoDes= null;

		private System.Windows.Forms.Panel fixBottomPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label briefLabel;
		private System.Windows.Forms.TextBox briefText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public string BriefTitle {
			set {
				_briefTitle = value;
				// Format substitutes into the current text, so only the first set fills the
				// placeholders. With title Brief, the label reads Brief and the caption reads the
				// domain name followed by - New Brief.
				this.briefLabel.Text = string.Format(this.briefLabel.Text, value);
				this.Text = string.Format(this.Text, DomainManager.Instance.Domain, value);
			}
		}

		public IDDInfoDescriptor InfoDes
		{
			get{return _infoDes;}
			set{_infoDes = value;}
		}

		public string NewBrief {
			get {
				// Trimmed, so "  Q1  " is saved as "Q1".
				return this.briefText.Text.Trim();
			}
		}

		public IBooklet Brief {
			get { 
				return _booklet;
			}
		}

		public NewBriefForm(IDDInfoDescriptor infoDes)
		{
			InfoDes = infoDes;
			InitializeComponent();
			this.briefText.Focus();
		}

		private void cancelButton_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void okButton_Click(object sender, System.EventArgs e) {
			// A blank or whitespace-only name is rejected and the dialog stays open.
			if (this.briefText.Text.Trim() == string.Empty) {
				MessageBox.Show("Please enter a " + _briefTitle + " name before attempting to continue.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			List<IBookletContent> bookletContents = new List<IBookletContent>();

			_booklet = new BookletImpl();
			_booklet.InfoId = InfoDes.ID;
			_booklet.Name = this.NewBrief;
			_booklet.Description = string.Format("Generated from {0} profile", DomainManager.Instance.CaseSingular);
			// Headings come from the case profile unless the config flag is false (its fallback is
			// true); otherwise the booklet is created with an empty content list.
			if (ConfigUtil.GetConfigBoolean("cms.booklet.headings.profile", true))
				bookletContents = _booklet.ApplyCaseProfile(_infoDes);

			int bookletID;
			bookletID = BookletMgmtSessionSingleton.Instance.CreateBooklet(_booklet, bookletContents, CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);

			// The stored ID is written back before the create notification goes out, so listeners
			// receive the booklet with its ID.
			_booklet.ID = bookletID;
			
			CMS.Ui.Notification.EventSinkResponse.Instance.Respond(new Ui.Notification.LocalObjectEventArgs(CMS.Business.Notification.NotificationClass.BOOKLET, CMS.Business.Notification.NotificationType.CREATE, _booklet));

			this.DialogResult = DialogResult.OK;
			this.Close();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewBriefForm));
			this.fixBottomPanel = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.briefLabel = new System.Windows.Forms.Label();
			this.briefText = new System.Windows.Forms.TextBox();
			this.fixBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixBottomPanel
			// 
			this.fixBottomPanel.Controls.Add(this.okButton);
			this.fixBottomPanel.Controls.Add(this.cancelButton);
			this.fixBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.fixBottomPanel.Location = new System.Drawing.Point(0, 38);
			this.fixBottomPanel.Name = "fixBottomPanel";
			this.fixBottomPanel.Size = new System.Drawing.Size(427, 48);
			this.fixBottomPanel.TabIndex = 2;
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(259, 15);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 21);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "&Finish";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(340, 15);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 21);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// briefLabel
			// 
			this.briefLabel.Location = new System.Drawing.Point(12, 9);
			this.briefLabel.Name = "briefLabel";
			this.briefLabel.Size = new System.Drawing.Size(79, 23);
			this.briefLabel.TabIndex = 3;
			this.briefLabel.Text = "{0}";
			this.briefLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// briefText
			// 
			this.briefText.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.briefText.Location = new System.Drawing.Point(97, 11);
			this.briefText.Name = "briefText";
			this.briefText.Size = new System.Drawing.Size(318, 20);
			this.briefText.TabIndex = 0;
			// 
			// NewBriefForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(427, 86);
			this.Controls.Add(this.briefText);
			this.Controls.Add(this.briefLabel);
			this.Controls.Add(this.fixBottomPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "NewBriefForm";
			this.Text = "{0} - New {1}";
			this.fixBottomPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
