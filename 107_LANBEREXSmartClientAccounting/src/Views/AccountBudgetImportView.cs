/*
 * Lets the user generate a CSV budget template from a set of account budgets and read an edited
 * copy back into them. SetContext must be called first: it stores the first budget month and an
 * ordered copy of the budgets, and both the export and the import work on these. Export writes one
 * row per budget to a temporary file and opens it. Each row holds the division, cost centre and
 * account names, then twelve monthly values. Import reads a chosen CSV with Aspose.Cells and
 * matches each row to a budget by its three names. It overwrites that budget's twelve periods and
 * exposes the updated list through GetImportedBudgets once the view closes.
 */
using Aspose.Cells;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Common.Logging;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class AccountBudgetImportView : BaseView
    {
        /// <summary>
        /// Hides the inherited Log member so entries from this view are logged under
        /// AccountBudgetImportView.
        /// </summary>
        private new ILog Log = LogManager.GetLogger(typeof(AccountBudgetImportView));

        FormattedJournal _contextJournal;

        public AccountBudgetImportView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(System.EventArgs e)
        { 
            base.OnLoad(e);
        }

        public void SetContext(FormattedJournal journal, DateTime startPeriod, BindingList<FormattedAccountBudget> existingBudgets)
        {
            _contextJournal = journal;
            _startPeriod = startPeriod;
            // Ordering by account name sets the row order of exported templates. Because the
            // import takes the first match, it also decides which budget receives a row when
            // several have the same three names.
            _existingBudgets = existingBudgets.OrderBy(eb => eb.AccountName).Select(eb => eb.DeepClone()).ToList();
        }

        /// <summary>
        /// Only fills the path box; nothing is read until Import is pressed.
        /// </summary>
        private void budgetCsvButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Comma Separated Text File (.csv)|*.csv";
            openFileDialog.CheckFileExists = true;
            openFileDialog.InitialDirectory = Environment.CurrentDirectory;
            openFileDialog.Multiselect = false;

            var result = openFileDialog.ShowDialog();

            if (result == DialogResult.OK)
            {
                allocationCsvButtonEdit.Text = openFileDialog.FileName;
            }
        }

        private void buttonEdit1_Validating(object sender, CancelEventArgs e)
        {
            // Empty text passes. A path to a missing file sets Cancel, which keeps focus in the
            // editor until the path is corrected or cleared.
            if (String.IsNullOrWhiteSpace(allocationCsvButtonEdit.Text))
            {
                // allow it to be empty

                return;
            }

            if (!File.Exists(allocationCsvButtonEdit.Text))
            {
                e.Cancel = true;

                return;
            }
        }

        private void importButton_Click(object sender, EventArgs e)
        {
            // Checked again here because an empty path passes validation.
            if (!File.Exists(allocationCsvButtonEdit.Text))
            {
                return;
            }

            // An exception from reading or parsing is reported here, the view stays open and
            // resultData is left unset.
            try
            {
                // Rows are applied to _existingBudgets as they are read. If parsing fails part
                // way, rows before the failure keep their new values in that list and are included
                // in a later successful import.
                ReadAllocationCsv(allocationCsvButtonEdit.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Failed to import the CSV file: {ex.Message}", "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Error("Failed to import the budget CSV file", ex);

                return;
            }
            // Reached only when every row parsed; the whole list, matched rows or not, becomes the
            // result.
            resultData = _existingBudgets;

            CloseView();
        }

        /// <summary>
        /// Returns null when the view was closed by Cancel or no import has succeeded.
        /// </summary>
        public List<FormattedAccountBudget> GetImportedBudgets()
        {
            return resultData;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            CloseView();
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            // The .csv suffix lets Process.Start below open the file with the program registered
            // for CSV files.
            var fileName = Path.GetTempFileName() + ".csv";

            try
            {
                // The empty template copies only the identifying fields and the financial year
                // start, so no period values are carried into the file.
                if (useEmptyCheckEdit.Checked)
                {
                    ExportCSV(fileName, _existingBudgets.Select(eb => new FormattedAccountBudget
                    {
                        AccountID = eb.AccountID,
                        AccountName = eb.AccountName,

                        CostCentreID = eb.CostCentreID,
                        CostCentreName = eb.CostCentreName,

                        DivisionID = eb.DivisionID,
                        DivisionName = eb.DivisionName,

                        FinancialYearStart = eb.FinancialYearStart
                    }).ToList());
                }
                else if (useExistingCheckEdit.Checked)
                {
                    ExportCSV(fileName, _existingBudgets);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to create the export file", "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Error("Failed to create the budget export file", ex);

                return;
            }

            try
            {
                // Opens the file with its associated application; on failure the message gives the
                // path so the user can open it by hand.
                Process.Start(fileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Cannot open the export file: {ex.Message}.\r\n\r\nYou can find this file here: {fileName}", "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }
        }

        private void ExportCSV(string templateFileName, List<FormattedAccountBudget> budgets)
        {
            var csv = new System.Text.StringBuilder();

            // Month columns start at _startPeriod and run for twelve months; a July start gives
            // headers July through June. MMMM follows the current culture, and the import ignores
            // these headers because it reads periods by position.
            var header = $"Division,CostCentre,AccountName,{_startPeriod:MMMM},{_startPeriod.AddMonths(1):MMMM},{_startPeriod.AddMonths(2):MMMM},{_startPeriod.AddMonths(3):MMMM},{_startPeriod.AddMonths(4):MMMM},{_startPeriod.AddMonths(5):MMMM},{_startPeriod.AddMonths(6):MMMM},{_startPeriod.AddMonths(7):MMMM},{_startPeriod.AddMonths(8):MMMM},{_startPeriod.AddMonths(9):MMMM},{_startPeriod.AddMonths(10):MMMM},{_startPeriod.AddMonths(11):MMMM}";

            csv.AppendLine(header);

            budgets.ForEach(bd =>
            {
                // Fields are not quoted, so commas are removed from names; "Sales, North" is
                // written as "Sales North". ReadAllocationCsv strips commas from budget names the
                // same way before comparing, so an exported row still matches. A null period is
                // written as an empty field, which the import reads back as null.
                var entry = $"{bd.DivisionName.Replace(",", String.Empty)},{bd.CostCentreName.Replace(",", String.Empty)},{bd.AccountName.Replace(",", String.Empty)},{bd.Period1},{bd.Period2},{bd.Period3},{bd.Period4},{bd.Period5},{bd.Period6},{bd.Period7},{bd.Period8},{bd.Period9},{bd.Period10},{bd.Period11},{bd.Period12}";
                
                csv.AppendLine(entry);
            });

            File.WriteAllText(templateFileName, csv.ToString());
        }

        private void ReadAllocationCsv(String budgetCsv)
        {
            // A CSV load gives a single worksheet; any other count is treated as invalid input.
            Workbook wb = new Workbook(budgetCsv, new LoadOptions(LoadFormat.Csv));

            if (wb.Worksheets.Count != 1)
            {
                throw new InvalidDataException("Expecting a valid CSV file");
            }

            var sheet = wb.Worksheets[0];

            // Reading starts at row 0, so the header row is tried too; its names normally match no
            // budget, so it is logged and skipped. The loop stops at the first row with a blank
            // AccountName cell, and rows after it are never read.
            for (var rowNo = 0; !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.AccountName].StringValue); rowNo++)
            {
                var divisionName = sheet.Cells[rowNo, Columns.DivisionName].StringValue;
                var costCentreName = sheet.Cells[rowNo, Columns.CostCentreName].StringValue;
                var accountName = sheet.Cells[rowNo, Columns.AccountName].StringValue;
                
                // Only the budget names have commas stripped; the file's names are compared as
                // read, exactly and case sensitively. When several budgets match, the first in
                // account-name order is updated.
                var matchingBudget = _existingBudgets.Where(eb => eb.DivisionName.Replace(",", String.Empty) == divisionName && eb.CostCentreName.Replace(",", String.Empty) == costCentreName && eb.AccountName.Replace(",", String.Empty) == accountName).FirstOrDefault();

                if (matchingBudget == null)
                {
                    // Unmatched rows are logged and skipped rather than failing the import.
                    Log.Warn($"Could not find a budget using DivisionName: {divisionName}, CostCentreName: {costCentreName}, AccountName: {accountName}");

                    continue;
                }

                // A blank cell clears that period to null. Otherwise decimal.Parse uses the
                // current culture, and a FormatException aborts the import through the handler in
                // importButton_Click.
                matchingBudget.Period1 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period1].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period1].StringValue) : null;
                matchingBudget.Period2 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period2].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period2].StringValue) : null;
                matchingBudget.Period3 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period3].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period3].StringValue) : null;
                matchingBudget.Period4 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period4].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period4].StringValue) : null;
                matchingBudget.Period5 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period5].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period5].StringValue) : null;
                matchingBudget.Period6 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period6].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period6].StringValue) : null;
                matchingBudget.Period7 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period7].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period7].StringValue) : null;
                matchingBudget.Period8 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period8].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period8].StringValue) : null;
                matchingBudget.Period9 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period9].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period9].StringValue) : null;
                matchingBudget.Period10 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period10].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period10].StringValue) : null;
                matchingBudget.Period11 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period11].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period11].StringValue) : null;
                matchingBudget.Period12 = !String.IsNullOrWhiteSpace(sheet.Cells[rowNo, Columns.Period12].StringValue) ? decimal.Parse(sheet.Cells[rowNo, Columns.Period12].StringValue) : null;
            }
        }

        /// <summary>
        /// Zero-based column positions matching the layout ExportCSV writes: three name columns,
        /// then twelve periods in order.
        /// </summary>
        private class Columns
        {
            public const int DivisionName = 0;
            public const int CostCentreName = 1;
            public const int AccountName = 2;
            public const int Period1 = 3;
            public const int Period2 = 4;
            public const int Period3 = 5;
            public const int Period4 = 6;
            public const int Period5 = 7;
            public const int Period6 = 8;
            public const int Period7 = 9;
            public const int Period8 = 10;
            public const int Period9 = 11;
            public const int Period10 = 12;
            public const int Period11 = 13;
            public const int Period12 = 14;
        }

        /// <summary>
        /// Properties marked ServiceDependency are filled in by the CompositeUI object builder when
        /// the view is built into a WorkItem.
        /// </summary>
        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService TranslatorService { get; set; }
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        [ServiceDependency]
        public LANBEREX.SmartClient.Accounting.Interface.Services.IAccountingClientService AccountingClientServices { get; set; }
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        #region UI Generated

        #region Private Fields
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton importButton;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.SimpleButton showExampleButton;
        private DevExpress.XtraEditors.ButtonEdit allocationCsvButtonEdit;
        private DevExpress.XtraEditors.CheckEdit useExistingCheckEdit;
        private DevExpress.XtraEditors.CheckEdit useEmptyCheckEdit;
        /// <summary>
        /// _startPeriod and _existingBudgets are set by SetContext; resultData stays null until an
        /// import succeeds.
        /// </summary>
        DateTime _startPeriod;
        List<FormattedAccountBudget> _existingBudgets;
        List<FormattedAccountBudget> resultData;
        #endregion Private Fields

        #region UI Methods
        /// <summary>
        /// The two check edits share RadioGroupIndex 1, so checking one unchecks the other; "Use
        /// Shown Budget" starts checked, which decides what exportButton_Click writes.
        /// </summary>
        private void InitializeComponent()
        {
            this.allocationCsvButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.importButton = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.showExampleButton = new DevExpress.XtraEditors.SimpleButton();
            this.useExistingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.useEmptyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationCsvButtonEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useExistingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useEmptyCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // allocationCsvButtonEdit
            // 
            this.allocationCsvButtonEdit.Location = new System.Drawing.Point(25, 212);
            this.allocationCsvButtonEdit.Name = "allocationCsvButtonEdit";
            this.allocationCsvButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.allocationCsvButtonEdit.Size = new System.Drawing.Size(410, 20);
            this.allocationCsvButtonEdit.TabIndex = 0;
            this.allocationCsvButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.budgetCsvButtonEdit_ButtonClick);
            this.allocationCsvButtonEdit.Validating += new System.ComponentModel.CancelEventHandler(this.buttonEdit1_Validating);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(25, 193);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.labelControl1.Size = new System.Drawing.Size(87, 15);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "CSV File Location:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
            this.labelControl2.Location = new System.Drawing.Point(25, 20);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.labelControl2.Size = new System.Drawing.Size(410, 26);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Set the options as required and generate the CSV export template:";
            // 
            // importButton
            // 
            this.importButton.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.importButton.Appearance.Options.UseFont = true;
            this.importButton.Location = new System.Drawing.Point(279, 258);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 4;
            this.importButton.Text = "Import";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Location = new System.Drawing.Point(360, 258);
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(75, 23);
            this.simpleButton2.TabIndex = 4;
            this.simpleButton2.Text = "Cancel";
            this.simpleButton2.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // showExampleButton
            // 
            this.showExampleButton.Location = new System.Drawing.Point(319, 148);
            this.showExampleButton.Name = "showExampleButton";
            this.showExampleButton.Size = new System.Drawing.Size(116, 23);
            this.showExampleButton.TabIndex = 4;
            this.showExampleButton.Text = "Generate Template...";
            this.showExampleButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // useExistingCheckEdit
            // 
            this.useExistingCheckEdit.EditValue = true;
            this.useExistingCheckEdit.Location = new System.Drawing.Point(76, 92);
            this.useExistingCheckEdit.Name = "useExistingCheckEdit";
            this.useExistingCheckEdit.Properties.Caption = "Use Shown Budget";
            this.useExistingCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.useExistingCheckEdit.Properties.RadioGroupIndex = 1;
            this.useExistingCheckEdit.Size = new System.Drawing.Size(201, 19);
            this.useExistingCheckEdit.TabIndex = 5;
            // 
            // useEmptyCheckEdit
            // 
            this.useEmptyCheckEdit.Location = new System.Drawing.Point(76, 67);
            this.useEmptyCheckEdit.Name = "useEmptyCheckEdit";
            this.useEmptyCheckEdit.Properties.Caption = "Use Empty Template";
            this.useEmptyCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.useEmptyCheckEdit.Properties.RadioGroupIndex = 1;
            this.useEmptyCheckEdit.Size = new System.Drawing.Size(201, 19);
            this.useEmptyCheckEdit.TabIndex = 6;
            this.useEmptyCheckEdit.TabStop = false;
            // 
            // AccountBudgetImportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.useEmptyCheckEdit);
            this.Controls.Add(this.useExistingCheckEdit);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.showExampleButton);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.allocationCsvButtonEdit);
            this.MinimumSize = new System.Drawing.Size(469, 306);
            this.Name = "AccountBudgetImportView";
            this.Size = new System.Drawing.Size(469, 306);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationCsvButtonEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useExistingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useEmptyCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion UI Methods

        #endregion UI Generated
    }
}
