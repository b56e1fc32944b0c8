using System;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Controls.Contact.Viewers;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms.Properties;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.Forms
{
	/// <summary>
	/// The dialog form that is used to select a contact of a specific contact category.
	/// </summary>
	public class ContactCategorySelectionForm : System.Windows.Forms.Form
	{	
		/// <summary>
		/// The selected contact.
		/// </summary>
		public IDataDrivenEntityInfoDescriptor Contact
		{
			// Both accessors forward to the viewer, which exists only once
			// CustomInitializeComponent has run in the constructor.
			get{return this.contactCategoryTreeView.SelectedContact;}
			set{this.contactCategoryTreeView.SelectedContact = value;}
		}

		/// <summary>
		/// The contact category that is currently set to select the
		/// contact from.
		/// </summary>
		public string ContactCategory
		{
			get{return this.contactCategory;}
			set{this.contactCategory = value;}
		}

		#region Components

		/// <summary>
		/// The OK button.
		/// </summary>
		private System.Windows.Forms.Button okBtn;

		/// <summary>
		/// The Cancel button.
		/// </summary>
		private System.Windows.Forms.Button cancelBtn;

        /// <summary>
        /// Closes with DialogResult.Ignore, so callers can tell "no contact" apart from Cancel.
        /// </summary>
        private System.Windows.Forms.Button noneBtn;

		/// <summary>
		/// The <c>TreeView</c> that holds the current contact categories.
		/// </summary>
		private CMS.Ui.Controls.Contact.Viewers.ContactCategoryViewer contactCategoryTreeView = null;

		/// <summary>
		/// The <c>GroupBox</c> that holds the contact category TreeView.
		/// </summary>
		private System.Windows.Forms.GroupBox contactCategoryTreeViewGroupBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		/// <summary>
		/// Will be set to the contact category that should be displayed.
		/// </summary>
		private string contactCategory = string.Empty;

		/// <summary>
		/// Initializes a new instance of the ContactCategorySelectionForm class.
		/// </summary>
		/// <param name="contactCategory">The contact category that
		/// should be set to be the default value in the dialog.</param>
		public ContactCategorySelectionForm(string contactCategory)
		{	
			// Must be set before CustomInitializeComponent and InitializeData, which both read it
			// for the title, the group box text and the category lookup.
			this.ContactCategory = contactCategory;
			// Required for Designer support.
			InitializeComponent();
			// Runs after InitializeComponent because it adds the viewer to the designer-built
			// group box and replaces the designer's "???" texts.
			this.CustomInitializeComponent();		

			//Initialize the Data in the contact category tree.
			this.InitializeData();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer built Methods

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactCategorySelectionForm));
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.contactCategoryTreeViewGroupBox = new System.Windows.Forms.GroupBox();
            this.noneBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okBtn.Location = new System.Drawing.Point(249, 307);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelBtn.Location = new System.Drawing.Point(330, 307);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// contactCategoryTreeViewGroupBox
			// 
			this.contactCategoryTreeViewGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.contactCategoryTreeViewGroupBox.Location = new System.Drawing.Point(7, 6);
			this.contactCategoryTreeViewGroupBox.Name = "contactCategoryTreeViewGroupBox";
			this.contactCategoryTreeViewGroupBox.Size = new System.Drawing.Size(404, 295);
			this.contactCategoryTreeViewGroupBox.TabIndex = 5;
			this.contactCategoryTreeViewGroupBox.TabStop = false;
			this.contactCategoryTreeViewGroupBox.Text = "???";
            // 
            // noneBtn
            // 
            this.noneBtn.Location = new System.Drawing.Point(168, 307);
            this.noneBtn.Name = "btnNone";
            this.noneBtn.Size = new System.Drawing.Size(75, 21);
            this.noneBtn.TabIndex = 6;
            this.noneBtn.Text = "&None";
            this.noneBtn.UseVisualStyleBackColor = true;
            this.noneBtn.Click += new System.EventHandler(this.noneBtn_Click);
            // 
            // ContactCategorySelectionForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 346);
            this.Controls.Add(this.noneBtn);
            this.Controls.Add(this.contactCategoryTreeViewGroupBox);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = Resources.App;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContactCategorySelectionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - Conveyance Wizard - ???";
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Will initialize some other components that
        /// will need to be setup.
        /// </summary>
        private void CustomInitializeComponent()
		{
			//Add the TreeView
			this.contactCategoryTreeView = new ContactCategoryViewer();
			this.contactCategoryTreeViewGroupBox.Controls.Add(this.contactCategoryTreeView);
			this.contactCategoryTreeView.Dock = DockStyle.Fill;

			//Set the title of the dialog.
			this.Text = DomainManager.Instance.Domain + " - Select Contact [" + this.ContactCategory + "]";
			this.contactCategoryTreeViewGroupBox.Text = this.ContactCategory;

			//Set the accept and cancel buttons.
			this.AcceptButton = this.okBtn;
			this.CancelButton = this.cancelBtn;
		}

		/// <summary>
		/// Will initialize the data in the contact category tree.
		/// </summary>
		private void InitializeData()
		{
			CMS.Business.Contact.ContactCategoryInfo info = CMS.Ui.Util.BusinessAdapter.Instance.ContactCategory.GetContactCategoryName(this.ContactCategory);
			// If the category is not found, the error is shown but the form still opens. The
			// viewer is then left with no category, so OK cannot succeed and the user must use
			// None or Cancel.
			if (info == null)
			{
				MessageBox.Show("There are no " + this.ContactCategory + 
				    " contacts defined", DomainManager.Instance.Domain + 
				    " - " + this.ContactCategory + " Selector - Error", 
				    MessageBoxButtons.OK, 
				    MessageBoxIcon.Error);
				return;
			}
			this.contactCategoryTreeView.Category = info;
		}

		#region Event Handling

		/// <summary>
		/// What to do when the OK button is selected.
		/// </summary>
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// OK needs a selected contact. Without one the dialog stays open and DialogResult is
			// not set.
			if(this.contactCategoryTreeView.SelectedContact == null )
			{
				MessageBox.Show("A contact must be selected to continue.", DomainManager.Instance.Domain + " - Select Contact", MessageBoxButtons.OK, MessageBoxIcon.Information); 
			}
			else
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// What to do when cancel is selected.
		/// </summary>
		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
        private void noneBtn_Click(object sender, System.EventArgs e)
        {
            // Ignore means the user chose no contact; Cancel means the user abandoned the dialog.
            DialogResult = DialogResult.Ignore;
            Close();
        }
		#endregion
	}
}
