/*
 * A fixed-size rename dialog that splits a file name into a base name and an extension box, which
 * can be hidden. The DocumentName setter splits the value with System.IO.Path and remembers it,
 * and the getter rejoins the trimmed parts. OK first requires a non-blank base name, then
 * ValidateText offers to replace characters listed in ArchiveConstants.DISSALLOW with underscores
 * before closing with OK. With ForceDifferentName on, OK stays disabled until a key press makes
 * the name differ from the remembered one.
 */
using CMS.Business.Domain;
using CMS.Business.Doc;
using CMS.Ui.Forms;
using CMS.Ui.Timesheet;
using CMS.Ui.Util;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Text;

namespace CMS.Ui.Controls.Archive.Util
{
	/// <summary>
	/// Summary description for RenameDocumentNameSelectorDialog.
	/// </summary>
	public class RenameDocumentNameSelectorDialog :
        AutoTimesheetForm,
        ITimeTrackOrphan,
        ITimeTrackSource
	{
		/// <summary>
		/// Setting true disables OK until a key press makes the name differ from originalFilename.
		/// </summary>
		public bool ForceDifferentName
		{
			get { return forceDifferentName; }
			set
			{
				forceDifferentName = value;
				okBtn.Enabled = !value;
			}
		}

		/// <summary>
		/// When false, the extension box and its label are hidden, but the extension text is still
		/// appended in DocumentName.
		/// </summary>
		public bool AllowExtensionChange
		{
			get { return allowExtensionChanged; }
            set 
            { 
                allowExtensionChanged = value;
                label2.Visible = fileNameExtensionText.Visible = value;
            }
		}

		public string DocumentName
		{
			get 
			{
				StringBuilder buffer = new StringBuilder();

				buffer.Append(this.documentNameTxt.Text.Trim());
                buffer.Append(this.fileNameExtensionText.Text.Trim());

                return buffer.ToString().Trim();
			}
			set 
			{
				originalFilename = value;

                // For "Report.v2.docx" this gives "Report.v2" and ".docx", since only the last dot
                // splits.
                this.documentNameTxt.Text = System.IO.Path.GetFileNameWithoutExtension(value);
                this.fileNameExtensionText.Text = System.IO.Path.GetExtension(value);

                // The title shows only the file-name part, so "C:\docs\a.txt" shows "a.txt".
                this.Text = string.Format("{0} - Rename '{1}'",
                    DomainManager.Instance.Domain, System.IO.Path.GetFileName(value));
			}
		}

		#region Member Elements
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button okBtn;
		private System.Windows.Forms.Button cancelBtn;
		private CMS.Ui.Util.FileNameTextBox documentNameTxt;
		private System.Windows.Forms.Label label2;
		private CMS.Ui.Util.FileNameTextBox fileNameExtensionText;

		/// <summary>
		/// Holds the exact value last given to DocumentName, and is compared case-sensitively in
		/// OnNameChanged.
		/// </summary>
		private string originalFilename = string.Empty;

		private bool forceDifferentName = false;
        private bool allowExtensionChanged = true;
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constructor
		public RenameDocumentNameSelectorDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            CustomInitializeComponent();
		}
		#endregion

        private void CustomInitializeComponent()
        {
            this.fileNameExtensionText.KeyUp += new KeyEventHandler(OnNameChanged);
            this.documentNameTxt.KeyUp += new KeyEventHandler(OnNameChanged);

            this.AcceptButton = this.okBtn;
            this.CancelButton = this.cancelBtn;
        }

