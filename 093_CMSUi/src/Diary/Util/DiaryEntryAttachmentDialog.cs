/*
 * Dialog that lets the user pick diary-entry attachments on two tabs, one with the
 * client/case/document tree and one with the contacts tree. Both trees are filled while the dialog
 * is constructed, and after it closes Attachments gathers the checked items from both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


using CMS.Business.Util;
using CMS.Business.DataDriven;
using System.Diagnostics;
using CMS.Business.Localisation;

namespace CMS.Ui.Diary.Util
{
	/// <summary>
	/// Summary description for DiaryEntryAttachmentDialog.
	/// </summary>
	public class DiaryEntryAttachmentDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Button okBtn;
		private CMS.Ui.Diary.TreeView.DiaryAttachmentTreeView attachmentTreeView;
		private System.Windows.Forms.Button _noneButton;
		private Crownwood.DotNetMagic.Controls.TabControl attachmentTabControl;
		private Crownwood.DotNetMagic.Controls.TabPage clientsPage;
		private Crownwood.DotNetMagic.Controls.TabPage contactPage;
		private CMS.Ui.Controls.Contact.TreeView.ContactTreeView contactsTreeView;

		private bool   _multiSelect = true;
		private System.ComponentModel.Container components = null;

		public DiaryEntryAttachmentDialog()
		{
			try
			{
				InitializeComponent();
			}
			catch(System.Exception ex)
			{
				// A layout failure is reported with its stack trace and construction continues, so
				// CustomInitializeComponent still runs.
				System.Windows.Forms.MessageBox.Show(ex.StackTrace.ToString());
			}

			this.CustomInitializeComponent();
		}


		/// <summary>
		/// Forwards the setting to both trees so they match the dialog.
		/// </summary>
		public bool MultiSelect
		{
			set
			{
				_multiSelect = value;
				attachmentTreeView.MultiSelect = value;
				contactsTreeView.MultiSelect = value;
			}

			get
			{
				return _multiSelect;
			}
		}

		/// <summary>
		/// Items come out as clients, cases, documents, then contacts, using the typed Checked
		/// lists rather than CheckedAttachments.
		/// </summary>
		public List<IDDInfoDescriptor> Attachments
		{
			get
			{
				List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>();

				attachments.AddRange( this.attachmentTreeView.CheckedClients );
				attachments.AddRange( this.attachmentTreeView.CheckedCases );
				attachments.AddRange( this.attachmentTreeView.CheckedDocuments );
				attachments.AddRange( this.contactsTreeView.CheckedContacts );

				return attachments;
			}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiaryEntryAttachmentDialog));
			this.cancelBtn = new System.Windows.Forms.Button();
			this.okBtn = new System.Windows.Forms.Button();
			this.attachmentTabControl = new Crownwood.DotNetMagic.Controls.TabControl();
			this.clientsPage = new Crownwood.DotNetMagic.Controls.TabPage();
			this.attachmentTreeView = new CMS.Ui.Diary.TreeView.DiaryAttachmentTreeView();
			this.contactPage = new Crownwood.DotNetMagic.Controls.TabPage();
			this.contactsTreeView = new CMS.Ui.Controls.Contact.TreeView.ContactTreeView();
			this.attachmentTabControl.SuspendLayout();
			this.clientsPage.SuspendLayout();
			this.contactPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location = new System.Drawing.Point(365, 328);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 7;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// okBtn
			// 
			this.okBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(282, 328);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 6;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// attachmentTabControl
			// 
			this.attachmentTabControl.IDEPixelArea = true;
			this.attachmentTabControl.Location = new System.Drawing.Point(8, 8);
			this.attachmentTabControl.Name = "attachmentTabControl";
			this.attachmentTabControl.SelectedIndex = 0;
			this.attachmentTabControl.SelectedTab = this.clientsPage;
			this.attachmentTabControl.Size = new System.Drawing.Size(432, 312);
			this.attachmentTabControl.TabIndex = 8;
			this.attachmentTabControl.TabPages.AddRange(new Crownwood.DotNetMagic.Controls.TabPage[] {
																										 this.clientsPage,
																										 this.contactPage});
			// 
			// clientsPage
			// 
			this.clientsPage.Controls.Add(this.attachmentTreeView);
			this.clientsPage.Location = new System.Drawing.Point(0, 0);
			this.clientsPage.Name = "clientsPage";
			this.clientsPage.Size = new System.Drawing.Size(432, 287);
			this.clientsPage.TabIndex = 3;
			this.clientsPage.Title = Local.Instance.GetText(200097);
			// 
			// attachmentTreeView
			// 
			this.attachmentTreeView.CheckBoxes = true;
			this.attachmentTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.attachmentTreeView.Location = new System.Drawing.Point(0, 0);
			this.attachmentTreeView.Name = "attachmentTreeView";
			this.attachmentTreeView.Size = new System.Drawing.Size(432, 287);
			this.attachmentTreeView.Sorted = true;
			this.attachmentTreeView.TabIndex = 10;
			// 
			// contactPage
			// 
			this.contactPage.Controls.Add(this.contactsTreeView);
			this.contactPage.Location = new System.Drawing.Point(0, 0);
			this.contactPage.Name = "contactPage";
			this.contactPage.Selected = false;
			this.contactPage.Size = new System.Drawing.Size(432, 287);
			this.contactPage.TabIndex = 4;
			this.contactPage.Title = "Contacts";
			// 
			// contactsTreeView
			// 
			this.contactsTreeView.CheckBoxes = true;
			this.contactsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contactsTreeView.Location = new System.Drawing.Point(0, 0);
			this.contactsTreeView.Name = "contactsTreeView";
			this.contactsTreeView.Size = new System.Drawing.Size(432, 287);
			this.contactsTreeView.TabIndex = 0;
			// 
			// DiaryEntryAttachmentDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 366);
			this.Controls.Add(this.attachmentTabControl);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Icon = CMS.Ui.Forms.Properties.Resources.App;
			this.Name = "DiaryEntryAttachmentDialog";
			this.Text = "Diary Entry Attachments";
			this.attachmentTabControl.ResumeLayout(false);
			this.clientsPage.ResumeLayout(false);
			this.contactPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Unchecks only the nodes in each tree's SelectedNodes, then closes with OK, so checked
		/// nodes that are not selected still reach Attachments.
		/// </summary>
		private void OnNoneButtonClick( object sender, System.EventArgs e)
		{
			foreach ( TreeNode node in this.contactsTreeView.SelectedNodes )
			{
				node.Checked = false;
			}

			foreach ( TreeNode node in this.attachmentTreeView.SelectedNodes )
			{
				node.Checked = false;
			}

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The None button sits just left of OK with a 5-pixel gap: with OK at x 282 and width 75
		/// it lands at x 202 on the same row. Both trees load their data here, so building the
		/// dialog fetches the active clients.
		/// </summary>
		private void CustomInitializeComponent()
		{
			this._noneButton = new System.Windows.Forms.Button();
			this._noneButton.Text = "None";
			this._noneButton.Size = this.okBtn.Size;
			this._noneButton.Anchor = ( AnchorStyles.Bottom | AnchorStyles.Right );
			this._noneButton.Location = new Point( this.okBtn.Location.X - this.okBtn.Width - 5, this.okBtn.Location.Y );
			this._noneButton.Click += new EventHandler( this.OnNoneButtonClick );

			this.Controls.Add( this._noneButton );

			this.Text = Business.Domain.DomainManager.Instance.Domain +  " - Diary Entry Attachments";
			this.AcceptButton = this.okBtn;
			this.CancelButton = this.cancelBtn;

			attachmentTreeView.InitializeData();
			contactsTreeView.InitializeData();
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}		
	}
}
