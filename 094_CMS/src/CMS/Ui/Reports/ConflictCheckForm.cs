/*
 * Dialog that gathers names for a conflict check: either one name typed into the text box, or a
 * list read from column A of a spreadsheet together with an output directory. OnMultiSelectClick
 * stores selectedNames, selectedFile and outputDir only after both the file and the folder have
 * been chosen, and then disables the text box. SelectedNames picks its source by whether
 * selectedFile is set.
 */
using System;
using System.Windows.Forms;
using CMS.Ui.Controls.Dialog;
using CMS.Business.Util;
using System.Collections.Generic;
using Aspose.Cells;
using CMS.Business.Domain;

namespace CMS.Ui.Reports
{
    public partial class ConflictCheckForm : CMSTitleForm
    {
        private string outputDir = string.Empty;
        private string selectedFile = string.Empty;
        private List<string> selectedNames = new List<string>();

        public string OutputDir
        { 
            get
            {
                return this.outputDir;
            }
        }

        public List<string> SelectedNames 
        { 
            get
            {
                // Without a spreadsheet the result is a single-item list holding the text box
                // contents, which is an empty string if nothing was typed.
                if (string.IsNullOrEmpty(selectedFile))
                    return new List<string>() { txtName.Text };
                else
                    return this.selectedNames;
            }
        }

        public ConflictCheckForm()
        {
            InitializeComponent();

            Button oOk = this.buttonControl.GetButton2();
            oOk.Visible = true;
            oOk.Click += new EventHandler(OnOKClick);
            oOk.Text = "OK";

            Button oCancel = this.buttonControl.GetButton3();
            oCancel.Visible = true;
            oCancel.Text = "Cancel";
            oCancel.Click += new EventHandler(OnCancelClick);

            this.btnMultiSelect.Click += new EventHandler(OnMultiSelectClick);
        }

        private void OnMultiSelectClick(object sender, EventArgs e)
        {
            // MultiSelect
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Select List";
            dialog.Multiselect = false;
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.Filter = "Excel Files|*.xls;*.xlsx;*.xlsm";

            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            string file = dialog.FileName;

            // Set Workbook
            AsposeLicenceHelper.SetLicences();
            var oWorkbook = new Workbook(file);

            // Get first worksheet.
            Worksheet oWorksheet = oWorkbook.Worksheets[0];

            List<string> names = new List<string>();
            
            // Reading stops at the first empty cell in column A, so with Smith, Jones, an empty
            // cell and then Brown, only Smith and Jones are taken.
            for (int i=0; i < oWorksheet.Cells.Rows.Count; i++)
            {
                string name = oWorksheet.Cells[i,0].StringValue;

                if (string.IsNullOrEmpty(name))
                    break;

                names.Add(name);
            }

            // An empty first cell yields no names, so the user is warned and any earlier selection
            // is kept.
            if (names.Count == 0)
            {
                MessageBox.Show("No names were found in Column A of the selected file", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (var oFolderDlg = new FolderBrowserDialog())
            {
                oFolderDlg.Description = "Select Output Directory";

                // Cancelling the folder choice also drops the chosen spreadsheet, because nothing
                // has been stored yet.
                if (oFolderDlg.ShowDialog() != DialogResult.OK)
                    return;

                this.outputDir = oFolderDlg.SelectedPath;
            }

            // The typed name is cleared and locked, so once a file is set the spreadsheet list is
            // the only source of names.
            txtName.Text = string.Empty;
            txtName.Enabled = false;
            
            this.selectedNames = names;
            this.selectedFile = file;
            lblSelectedFile.Text = this.selectedFile;
            lblOutputDir.Text = "Output to: " + this.outputDir;
        }

        private void OnOKClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
