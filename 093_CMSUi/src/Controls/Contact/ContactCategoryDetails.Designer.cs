using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using CMS.Util;
using CMS.Ui.Util;
using CMS.Business.Contact;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact
{
	public class ContactCategoryDetails : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox prefixText;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.Label label1;
		protected CMS.Business.Contact.ContactCategoryInfo category = null;

		public ContactCategoryInfo Category
		{
			get
			{
				this.category.Name = this.nameText.Text.Trim();
				this.category.ReplacementPrefix = this.prefixText.Text.Trim();
				return this.category;
			}
			set
			{
				this.category = value;
				this.nameText.Text = this.category.Name;
				this.prefixText.Text = this.category.ReplacementPrefix;
			}
		}

		protected static Hashtable contactCategorys = new Hashtable();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected ContactCategoryDetails(ContactCategoryInfo category)
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
			CustomInitializeComponent();

			this.Category = category;
		}

		public static ContactCategoryDetails GetInstance(ContactCategoryInfo category)
		{
			ContactCategoryDetails instance = (ContactCategoryDetails)ContactCategoryDetails.contactCategorys[category.ID];
			if (instance == null)
			{
				instance = new ContactCategoryDetails(category);
				ContactCategoryDetails.contactCategorys.Add(category.ID, instance);
			}
			else if (instance.IsDisposed)
			{
				instance = new ContactCategoryDetails(category);
				ContactCategoryDetails.contactCategorys.Remove(category.ID);
				ContactCategoryDetails.contactCategorys.Add(category.ID, instance);
			}
			instance.Category = category;
			return instance;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				contactCategorys.Remove(this.category);
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.prefixText = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.nameText = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// prefixText
			// 
			this.prefixText.Location = new System.Drawing.Point(136, 59);
			this.prefixText.Name = "prefixText";
			this.prefixText.Size = new System.Drawing.Size(223, 20);
			this.prefixText.TabIndex = 67;
			this.prefixText.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(44, 60);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 68;
			this.label2.Text = "Prefix";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nameText
			// 
			this.nameText.Location = new System.Drawing.Point(136, 29);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(205, 20);
			this.nameText.TabIndex = 65;
			this.nameText.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(44, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 66;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ContactCategoryDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(402, 109);
			this.Controls.Add(this.prefixText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ContactCategoryDetails";
			this.Text = "CMS - Contact Category Details";
			this.ResumeLayout(false);

		}
		#endregion	  

		private void CustomInitializeComponent()
		{
            //members
            this.nameText.TabIndex  = 0;
            this.prefixText.TabIndex = 1;
		}

		#region Event Handler - Edit General Details
		private void exitButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}	
		#endregion
	}
}