		#region Dispose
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

			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenameDocumentNameSelectorDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.documentNameTxt = new CMS.Ui.Util.FileNameTextBox();
            this.fileNameExtensionText = new CMS.Ui.Util.FileNameTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 19);
            this.label1.TabIndex = 3;
            this.label1.Text = "Document name: ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okBtn.Location = new System.Drawing.Point(333, 40);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 21);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "&OK";
            this.okBtn.Click += new System.EventHandler(this.OnAcceptClick);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point(416, 40);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 21);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // documentNameTxt
            // 
            this.documentNameTxt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.documentNameTxt.Location = new System.Drawing.Point(99, 8);
            this.documentNameTxt.MaxLength = CMS.Business.Doc.DocumentHelper.MAX_NAME_LENGTH;
            this.documentNameTxt.Name = "documentNameTxt";
            this.documentNameTxt.Size = new System.Drawing.Size(392, 20);
            this.documentNameTxt.TabIndex = 0;
            this.documentNameTxt.Text = "";
            // 
            // fileNameExtensionText
            // 
            this.fileNameExtensionText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fileNameExtensionText.Location = new System.Drawing.Point(99, 40);
            this.fileNameExtensionText.MaxLength = 5;
            this.fileNameExtensionText.Name = "fileNameExtensionText";
            this.fileNameExtensionText.Size = new System.Drawing.Size(117, 20);
            this.fileNameExtensionText.TabIndex = 1;
            this.fileNameExtensionText.Text = "";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 19);
            this.label2.TabIndex = 5;
            this.label2.Text = "Extension: ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // RenameDocumentNameSelectorDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(498, 88);
            this.Controls.Add(this.fileNameExtensionText);
            this.Controls.Add(this.documentNameTxt);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = CMS.Ui.Forms.Properties.Resources.App;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameDocumentNameSelectorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CMS - Document Name";
            this.ResumeLayout(false);

        }
		#endregion

        #region Event delegates

        private void OnAcceptClick(object sender, EventArgs e)
        {
            if (this.documentNameTxt.Text.Trim().Length == 0)
            {
                MessageBox.Show(this,
                                "A document name must be entered to continue.",
                                this.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }
            else
            {
                // ValidateText may rewrite the base name; when it returns false, the dialog stays
                // open.
                if (!ValidateText())
                {
                    return;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }


        /// <summary>
        /// Returns true at once when no character is disallowed; otherwise it builds a copy with
        /// each disallowed character turned into '_', so if ':' were listed, "a:b" would become
        /// "a_b". It returns true only if the user accepts that copy.
        /// </summary>
        private bool ValidateText()
        {
            // Each character is turned into a one-character string and compared against the
            // entries of DISSALLOW.
            if (this.documentNameTxt.Text.ToCharArray().Any(c => CMS.Archive.ArchiveConstants.DISSALLOW.Contains($"{c}"))) {
                string newValue = new string(documentNameTxt.Text.ToCharArray().Select(c => (CMS.Archive.ArchiveConstants.DISSALLOW.Any(d => d == $"{c}") ? '_' : c)).ToArray());
                // Choosing OK writes the replaced name into the box; Cancel falls through to
                // return false and keeps the typed text.
                if (newValue.Trim().Length > 0) {
                    if (MessageBox.Show("Filename contains invalid characters."
                        + System.Environment.NewLine
                        + "With these characters removed the name will be:"
                        + System.Environment.NewLine
                        + newValue + "."
                        + this.fileNameExtensionText.Text
                        , "Invalid filename"
                        , MessageBoxButtons.OKCancel
                        , MessageBoxIcon.Warning)
                        == DialogResult.OK) {
                        documentNameTxt.Text = newValue;
                        return true;
                    }
                }
                // Shown when the replaced name would be blank.
                if (newValue.Trim().Length == 0) {
                    MessageBox.Show("After removing illegal characters the filename is blank.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }
            return true;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnNameChanged(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // OK is enabled unless forcing is on and the combined name equals originalFilename
            // under a case-sensitive compare.
            okBtn.Enabled = (!forceDifferentName || (string.Compare(DocumentName, originalFilename, false) != 0));
        }

        #endregion

        #region helper methods
        /// <summary>
        /// Returns everything from the last dot onward, so "a.b.txt" gives ".txt"; a name with no
        /// dot gives an empty string.
        /// </summary>
        private string GetExtension(string filename) {
            int pos = filename.LastIndexOf(".");
            if (pos == -1) {
                return "";
            }
            else {
                return filename.Substring(pos, filename.Length - pos);
            }
        }
        #endregion

    }

}
