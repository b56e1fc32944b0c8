/*
 * A dialog collects a name and a replacement prefix for a contact category, then creates a new
 * category or updates an existing one. The constructor chosen sets the modify flag and supplies
 * the category object that Finish fills in. On Finish, the trimmed fields are checked for
 * emptiness and then for a name or prefix conflict, and only then written into the held category.
 * The create or update session call follows; on success, a CONTACTCATEGORY notification is
 * broadcast so listening views can refresh.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Controls;
using CMS.Ui.Util;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Contact;
using CMS.Ui.Controls.Contact.Viewers;
using Resource = CMS.Ui.Forms.Properties.Resources;

namespace CMS.Ui.Controls.Contact
{
	/// <summary>
	/// The Wizard used to create or modify a Contact Category
	/// </summary>
	public class ContactCategoryWizard : CMSWizard
	{
		//*********//
		// Members //
		//*********//
		/// <summary>
		/// The Property viwer if available (may be null)
		/// </summary>
		private IContactPropertiesView _propertiesView = null;
		/// <summary>
		/// The Category being created
		/// </summary>
		private ContactCategoryInfo category = null;
		/// <summary>
		/// Flag indicating if we are modifing an existing category
		/// </summary>
		private bool modify = false;

		/// <summary>
		/// Create mode: a fresh category object is held, and Finish fills in its name and prefix.
		/// </summary>
		public ContactCategoryWizard() 
		{
			modify = false;
			InitializeComponent();
			// This must run after InitializeComponent, because it adds prefixText to detailsPage
			// and changes nameText, and both are created there.
			CustomInitializeComponent();
			category = new ContactCategoryInfo();
		}

		/// <summary>
		/// Modify mode: the passed instance itself is held, so Finish overwrites its Name and
		/// ReplacementPrefix in place.
		/// </summary>
		public ContactCategoryWizard( ContactCategoryInfo category ) 
		{
			modify = true;
			InitializeComponent();
			CustomInitializeComponent();
			// The text boxes can only be filled here, after both initialisation calls have created
			// them.
			this.nameText.Text = category.Name;
			this.prefixText.Text = category.ReplacementPrefix;
			this.category = category;
		}

		/// <summary>
		/// Same as the modify constructor, but also keeps a properties view that is refreshed after
		/// a successful Finish closes the dialog.
		/// </summary>
		public ContactCategoryWizard(ContactCategoryInfo category, IContactPropertiesView propView)
		{
			this._propertiesView = propView;
			modify = true;
			InitializeComponent();
			CustomInitializeComponent();
			this.nameText.Text = category.Name;
			this.prefixText.Text = category.ReplacementPrefix;
			this.category = category;
		}

		//*******************//
		// Control Variables //
		//*******************//
		private Crownwood.DotNetMagic.Controls.WizardPage detailsPage;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox nameText;
		private CMS.Ui.Util.AlphaTextBox prefixText;

		/// <summary>
		/// The Contact Category if the Wizard was Successful
		/// </summary>
		public ContactCategoryInfo Category
		{
			get 
			{
				// Until Finish succeeds, this is the constructor's object unchanged; afterwards it
				// may be the object the session call assigned through ref.
				return this.category;
			}
		}

		/// <summary>
		/// Initialize the controls on the form
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactCategoryWizard));
			this.detailsPage = new Crownwood.DotNetMagic.Controls.WizardPage();
			this.label2 = new System.Windows.Forms.Label();
			this.nameText = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.detailsPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizardControl.HeaderPanel
			// 
			this.wizardControl.HeaderPanel.BackColor = System.Drawing.SystemColors.Window;
			this.wizardControl.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.wizardControl.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.wizardControl.HeaderPanel.Name = "_panelTop";
			this.wizardControl.HeaderPanel.Size = new System.Drawing.Size(444, 79);
			this.wizardControl.HeaderPanel.TabIndex = 1;
			this.wizardControl.SelectedIndex = 0;
			this.wizardControl.Size = new System.Drawing.Size(444, 269);
			this.wizardControl.SubTitleFont = new System.Drawing.Font("Verdana", 8f);
			this.wizardControl.Title = "Contact Wizard";
			// 
			// wizardControl.TrailerPanel
			// 
			this.wizardControl.TrailerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.wizardControl.TrailerPanel.Location = new System.Drawing.Point(0, 221);
			this.wizardControl.TrailerPanel.Name = "_panelBottom";
			this.wizardControl.TrailerPanel.Size = new System.Drawing.Size(444, 48);
			this.wizardControl.TrailerPanel.TabIndex = 2;
			this.wizardControl.WizardPages.AddRange(new Crownwood.DotNetMagic.Controls.WizardPage[] {
																														this.detailsPage});
			// 
			// detailsPage
			// 
			this.detailsPage.CaptionTitle = "Contact Category Details";
			this.detailsPage.Controls.Add(this.label2);
			this.detailsPage.Controls.Add(this.nameText);
			this.detailsPage.Controls.Add(this.label1);
			this.detailsPage.FullPage = false;
			this.detailsPage.InactiveBackColor = System.Drawing.Color.Empty;
			this.detailsPage.InactiveTextBackColor = System.Drawing.Color.Empty;
			this.detailsPage.InactiveTextColor = System.Drawing.Color.Empty;
			this.detailsPage.Location = new System.Drawing.Point(0, 0);
			this.detailsPage.Name = "detailsPage";
			this.detailsPage.SelectBackColor = System.Drawing.Color.Empty;
			this.detailsPage.SelectTextBackColor = System.Drawing.Color.Empty;
			this.detailsPage.SelectTextColor = System.Drawing.Color.Empty;
			this.detailsPage.Size = new System.Drawing.Size(444, 142);
			this.detailsPage.SubTitle = "Enter the details for the new Contact Category. (Note: The Prefix you enter will b" +
				"e used as the replacement prefix in all Precedent documents for contacts of this" +
				" Category)";
			this.detailsPage.TabIndex = 0;
			this.detailsPage.Title = "Details";
			this.detailsPage.ToolTip = "Page";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(68, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(71, 16);
			this.label2.TabIndex = 20;
			this.label2.Text = "Tag";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// nameText
			// 
			this.nameText.Location = new System.Drawing.Point(145, 33);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(215, 21);
			this.nameText.TabIndex = 11;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(68, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Name";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ContactCategoryWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(444, 269);
			this.Icon = Resource.App;
			this.Name = "ContactCategoryWizard";
			this.Text = "CMS - Contact Category Wizard";
			this.detailsPage.ResumeLayout(false);
			this.detailsPage.PerformLayout();
			this.ResumeLayout(false);

		}// Close InitializeComponent

		/// <summary>
		/// Any additional custom initialization
		/// </summary>
		private void CustomInitializeComponent() 
		{
			this.prefixText = new CMS.Ui.Util.AlphaTextBox();
			this.detailsPage.Controls.Add(this.prefixText);
			this.prefixText.Location = new System.Drawing.Point(145, 70);
			this.prefixText.Name = "prefixText";
			this.prefixText.Size = new System.Drawing.Size(162, 21);
			this.prefixText.Text = "";

			this.nameText.TabIndex = 0;

			this.prefixText.TabIndex = 1;

			this.AcceptButton = base.wizardControl.FinishButton;
			this.CancelButton = base.wizardControl.CancelButton;

		}// Close CustomInitializeComponent

		//********//
		// Events //
		//********//

		/// <summary>
		/// Handler for when the Finish button is clicked.
		/// </summary>
		protected override void OnFinishClick( object sender, System.EventArgs e ) 
		{
			bool validate = true;

			// Trimming makes a whitespace-only entry count as empty, for example "   " gives
			// length 0.
			string name = this.nameText.Text.Trim();
			if( name.Length == 0 )
			{
				// Ensure that the category has had a name given
				MessageBox.Show( 
					"A name must be provided for this Contact Category before you can continue.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk  );
				this.nameText.Focus();
				validate = false;
			}

			string prefix = this.prefixText.Text.Trim();
			// The prefix is checked only when the name passed, so each click shows at most one
			// message and focuses the first bad field.
			if( validate && prefix.Length == 0 )
			{
				// Ensure that the category has had a prefix given
				MessageBox.Show( 
					"A prefix must be provided for this Contact Category before you can continue.",
					DomainManager.Instance.Domain,
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk  );
				this.prefixText.Focus();
				validate = false;
			}

			if( validate )
			{
				// The comparison object carries the held category's ID with the new values, so the
				// conflict check also receives the identity of the category being edited.
				ContactCategoryInfo cmpCategory = new ContactCategoryInfo( category.ID, name, prefix );
				// On conflict the dialog stays open with the entries unchanged, so the user can
				// correct them.
				if( BusinessAdapter.Instance.ContactCategory.isNameOrPrefixInConflict( cmpCategory ) )
				{
					// Present a warning dialog that indicates taht this name and / or prefix is already in use.
					MessageBox.Show( 
						"This category, or prefix alreadys exists; ensure that the information your entering is correct and try again.",
						"CMS - Create Contact Category - Conflict",
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk  );
				}
				else
				{
					// The held category is changed only after both validation and the conflict
					// check pass.
					category.Name = name;
					category.ReplacementPrefix = prefix;

					if( modify )
					{
						// Passed by ref, so the session call inside may replace the object in the
						// category field.
						this.PerformModify( ref category );
					}
					else
					{
						this.PerformCreate( ref category );
					}

					// Both helpers report their own failures by message box before control returns
					// here.
					base.DialogResult = DialogResult.OK;
					base.Close();

					if( _propertiesView != null )
						_propertiesView.RefreshProperties();
				}
			}

			
		}

		//*************//
		// Helper Mtds //
		//*************//
		protected void PerformCreate( ref ContactCategoryInfo category )
		{
			// Change the mouse cursor to a wait one
			Cursor.Current = Cursors.WaitCursor;

			ContactCategoryMgmtSession session = BusinessAdapter.Instance.ContactCategory; 
			// The session reports success as a bool and receives the category by ref. False shows
			// an error and sends no notification.
			bool retVal = session.CreateContactCategory( ref category, Authentication.Instance.LoggedOnUser );
			// The cursor goes back to default on both branches; on success this happens after the
			// notification is sent.
			if( retVal == false )
			{
				// Change the mouse cursor
				Cursor.Current = Cursors.Default;
			
				// If we failed to create the category present the messageBox
				MessageBox.Show( 
					"Failed to create the Contact Category.",
					"CMS - Create Contact Category Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop  );
			}
			else
			{
				// Notify any that are listening of the new category
				Ui.Notification.EventSinkResponse.Instance.Respond(
					new Ui.Notification.LocalObjectEventArgs(
						Business.Notification.NotificationClass.CONTACTCATEGORY,
						Business.Notification.NotificationType.CREATE,
						category ) );

				// Change the mouse cursor
				Cursor.Current = Cursors.Default;
			}

		}

		protected void PerformModify( ref ContactCategoryInfo category )
		{
			// Change the mouse cursor to a wait one
			Cursor.Current = Cursors.WaitCursor;

			ContactCategoryMgmtSession session = BusinessAdapter.Instance.ContactCategory; 
			// Same pattern as creation, but the notification type is UPDATE.
			bool retVal = session.UpdateContactCategory( ref category, Authentication.Instance.LoggedOnUser );
			if( retVal == false )
			{
				// Change the mouse cursor
				Cursor.Current = Cursors.Default;
			
				// If we failed to modify the category present the messageBox
				MessageBox.Show( 
					"Failed to modify the Contact Category.",
					"CMS - Modify Contact Category Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop  );
			}
			else
			{
				// Notify any that are listening of the modified category
				Ui.Notification.EventSinkResponse.Instance.Respond(
					new Ui.Notification.LocalObjectEventArgs(
						Business.Notification.NotificationClass.CONTACTCATEGORY,
						Business.Notification.NotificationType.UPDATE,
						category ) );

				// Change the mouse cursor
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
