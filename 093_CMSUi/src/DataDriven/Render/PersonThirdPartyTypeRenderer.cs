/*
 * Edits a person held inside a third-party wrapper. ThirdParty's setter copies the PersonInfo
 * fields into the text boxes and the title combo, and its getter writes the trimmed box contents
 * back into that same PersonInfo and returns the wrapper. The wrapper is kept by reference, so
 * reading ThirdParty changes the object that was set. The getter needs a prior set; without one it
 * shows a message box and returns null. Setting DisplayOnly to true disables the inputs, and a
 * configuration flag chooses the captions of the later address rows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.DataDriven.Case;
using CMS.Business.Person;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.Render
{
	/// <summary>
	/// Summary description for PersonThirdPartyTypeRenderer.
	/// </summary>
	public class PersonThirdPartyTypeRenderer :  DataDrivenPanel, IThirdPartyRenderer
	{
		#region Controls
		private TitleComboBox titleComboBox;
		private System.Windows.Forms.TextBox address1Text;
		/// <summary>
		/// Declared with new, so it hides an inherited member of the same name; here it captions
		/// the first address box.
		/// </summary>
		private new System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.TextBox referenceText;
		private System.Windows.Forms.Label referenceLabel;
		private System.Windows.Forms.TextBox phoneText;
		private System.Windows.Forms.TextBox address5Text;
		private System.Windows.Forms.TextBox address4Text;
		private System.Windows.Forms.TextBox address3Text;
		private System.Windows.Forms.TextBox address2Text;
		private System.Windows.Forms.TextBox nameText;
		private System.Windows.Forms.Label phoneLabel;
		private System.Windows.Forms.Label countryLabel;
		private System.Windows.Forms.Label countyLabel;
		private System.Windows.Forms.Label townLabel;
		private System.Windows.Forms.Label streetLabel;
		private System.Windows.Forms.Label firstNameLabel;
		#endregion

		/// <summary>
		/// local member
		/// </summary>
		private IDataDrivenThirdParty thirdParty		= null;

		private IContainer components = null;

		#region Properties
		/// <summary>
		/// retrieve the 3rd party from the control
		/// </summary>
		public IDataDrivenThirdParty ThirdParty
		{
			get
			{
				//Unpack the values from controls into the 3rdParty.
				if (thirdParty == null)	{	System.Windows.Forms.MessageBox.Show("The third Party is null");	return null; }

				// A wrapper whose Value is not a PersonInfo also ends in a message box and a null
				// result.
				PersonInfo person = thirdParty.Value as PersonInfo;

				if (person == null)	{  System.Windows.Forms.MessageBox.Show("The person is null");	return null; }

				// Text fields are trimmed before being stored; the title is copied exactly as the
				// combo reports it.
				person.Name      = nameText.Text.Trim();
				person.Reference = referenceText.Text.Trim();
				person.Title     = titleComboBox.Title;
				person.Address1  = address1Text.Text.Trim();
				person.Address2  = address2Text.Text.Trim();
				person.Address3  = address3Text.Text.Trim();
				person.Address4  = address4Text.Text.Trim();
				person.Address5  = address5Text.Text.Trim();
				person.Phone     = phoneText.Text.Trim();
					
				return thirdParty;
			}
			set
			{
				// A wrapper whose Value is missing or is not a PersonInfo gets a fresh PersonInfo.
				// The controls are then filled from its defaults, and a later get has a person to
				// write into.
				PersonInfo person =
					value.Value as PersonInfo;

				//if any component is null then set new
				if (person == null )
				   value.Value	= person = new PersonInfo();

				// The wrapper is stored before the controls are filled, so the getter later writes
				// into this same object.
				thirdParty		= value;

				nameText.Text		    = person.Name;
				referenceText.Text	    = person.Reference;
				titleComboBox.Title     = person.Title;
				address1Text.Text	    = person.Address1;
				address2Text.Text	    = person.Address2;
				address3Text.Text	    = person.Address3;
				address4Text.Text	    = person.Address4;
				address5Text.Text	    = person.Address5;
				phoneText.Text		    = person.Phone;
			}
		}

		/// <summary>
		/// property
		/// </summary>
		public override bool DisplayOnly
		{
			get
			{
				return base.DisplayOnly;
			}
			set
			{
				base.DisplayOnly = value;

				// The property is read back after the base set. This branch only disables; setting
				// false does not re-enable the inputs.
				if (DisplayOnly)
					disableControls();
			}
		}
		#endregion

		/// <summary>
		/// constructor
		/// </summary>
		public PersonThirdPartyTypeRenderer()
		{
			InitializeComponent();
		}

		/// <summary>
		/// disable controls
		/// </summary>
		private void disableControls()
		{
			//disable contact controls
			this.nameText.Enabled               = false;
			// Each input box and the title combo is disabled; the captions are left unchanged.
			this.phoneText.Enabled              = false;
			this.titleComboBox.Enabled          = false;
			this.referenceText.Enabled          = false;
			this.address1Text.Enabled           = false;
			this.address2Text.Enabled           = false;
			this.address3Text.Enabled           = false;
			this.address4Text.Enabled           = false;
			this.address5Text.Enabled           = false;
		}

		#region Component Designer generated code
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
			// The base class is disposed after the local container.
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			bool isAustralia    = Config.CMSConfigurationSettings.GetConfigBoolean("cms.australia.format", false);
			
			this.titleComboBox = new CMS.Ui.Util.TitleComboBox();
			this.address1Text = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.referenceText = new System.Windows.Forms.TextBox();
			this.referenceLabel = new System.Windows.Forms.Label();
			this.phoneText = new System.Windows.Forms.TextBox();
			this.address5Text = new System.Windows.Forms.TextBox();
			this.address4Text = new System.Windows.Forms.TextBox();
			this.address3Text = new System.Windows.Forms.TextBox();
			this.address2Text = new System.Windows.Forms.TextBox();
			this.nameText = new System.Windows.Forms.TextBox();
			this.phoneLabel = new System.Windows.Forms.Label();
			this.countryLabel = new System.Windows.Forms.Label();
			this.countyLabel = new System.Windows.Forms.Label();
			this.townLabel = new System.Windows.Forms.Label();
			this.streetLabel = new System.Windows.Forms.Label();
			this.firstNameLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// titleComboBox
			// 
			this.titleComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.titleComboBox.Location = new System.Drawing.Point(72, 31);
			this.titleComboBox.Name = "titleComboBox";
			this.titleComboBox.Size = new System.Drawing.Size(220, 21);
			this.titleComboBox.TabIndex = 1;
			this.titleComboBox.Title = "";
			// 
			// address1Text
			// 
			this.address1Text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.address1Text.Location = new System.Drawing.Point(72, 93);
			this.address1Text.Name = "address1Text";
			this.address1Text.Size = new System.Drawing.Size(220, 20);
			this.address1Text.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 93);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 21);
			this.label1.TabIndex = 96;
			this.label1.Text = "Address 1";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(0, 31);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(64, 21);
			this.titleLabel.TabIndex = 95;
			this.titleLabel.Text = "Title";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// referenceText
			// 
			this.referenceText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.referenceText.Location = new System.Drawing.Point(72, 0);
			this.referenceText.Name = "referenceText";
			this.referenceText.Size = new System.Drawing.Size(220, 20);
			this.referenceText.TabIndex = 0;
			// 
			// referenceLabel
			// 
			this.referenceLabel.Location = new System.Drawing.Point(0, 0);
			this.referenceLabel.Name = "referenceLabel";
			this.referenceLabel.Size = new System.Drawing.Size(64, 21);
			this.referenceLabel.TabIndex = 94;
			this.referenceLabel.Text = "Reference";
			this.referenceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// phoneText
			// 
			this.phoneText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.phoneText.Location = new System.Drawing.Point(72, 248);
			this.phoneText.Name = "phoneText";
			this.phoneText.Size = new System.Drawing.Size(220, 20);
			this.phoneText.TabIndex = 8;
			// 
			// address5Text
			// 
			this.address5Text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.address5Text.Location = new System.Drawing.Point(72, 217);
			this.address5Text.Name = "address5Text";
			this.address5Text.Size = new System.Drawing.Size(220, 20);
			this.address5Text.TabIndex = 7;
			// 
			// address4Text
			// 
			this.address4Text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.address4Text.Location = new System.Drawing.Point(72, 186);
			this.address4Text.Name = "address4Text";
			this.address4Text.Size = new System.Drawing.Size(220, 20);
			this.address4Text.TabIndex = 6;
			// 
			// address3Text
			// 
			this.address3Text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.address3Text.Location = new System.Drawing.Point(72, 155);
			this.address3Text.Name = "address3Text";
			this.address3Text.Size = new System.Drawing.Size(220, 20);
			this.address3Text.TabIndex = 5;
			// 
			// address2Text
			// 
			this.address2Text.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.address2Text.Location = new System.Drawing.Point(72, 124);
			this.address2Text.Name = "address2Text";
			this.address2Text.Size = new System.Drawing.Size(220, 20);
			this.address2Text.TabIndex = 4;
			// 
			// nameText
			// 
			this.nameText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.nameText.Location = new System.Drawing.Point(72, 62);
			this.nameText.Name = "nameText";
			this.nameText.Size = new System.Drawing.Size(220, 20);
			this.nameText.TabIndex = 2;
			// 
			// phoneLabel
			// 
			this.phoneLabel.Location = new System.Drawing.Point(0, 248);
			this.phoneLabel.Name = "phoneLabel";
			this.phoneLabel.Size = new System.Drawing.Size(64, 21);
			this.phoneLabel.TabIndex = 93;
			this.phoneLabel.Text = "Phone";
			this.phoneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// countryLabel
			// 
			this.countryLabel.Location = new System.Drawing.Point(0, 217);
			this.countryLabel.Name = "countryLabel";
			this.countryLabel.Size = new System.Drawing.Size(64, 21);
			this.countryLabel.TabIndex = 92;
			if(isAustralia) {
				this.countryLabel.Text = "Postcode";
			} else {
				this.countryLabel.Text = "Address 5";
			}
			this.countryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// countyLabel
			// 
			this.countyLabel.Location = new System.Drawing.Point(0, 186);
			this.countyLabel.Name = "countyLabel";
			this.countyLabel.Size = new System.Drawing.Size(64, 21);
			this.countyLabel.TabIndex = 91;
			if(isAustralia) {
				this.countyLabel.Text = "State";
			} else {
				this.countyLabel.Text = "Address 4";
			}
			this.countyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// townLabel
			// 
			this.townLabel.Location = new System.Drawing.Point(0, 155);
			this.townLabel.Name = "townLabel";
			this.townLabel.Size = new System.Drawing.Size(64, 21);
			this.townLabel.TabIndex = 90;
			if(isAustralia) {
				this.townLabel.Text = "SUBURB";
			} else {
				this.townLabel.Text = "Address 3";
			}
			this.townLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// streetLabel
			// 
			this.streetLabel.Location = new System.Drawing.Point(0, 124);
			this.streetLabel.Name = "streetLabel";
			this.streetLabel.Size = new System.Drawing.Size(64, 21);
			this.streetLabel.TabIndex = 89;
			this.streetLabel.Text = "Address 2";
			this.streetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// firstNameLabel
			// 
			this.firstNameLabel.Location = new System.Drawing.Point(0, 62);
			this.firstNameLabel.Name = "firstNameLabel";
			this.firstNameLabel.Size = new System.Drawing.Size(64, 21);
			this.firstNameLabel.TabIndex = 88;
			this.firstNameLabel.Text = "Name";
			this.firstNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PersonThirdPartyTypeRenderer
			// 
			this.Controls.Add(this.titleComboBox);
			this.Controls.Add(this.address1Text);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.referenceText);
			this.Controls.Add(this.referenceLabel);
			this.Controls.Add(this.phoneText);
			this.Controls.Add(this.address5Text);
			this.Controls.Add(this.address4Text);
			this.Controls.Add(this.address3Text);
			this.Controls.Add(this.address2Text);
			this.Controls.Add(this.nameText);
			this.Controls.Add(this.phoneLabel);
			this.Controls.Add(this.countryLabel);
			this.Controls.Add(this.countyLabel);
			this.Controls.Add(this.townLabel);
			this.Controls.Add(this.streetLabel);
			this.Controls.Add(this.firstNameLabel);
			this.Name = "PersonThirdPartyTypeRenderer";
			this.Size = new System.Drawing.Size(303, 284);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
