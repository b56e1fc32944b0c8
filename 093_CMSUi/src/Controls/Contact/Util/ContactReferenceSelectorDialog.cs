/*
 * Small modal dialog that asks the user for a contact reference string. The caller can preset the
 * text and the cancel caption, then shows the dialog. If it returns DialogResult.OK, the caller
 * reads the trimmed text back through ContactReference.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CMS.Ui.Controls.Contact.Util
{
	public class ContactReferenceSelectorDialog : System.Windows.Forms.Form
	{
		#region Constructor
		public ContactReferenceSelectorDialog()
		{
			InitializeComponent();

			// Set after InitializeComponent so that Enter runs the OK check and Escape cancels,
			// using buttons that exist by then.
			this.AcceptButton = okBtn;
			this.CancelButton = cancelBtn;
			CancelText = "&Cancel";
			ContactReference = "";
		}
		#endregion

		#region Public Properties
		public string CancelText
		{
			set
			{
				cancelBtn.Text = value;
			}
		}

		public string ContactReference
		{
			get
			{
				// Leading and trailing spaces are dropped, so " AB12 " comes back as "AB12".
				return this.contactReferenceText.Text.Trim();
			}
			set
			{
				this.contactReferenceText.Text = value;
				// Selecting all of the text means that typing replaces a preset value instead of
				// appending to it.
				this.contactReferenceText.SelectAll();
			}
		}

		public bool ReadOnly
		{
			get
			{
				return(this.readOnly);
			}
			set
			{
				// Only records the flag and, when it is set to true, collapses the text selection
				// to nothing.
				this.readOnly = value;
				if(this.readOnly)
				{
					this.contactReferenceText.SelectionLength = 0;
				}
			}
		}
		#endregion

		#region Protected Methods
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
		#endregion

		#region Private
		private void InitializeComponent()
		{
			this.briefNameLabel = new System.Windows.Forms.Label();
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.contactReferenceText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// briefNameLabel
			// 
			this.briefNameLabel.Location = new System.Drawing.Point(6, 10);
			this.briefNameLabel.Name = "briefNameLabel";
			this.briefNameLabel.Size = new System.Drawing.Size(104, 19);
			this.briefNameLabel.TabIndex = 3;
			this.briefNameLabel.Text = "Contact Reference:";
			// 
			// okBtn
			// 
			this.okBtn.Location = new System.Drawing.Point(199, 36);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(45, 22);
			this.okBtn.TabIndex = 2;
			this.okBtn.Text = "&OK";
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Location = new System.Drawing.Point(253, 36);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(59, 22);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "&Cancel";
			this.cancelBtn.Click += new System.EventHandler(this.cancel_Click);
			// 
			// contactReferenceText
			// 
			this.contactReferenceText.Location = new System.Drawing.Point(110, 8);
			this.contactReferenceText.Name = "contactReferenceText";
			this.contactReferenceText.Size = new System.Drawing.Size(202, 20);
			this.contactReferenceText.TabIndex = 1;
			this.contactReferenceText.Text = "";
			// 
			// ContactReferenceSelectorDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(317, 63);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
										  this.contactReferenceText,
										  this.cancelBtn,
										  this.okBtn,
										  this.briefNameLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContactReferenceSelectorDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "CMS - Contact - Reference";
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handling
		private void okBtn_Click(object sender, System.EventArgs e)
		{
			// Input made only of whitespace trims to length 0 and is rejected like an empty box,
			// which keeps the dialog open.
			if(this.contactReferenceText.Text.Trim().Length == 0)
			{
				MessageBox.Show(this,
								"A Contact Reference must be entered to continue.",
								"CMS - Contact - Reference", 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Information);
			}
			else
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}
		
		private void cancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();	
		}
		#endregion

		#region Private Data
		bool readOnly = false;
		#endregion
		
		

		#region Private
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private System.Windows.Forms.Label briefNameLabel;
		private System.Windows.Forms.TextBox contactReferenceText;
		#endregion
	}	
}
