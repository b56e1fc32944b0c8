/*
 * Modal dialog that lets the user rename a dropped document while keeping its file extension. The
 * caller sets DocumentName, which fills the text box, remembers the original extension and shows
 * the file name in the title. After OK, the caller reads DocumentName back; it re-appends the
 * remembered extension when the user typed none. OK refuses a blank name and keeps the dialog
 * open.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Localisation;
using CMS.Business.Domain;

namespace CMS.Ui.Scanning.Wizard
{
    public class RenameDropDocumentNameDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private CMS.Ui.Util.FileNameTextBox documentNameTxt;
        /// <summary>
        /// Example: setting "report.pdf" stores ".pdf". If the user then types "summary", the
        /// getter returns "summary.pdf"; "summary.docx" is returned as typed.
        /// </summary>
        public string DocumentName
        {
            get
            {
                StringBuilder nameBuilder = new StringBuilder();
                nameBuilder.Append(this.documentNameTxt.Text);

                string extension = GetExtension(this.documentNameTxt.Text.Trim());

                if (extension.Length == 0)
                {
                    nameBuilder.Append(this.documentExtension);
                }

                return nameBuilder.ToString();
            }
            set
            {
                this.documentNameTxt.Text = value;
                this.documentExtension = GetExtension(value);
                this.Text = DomainManager.Instance.Domain + " - Rename Document (" + System.IO.Path.GetFileName(value) + ")";
            }
        }
        /// <summary>
        /// Extension captured by the DocumentName setter, and used when the edited name has none.
        /// </summary>
        private string documentExtension = "";
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public RenameDropDocumentNameDialog()
        {
            //
            // Required for Windows Form Designer support
            //			
            this.InitializeComponent();
            // Enter runs okBtn_Click with its blank-name check, and Escape runs the cancel
            // handler. The buttons exist only after InitializeComponent, so these assignments must
            // come after it.
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RenameDropDocumentNameDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.documentNameTxt = new CMS.Ui.Util.FileNameTextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 19);
            this.label1.TabIndex = 3;
            this.label1.Text = "Document Name";
            // 
            // okBtn
            // 
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okBtn.Location = new System.Drawing.Point(346, 40);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 21);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "&OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Location = new System.Drawing.Point(429, 40);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 21);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "&Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.button1_Click);
            // 
            // documentNameTxt
            // 
            this.documentNameTxt.Location = new System.Drawing.Point(99, 8);
            this.documentNameTxt.MaxLength = 145;
            this.documentNameTxt.Name = "documentNameTxt";
            this.documentNameTxt.Size = new System.Drawing.Size(405, 20);
            this.documentNameTxt.TabIndex = 1;
            this.documentNameTxt.Text = "";
            // 
            // RenameDropDocumentNameDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(514, 80);
            this.Controls.Add(this.documentNameTxt);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenameDropDocumentNameDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// A name of only whitespace counts as blank. The dialog then stays open and DialogResult
        /// is left unchanged.
        /// </summary>
        private void okBtn_Click(object sender, System.EventArgs e)
        {
            if (this.documentNameTxt.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, Local.Instance.GetText(500037), Local.Instance.GetText(500019, DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Returns everything from the last dot to the end, dot included: "a.b.tif" gives ".tif",
        /// "name." gives ".", and a name with no dot gives an empty string.
        /// </summary>
        private string GetExtension(string filename)
        {
            int index = filename.LastIndexOf(".");
            if (index == -1)
            {
                return "";
            }
            else
            {
                return filename.Substring(index, filename.Length - index);
            }
        }
    }
}
