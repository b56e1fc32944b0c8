/*
 * Modal dialog for entering a folder name, with a caller-supplied title and prefilled text capped
 * at 50 characters. Save sets DialogResult.OK and copies the text into FolderName. Cancel sets
 * DialogResult.Cancel and leaves FolderName empty.
 */
using CMS.Ui.Forms.Properties;
using System;
using System.Windows.Forms;

namespace CMS.Ui.Brief
{
    public partial class BriefFolderCreationForm : Form
    {
        private string _folderName = string.Empty;
        private string _formName = string.Empty;
        public string FolderName
        {
            get
            {
                return _folderName;
            }
        }

        public BriefFolderCreationForm (string folderName, string formName)
        {
            _formName = formName;
            InitializeComponent();
            // Runs after InitializeComponent because it configures the text box and button control
            // that call creates.
            CustomInitializeComponent();
            _txtBox.Text = folderName;
        }

        private void CustomInitializeComponent()
        {
            this.Text = _formName;
            _txtBox.MaxLength = 50;
            System.Windows.Forms.Button btnSave = _buttonControl.GetButton2();
            btnSave.Text = "Save";
            btnSave.Visible = true;
            btnSave.Click += BtnSave_Click;

            System.Windows.Forms.Button btnCancel = _buttonControl.GetButton3();
            btnCancel.Text = "Cancel";
            btnCancel.Click += BtnCancel_Click;
            btnCancel.Visible = true;
            _buttonControl.BorderStyle = BorderStyle.None;
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            _folderName = _txtBox.Text;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
