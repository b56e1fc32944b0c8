/*
 * Shows a modal dialog for naming one dropped or scanned document and choosing who it is for. The
 * caller sets DocumentName with a path, which fills the editable name, remembers the extension and
 * titles the window; it may also set DropLocation and AttentionOf. After OK the caller reads
 * DocumentName back, which adds the remembered extension when the typed name has none. In
 * drag-and-drop mode the user picker is disabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Ui.Util;
using CMS.Business.Localisation;
using CMS.Ui.Forms;
using CMS.Business.User;
using CMS.Ui.Preference;
using CMS.Business.Domain;

namespace CMS.Ui.Scanning.Wizard
{
	/// <summary>
	/// Summary description for SingleDocumentDropDialog.
	/// </summary>
	public class SingleDocumentDropDialog : Form
	{
		private Label briefNameLabel;
		private TextBox dropLocationText;
		private FileNameTextBox documentNameText;
		private Label label2;
		private Label attentionOfLabel;
        private Button cancelBtn;
        private Button okBtn;
        private UserComboBox userComboBox;

		/// <summary>
		/// Extension of the last value given to DocumentName, period included (for example ".pdf"),
		/// or empty when that value had no period.
		/// </summary>
		string documentExtension = "";
		bool dragAndDrop = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="isDragDrop"></param>
		public SingleDocumentDropDialog(bool isDragDrop)
		{
			// Stored before the initialise calls because CustomInitializeComponent reads it to
			// decide whether to disable the user picker.
			this.dragAndDrop = isDragDrop;

			//
			// Required for Designer support
			//
			InitializeComponent();
			CustomInitializeComponent();

			//
			// Setup Data
			//
			InitializeData();

			//
			// Set the tab to OK button
			//
			this.AcceptButton = okBtn;

			// With AcceptButton above, Enter triggers OK and Escape triggers Cancel.
			this.CancelButton = cancelBtn;
		}

        public bool MultiSelectUsers
        {
            set
            {
                this.userComboBox.MultiSelect = value;
            }
        }

		public string DocumentName
		{
			get
			{
				// Example: with documentExtension ".pdf", a typed "summary" returns "summary.pdf",
				// while "summary.txt" already has an extension and is returned unchanged.
				string filename = documentNameText.Text.Trim();
				System.Text.StringBuilder newFilename = new System.Text.StringBuilder();

				newFilename.Append(filename);

				string ext = this.GetExtension(filename);
				if(ext.Length == 0)
				{
					newFilename.Append(documentExtension);
				}
			
				return newFilename.ToString();
			}
			set
			{
				// The greedy pattern removes everything up to the last backslash, so
				// "C:\scans\report.pdf" becomes "report.pdf"; the extension on the next line is
				// taken from the full value.
				documentNameText.Text = System.Text.RegularExpressions.Regex.Replace(value, @"^.*\\", "");			// Chop off directory (if any)
				this.documentExtension = this.GetExtension(value);						// Get the extension if any
				Text = DomainManager.Instance.Domain + " - " +System.IO.Path.GetFileName(value);
				int periodIndex = documentNameText.Text.IndexOf('.');
				// For "report.pdf" the first period is at index 6, so six characters are selected;
				// with no period the whole name is.
				documentNameText.SelectionLength = periodIndex >= 0 ? periodIndex : documentNameText.Text.Length;
			}
		}

		public string DropLocation
		{
			set
			{
				dropLocationText.Text = value;
			}
		}

		public List<IUserInfo> AttentionOf
		{
            get
            {
                return this.userComboBox.SelectedUsers;
            }
			set
			{
                this.userComboBox.SelectedUsers = value;
			}	
		}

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
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleDocumentDropDialog));
            this.briefNameLabel = new System.Windows.Forms.Label();
            this.dropLocationText = new System.Windows.Forms.TextBox();
            this.documentNameText = new CMS.Ui.Util.FileNameTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.attentionOfLabel = new System.Windows.Forms.Label();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.userComboBox = new CMS.Ui.Forms.UserComboBox(false);
            this.SuspendLayout();

			// briefNameLabel
			this.briefNameLabel.Location = new System.Drawing.Point(5, 49);
			this.briefNameLabel.Name = "briefNameLabel";
			this.briefNameLabel.Size = new System.Drawing.Size(75, 20);
			this.briefNameLabel.TabIndex = 3;
			this.briefNameLabel.Text = "Drop Location";
			this.briefNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			// dropLocationText
			this.dropLocationText.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.dropLocationText.Location = new System.Drawing.Point(87, 49);
			this.dropLocationText.Name = "dropLocationText";
			this.dropLocationText.ReadOnly = true;
			this.dropLocationText.Size = new System.Drawing.Size(346, 20);
			this.dropLocationText.TabIndex = 7;
			
			// documentNameText
			this.documentNameText.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.documentNameText.Location = new System.Drawing.Point(87, 17);
			this.documentNameText.MaxLength = 145;
			this.documentNameText.Name = "documentNameText";
			this.documentNameText.Size = new System.Drawing.Size(346, 20);
			this.documentNameText.TabIndex = 12;			
			
			// label2
			this.label2.Location = new System.Drawing.Point(5, 17);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(75, 20);
			this.label2.TabIndex = 11;
			this.label2.Text = "Filename";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			// attentionOfLabel
			this.attentionOfLabel.Location = new System.Drawing.Point(5, 76);
			this.attentionOfLabel.Name = "attentionOfLabel";
			this.attentionOfLabel.Size = new System.Drawing.Size(75, 20);
			this.attentionOfLabel.TabIndex = 13;
			this.attentionOfLabel.Text = "Attention Of";
			this.attentionOfLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			// cancelBtn
			this.cancelBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelBtn.Location = new System.Drawing.Point(358, 114);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(75, 21);
			this.cancelBtn.TabIndex = 15;
			this.cancelBtn.Text = "Cancel";

			// okBtn
			this.okBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okBtn.Location = new System.Drawing.Point(275, 114);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(75, 21);
			this.okBtn.TabIndex = 14;
			this.okBtn.Text = "OK";

			// userCombobox
			this.userComboBox.Location = new System.Drawing.Point(87, 76);
			this.userComboBox.MultiSelect = false;
			this.userComboBox.Name = "userComboBox";
			this.userComboBox.ReadOnly = false;
			this.userComboBox.SelectedUser = null;
            this.userComboBox.SelectedUsers = null;
			this.userComboBox.Size = new System.Drawing.Size(345, 20);
			this.userComboBox.TabIndex = 16;

			// SingleDocumentDropDialog
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(444, 157);
			this.Controls.Add(this.userComboBox);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.attentionOfLabel);
			this.Controls.Add(this.documentNameText);
			this.Controls.Add(this.dropLocationText);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.briefNameLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = Forms.Properties.Resources.App;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1000, 1000);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(100, 100);
			this.Name = "SingleDocumentDropDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	
		/// <summary>
		/// Disables the user picker when the dialog was opened for a drag-and-drop.
		/// </summary>
		private void CustomInitializeComponent()
		{
			// if drag and drop
			if (this.dragAndDrop)
			{
				this.userComboBox.Enabled = false;	// User Combo box should be disabled
			}
		}

		private void InitializeData()
		{

			Cursor.Current = Cursors.WaitCursor;
            // Shows a wait cursor while the user picker loads its data, then restores the default.
            this.userComboBox.InitializeData(true);
            Cursor.Current = Cursors.Default;


			// default buttons
			this.okBtn.Click += new EventHandler(this.okBtn_Click);
			this.cancelBtn.Click += new EventHandler(this.cancel_Click);

			// set the tab sequence
			this.documentNameText.TabIndex = 0;
			// These indexes replace the designer's, so Tab moves through name, location, OK and
			// Cancel in that order.
			this.dropLocationText.TabIndex = 1;
			this.okBtn.TabIndex = 2;
			this.cancelBtn.TabIndex = 3;
		}

		
		/// <summary>
		/// Occurs when the okBtn gets Clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void okBtn_Click(object sender, EventArgs e)
		{   
			// With ShowDialog the caller receives OK and can then read DocumentName and
			// AttentionOf.
			this.DialogResult = DialogResult.OK;
			this.Close();			
		}

		/// <summary>
		/// If cancel gets clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		private string GetExtension(string filename)
		{
			int periodIndex = filename.LastIndexOf(".");

			if (periodIndex == -1)
			{
				return "";
			}
			
			// Takes from the last period to the end, period included: "a.b.pdf" gives ".pdf".
			return filename.Substring(periodIndex, filename.Length - periodIndex);
		}
	}
}
