/*
 * A modal dialog that shows a ContactCategoryViewer for one contact category and lets the user
 * pick a contact. The constructor builds the controls and sets the category name, which also
 * becomes the group box caption. It then looks up the category by that name and hands it to the
 * viewer. If the lookup returns null, a message is shown and the tree stays empty. OK closes the
 * dialog only once a contact is selected, and callers then read Contact.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Ui.Util;
using CMS.Ui.Controls.Contact.TreeNodes;

using CMS.Business.DataDriven;

namespace CMS.Ui.Controls.Contact.Viewers
{
	public class IndividualContactSelectorDialog : System.Windows.Forms.Form
	{
		private ContactCategoryViewer contactCategoryTreeView = null;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox contactCategoryTreeViewGroupBox;
		private string contactCategory = "";

		public IDataDrivenEntityInfoDescriptor Contact
		{
			get { return contactCategoryTreeView.SelectedContact; }
			// A null value is ignored, so this setter cannot clear an existing selection.
			set
			{
				if( value == null )
				{
					return;
				}

				contactCategoryTreeView.SelectedContact = value;
			}
		}

		public string ContactCategory
		{
			get { return contactCategory; }
			set
			{
				contactCategory = value;
				this.contactCategoryTreeViewGroupBox.Text = value;
			}
		}

		public IndividualContactSelectorDialog( string contactCategory )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();

			// The setter writes to the group box and InitializeData uses the viewer, so both must
			// follow the two initialisers.
			ContactCategory = contactCategory;
			InitializeData();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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


		#region Windows Form Designer generated code


		private void InitializeComponent()
		{
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.contactCategoryTreeViewGroupBox = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();

			this.okBtn.Location = new System.Drawing.Point( 298, 303 );
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(45, 22);
			this.okBtn.TabIndex = 3;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);

			this.cancelBtn.Location = new System.Drawing.Point( 352, 303);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(59, 22);
			this.cancelBtn.TabIndex = 4;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);

			this.contactCategoryTreeViewGroupBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.contactCategoryTreeViewGroupBox.Location = new System.Drawing.Point( 7, 6 );
			this.contactCategoryTreeViewGroupBox.Name = "contactCategoryTreeViewGroupBox";
			this.contactCategoryTreeViewGroupBox.Size = new System.Drawing.Size(404, 291);
			this.contactCategoryTreeViewGroupBox.TabIndex = 5;
			this.contactCategoryTreeViewGroupBox.TabStop = false;
			this.contactCategoryTreeViewGroupBox.Text = "Financial Institutions";
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 332);
			this.Controls.Add(this.contactCategoryTreeViewGroupBox);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "IndividualContactSelectorDialog";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "CMS - Conveyance Wizard - Financial Institution";
			this.ResumeLayout(false);
		}
		#endregion

		private void CustomInitializeComponent()
		{
			this.contactCategoryTreeView = new ContactCategoryViewer();
			this.contactCategoryTreeViewGroupBox.Controls.Add( this.contactCategoryTreeView );

			this.contactCategoryTreeView.Dock = DockStyle.Fill;

			this.AcceptButton = okBtn;
			this.CancelButton = cancelBtn;
		}

		/// <summary>
		/// On a null lookup, the viewer keeps no category and the dialog still opens.
		/// </summary>
		private void InitializeData()
		{
			CMS.Business.Contact.ContactCategoryInfo category = BusinessAdapter.Instance.ContactCategory.GetContactCategoryName( ContactCategory );
			if( category == null )
			{
				MessageBox.Show( "There are no " + ContactCategory + " contacts defined", "CMS - " + ContactCategory + " Selector - Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			contactCategoryTreeView.Category = category;
		}

		/// <summary>
		/// Without a selection, the dialog stays open rather than returning OK.
		/// </summary>
		private void okBtn_Click( object sender, System.EventArgs e )
		{
			if( contactCategoryTreeView.SelectedContact == null )
			{
				MessageBox.Show( "A contact must be selected to continue.", "CMS - Contact Selector", MessageBoxButtons.OK, MessageBoxIcon.Information );
				return;
			}

			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelBtn_Click( object sender, System.EventArgs e )
		{
			DialogResult = DialogResult.Cancel;
			this.Close();
		}

	}
}
