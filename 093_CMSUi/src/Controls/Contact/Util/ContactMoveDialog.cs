/*
 * Modal dialog for choosing a destination folder or category when moving contacts. The constructor
 * builds the form and stores the category, and OnLoad hands that category to the embedded folder
 * viewer. After the dialog closes with OK, the caller reads Folder and Category, which both come
 * from the viewer's current selection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Contact;
using CMS.Ui.Controls.Contact.Viewers;


namespace CMS.Ui.Controls.Contact.Util
{
	public class ContactMoveDialog : System.Windows.Forms.Form
	{
		#region Constructor
		public ContactMoveDialog(IContactCategoryInfo categoryInfo)
		{
			InitializeComponent();
			// Must run after InitializeComponent, because the folder viewer is placed inside
			// folderGroupBox, which exists only once InitializeComponent has run.
			CustomInitializeComponent();

            _categoryInfo = categoryInfo;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Reflects the viewer's selection at the moment it is read, so read it after ShowDialog
		/// returns OK.
		/// </summary>
		public CMS.Business.Contact.IContactFolderInfo Folder
		{
			get
			{
				return contactFolderViewer.SelectedContactFolder;
			}
		}

		public CMS.Business.Contact.IContactCategoryInfo Category
		{
			get
			{
				return contactFolderViewer.SelectedContactCategory;
			}
		}
		#endregion

		#region Protected Methods
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Private
		private void InitializeComponent()
		{
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.folderGroupBox = new System.Windows.Forms.GroupBox();
			this.folderGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(251, 301);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 25);
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.OnOkClick);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Location = new System.Drawing.Point(334, 301);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 25);
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.OnCancelClick);
			// 
			// folderGroupBox
			// 
			this.folderGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.folderGroupBox.Location = new System.Drawing.Point(0, 0);
			this.folderGroupBox.Name = "folderGroupBox";
			this.folderGroupBox.Size = new System.Drawing.Size(416, 295);
			this.folderGroupBox.TabIndex = 5;
			this.folderGroupBox.TabStop = false;
			this.folderGroupBox.Text = "Folders";
			// 
			// ContactMoveDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 332);
			this.Controls.Add(this.folderGroupBox);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContactMoveDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Contact - Move";
			this.folderGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Private
		private void CustomInitializeComponent()
		{
			this.contactFolderViewer = new ContactFolderViewer();
			this.contactFolderViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.folderGroupBox.Controls.Add(this.contactFolderViewer);

			this.AcceptButton = this.okBtn;
			this.CancelButton = this.cancelBtn;
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);

			// The stored category is applied at load rather than in the constructor, so the viewer
			// fills its tree just before the form is shown.
			this.InitializeData(_categoryInfo);
		}

        #region Public
        public void InitializeData( IContactCategoryInfo category )
		{
			this.contactFolderViewer.Category = category;
		}
        #endregion

		private void OnOkClick(object sender, System.EventArgs e)
		{
			// OK is refused only when neither a folder nor a category is selected. Either one
			// alone is enough to close the dialog with DialogResult.OK.
			if((null == this.contactFolderViewer.SelectedContactFolder)
				&& (null == this.contactFolderViewer.SelectedContactCategory))
			{
				System.Windows.Forms.MessageBox.Show("A destination Folder must be selected.", "CMS - Contact - Move", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void OnCancelClick(object sender, System.EventArgs e)
		{
			// Closing with Cancel tells the caller to ignore Folder and Category.
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion

		#region Private Data
		ContactFolderViewer contactFolderViewer = null;

		// Required designer variable
		private System.ComponentModel.IContainer components = null;
		private IContactCategoryInfo _categoryInfo = null;
		#endregion




		#region Private
        private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.GroupBox folderGroupBox;
		#endregion
	}

	
}
