/*
 * Lets the user pick a CSV file of allocation rows, loads it with Aspose.Cells, looks up each
 * row's identifier through the accounting and business-core services, and keeps the resulting
 * allocation targets for the caller. A caller first picks a mode with ShowGeneralJournalMode,
 * SetOfficeReceiptMode or SetTrustToOfficeMode, which sets importSettings and the help text. It
 * calls SetContextJournal before importing when Account rows must be resolved. The Import button
 * reads the file into _allocationList and then calls CloseView. GetAllocationTargets later checks
 * that list against the mode's settings and either returns it or shows a warning and returns null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Cells;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Accounting.Properties;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views.DataImportView;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraEditors;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class AllocationImportView : BaseView
    {
        /// <summary>
        /// Filled by ReadAllocationCsv. GetAllocationTargets then removes invoice rows whose matter
        /// could not be found from this list.
        /// </summary>
        private List<FormattedAllocationTarget> _allocationList;
        /// <summary>
        /// Journal whose ID scopes the account search; while it is null, Account rows get no
        /// target, cost centre or division.
        /// </summary>
        private FormattedJournal _contextJournal;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SimpleButton importButton;
        private SimpleButton simpleButton2;
        private IContainer components;
        private SimpleButton showExampleButton;
        private ButtonEdit allocationCsvButtonEdit;
        /// <summary>
        /// Set only by the three mode methods. exampleButton_Click and GetAllocationTargets read
        /// it, so a mode must be chosen before they run.
        /// </summary>
        private AllocationImportSettings importSettings;
        private LabelControl labelControl3;

        /// <summary>
        /// Zero-based column positions in each CSV row. Row 0 is the header and is skipped when
        /// reading.
        /// </summary>
        private class Columns
        {
            public const int Type = 0;
            public const int Identifier = 1;
            public const int Amount = 2;
            public const int TaxCode = 3;
            public const int Tax = 4;
            public const int Description = 5;
            public const int CostCentreName = 6;
            public const int Division = 7;
        }

        [ServiceDependency] public IEntityTranslatorService TranslatorService { get; set; }
        [ServiceDependency] public IAccountingService AccountingService { get; set; }
        [ServiceDependency] public IAccountingClientService AccountingClientServices { get; set; }
        [ServiceDependency] public IBusinessCoreService BusinessCoreService { get; set; }
        public AllocationImportView()
        {
            InitializeComponent();
        }

        [SuppressMessage("ReSharper","InconsistentNaming")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllocationImportView));
            this.allocationCsvButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.importButton = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.showExampleButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationCsvButtonEdit.Properties)).BeginInit();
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
            this.labelControl1.Size = new System.Drawing.Size(85, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "CSV File Location:";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(25, 20);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(410, 21);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Import allocation from a CSV file with the following columns in order:";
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
            this.showExampleButton.Location = new System.Drawing.Point(25, 258);
            this.showExampleButton.Name = "showExampleButton";
            this.showExampleButton.Size = new System.Drawing.Size(75, 23);
            this.showExampleButton.TabIndex = 4;
            this.showExampleButton.Text = "Example...";
            this.showExampleButton.Click += new System.EventHandler(this.exampleButton_Click);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl3.Location = new System.Drawing.Point(25, 47);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(410, 121);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = resources.GetString("labelControl3.Text");
            // 
            // AllocationImportView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.simpleButton2);
            this.Controls.Add(this.showExampleButton);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.allocationCsvButtonEdit);
            this.MinimumSize = new System.Drawing.Size(469, 306);
            this.Name = "AllocationImportView";
            this.Size = new System.Drawing.Size(469, 306);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allocationCsvButtonEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Adds nothing to the base load behaviour.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public void SetContextJournal(FormattedJournal journal)
        {
            _contextJournal = journal;
        }

        /// <summary>
        /// Browses for a single existing .csv file and writes its full path into the editor.
        /// Cancelling the dialog leaves the current text unchanged.
        /// </summary>
        private void budgetCsvButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = "Comma Separated Text File (.csv)|*.csv",
                CheckFileExists = true,
                InitialDirectory = Environment.CurrentDirectory,
                Multiselect = false
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                allocationCsvButtonEdit.Text = openFileDialog.FileName;
            }
        }

        private void buttonEdit1_Validating(object sender, CancelEventArgs e)
        {
            // An empty box passes validation, so the user can leave the field without choosing a
            // file.
            if (string.IsNullOrWhiteSpace(allocationCsvButtonEdit.Text))
            {
                return;
            }
            if (!File.Exists(allocationCsvButtonEdit.Text))
            {
                // Cancelling the Validating event keeps focus in the editor until the path names
                // an existing file.
                e.Cancel = true;
            }
        }

        private void ReadAllocationCsv()
        {
            ReadAllocationCsv(allocationCsvButtonEdit.Text);
        }
       
        private void importButton_Click(object sender, EventArgs e)
        {
            // A missing file makes the click do nothing: no message is shown and the view stays
            // open.
            if (!File.Exists(allocationCsvButtonEdit.Text))
            {
                return;
            }
            ReadAllocationCsv(allocationCsvButtonEdit.Text);
            // The view closes after reading even when ReadAllocationCsv cleared the list because
            // of unknown types. In that case GetAllocationTargets later returns an empty list.
            CloseView();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            CloseView();
        }

        public void ShowGeneralJournalMode()
        {
            // General journal mode also rewrites the first help line, so that the type column
            // reads as Account.
            importSettings = new AllocationImportSettings(AllocationImportMode.GeneralJournal);
            UpdateLabelForAccounts();
        }

        public void SetOfficeReceiptMode()
        {
            importSettings = new AllocationImportSettings(AllocationImportMode.OfficeReceipt);
        }

        public void SetTrustToOfficeMode()
        {
            importSettings = new AllocationImportSettings(AllocationImportMode.TrustToOffice);
            // Replaces the whole help text, not just one line, with the three-column Invoice
            // layout used for trust-to-office imports.
            labelControl3.Text = "*\tType must be Invoice" + "\r\n" + "*\tIdentifier, i.e. the invoice number"
                + "\r\n" + "*\tAmount (without any currency symbol or thousand separator, exclusive of tax"
                    + "\r\n" + "*\tExtra columns are ignored";
            labelControl3.AutoSizeMode = LabelAutoSizeMode.Horizontal;
        }

        private void UpdateLabelForAccounts()
        {
            // Splitting on NewLine with RemoveEmptyEntries drops blank lines, so the rejoined text
            // loses any blank lines it had. It also needs at least one non-empty line for index 0
            // to exist.
            var lines = labelControl3.Text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            lines[0] = "*\tType must be Account";
            labelControl3.Text = string.Join(Environment.NewLine, lines);
        }

        private void exampleButton_Click(object sender, EventArgs e)
        {
            // GetTempFileName creates an empty temp file. Appending .xlsx gives a second, new
            // path, so the shell opens the example with the program registered for .xlsx.
            var tmpFilePath = Path.GetTempFileName() + ".xlsx";
            using (Stream targetStream = new FileStream(tmpFilePath, FileMode.Create))
            {
                // Writes the embedded example workbook that matches the current mode. If none of
                // the three modes matches, the .xlsx file stays empty.
                if ((importSettings.ImportMode == AllocationImportMode.GeneralJournal))
                {
                    targetStream.Write(Resources.JournalAllocation, 0, Resources.JournalAllocation.Length);
                }
                else if(importSettings.ImportMode == AllocationImportMode.OfficeReceipt)
                {
                    targetStream.Write(Resources.ReceiptAllocation, 0, Resources.ReceiptAllocation.Length);
                }
                else if (importSettings.ImportMode == AllocationImportMode.TrustToOffice)
                {
                    targetStream.Write(Resources.TrustToOfficeAllocation, 0, Resources.TrustToOfficeAllocation.Length);
                }
            }

            try
            {
                // Opens the file through its shell file association. If that fails, the message
                // gives the path so the user can open the file by hand.
                System.Diagnostics.Process.Start(tmpFilePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Cannot open the example file in Excel: {0}." +
                                              "\r\n\r\n" +
                                              "You can find this file here: {1}", ex.Message, tmpFilePath),
                    "IxmeVex", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public string Instructions
        {
            get { return labelControl2.Text; }
            set { labelControl2.Text = value; }
        }

        /// <summary>
        /// Returns an empty list when nothing was read, and null after showing a warning. Iterating
        /// over a ToList copy lets the loop remove entries from _allocationList while it walks the
        /// rows.
        /// </summary>
        public IList<FormattedAllocationTarget> GetAllocationTargets()
        {
            if (_allocationList == null ||
                _allocationList.Count == 0)
            {
                return new List<FormattedAllocationTarget>();
            }

            string matterNotFoundList = string.Empty;
            var matterNotFoundCounter = 0;
            int foundCounter = 0;
            // At most five missing invoice numbers are named. For example, with seven missing the
            // list holds five numbers, then ",..." is added once at the sixth, and the seventh
            // adds nothing.
            int matterNotFoundListLimit = 5;
            var unsupportedAllocationTypes = new List<AllocationTargetTypes>();
            foreach (var entryItem in _allocationList.ToList())
            {
                switch (entryItem.AllocationTargetType)
                {
                    case AllocationTargetTypes.Invoice:
                        {
                            // The import settings decide which target types this mode accepts. A
                            // type it rejects is recorded once and later blocks the whole import.
                            if (!importSettings.ImportReceipt)
                            {
                                if (!unsupportedAllocationTypes.Contains(entryItem.AllocationTargetType))
                                {
                                    unsupportedAllocationTypes.Add(entryItem.AllocationTargetType);
                                }
                                continue;
                            }

                            // Counts every accepted invoice row, whether found or not.
                            // FormatMessage compares this count with the missing count to tell
                            // "none found" apart from "some missing".
                            foundCounter++;
                            var formattedInvoice = (FormattedInvoice)entryItem.Target;
                            // An invoice number with no match in ReadAllocationCsv still gets a
                            // FormattedInvoice carrying only that number. This check therefore
                            // catches it and removes the row from the list.
                            if (entryItem.Target == null || formattedInvoice.Matter == null)
                            {
                                if (matterNotFoundCounter == matterNotFoundListLimit)
                                {
                                    matterNotFoundList += ",...";
                                }
                                if (matterNotFoundCounter < matterNotFoundListLimit)
                                {
                                    matterNotFoundList = string.Format("{0}{1}{2}",
                                        matterNotFoundList,
                                        string.IsNullOrEmpty(matterNotFoundList) ? "" : ", ",
                                        formattedInvoice.InvoiceNumber);
                                }

                                matterNotFoundCounter++;
                                _allocationList.Remove(entryItem);
                            }
                        }
                        break;
                    case AllocationTargetTypes.Account:
                        if (!importSettings.ImportAccounts)
                        {
                            if (!unsupportedAllocationTypes.Contains(entryItem.AllocationTargetType))
                            {
                                unsupportedAllocationTypes.Add(entryItem.AllocationTargetType);
                            }
                            continue;
                        }
                        break;
                    case AllocationTargetTypes.MatterDisbursement:
                        if (!importSettings.ImportTrustToOffice)
                        {
                            if (!unsupportedAllocationTypes.Contains(entryItem.AllocationTargetType))
                            {
                                unsupportedAllocationTypes.Add(entryItem.AllocationTargetType);
                            }
                            continue;
                        }
                        break;
                    // Any other type lands here and is always rejected, including WorkInProgress,
                    // which ReadAllocationCsv resolves to a matter.
                    default:
                        if (!unsupportedAllocationTypes.Contains(entryItem.AllocationTargetType))
                        {
                            unsupportedAllocationTypes.Add(entryItem.AllocationTargetType);
                        }
                        continue;
                }

            }

            var allocationTypeMsg = string.Empty;
            // A rejected-type message takes priority. Missing invoices are reported only when
            // every type was accepted.
            if (unsupportedAllocationTypes.Count > 0)
            {
                var allocationTypes = string.Join(", ", unsupportedAllocationTypes);
                allocationTypeMsg = "There has been one or more incompatible types found in the csv file, i.e. " + allocationTypes + " - please remove or correct these rows before importing.";
            }
            else if (matterNotFoundCounter > 0)
            {
                allocationTypeMsg = FormatMessage(foundCounter, matterNotFoundCounter, matterNotFoundList, "invoice");
            }

            if (!string.IsNullOrEmpty(allocationTypeMsg))
            {
                MessageBox.Show(ParentForm, allocationTypeMsg, "Import Allocations", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // The caller gets null rather than a partial list whenever a warning is shown.
                return null;
            }

            return _allocationList;
        }

        /// <summary>
        /// Example: totalCount 3, notFoundCount 1, list "A12" gives "There is 1 invoice not found
        /// in the csv file." followed by two line breaks and "Missing invoice: A12". When
        /// totalCount equals notFoundCount, the "None of the invoices" sentence is returned
        /// instead.
        /// </summary>
        private string FormatMessage(int totalCount, int notFoundCount, string allocationTypeMsg,
            string allocationType)
        {
            if (totalCount == notFoundCount)
            {
                return "None of the " + allocationType + "s in the csv file were found";
            }

            return string.Format("There {0} {1} {2}{3} not found in the csv file.{4}{4}Missing {2}{3}: {5}",
                notFoundCount == 1 ? "is" : "are", notFoundCount, allocationType, notFoundCount == 1 ? "" : "s", Environment.NewLine,
                allocationTypeMsg);
        }

        private void ReadAllocationCsv(string sourceCsv)
        {
            // Each read starts a fresh list, so importing again replaces the rows from any earlier
            // file.
            _allocationList = new List<FormattedAllocationTarget>();
            var unknownAllocationTypes = new List<string>();

            Workbook book = new Workbook(sourceCsv, new LoadOptions(LoadFormat.Csv));
            // A CSV loaded this way is expected to yield exactly one worksheet. Any other count is
            // treated as invalid input and throws.
            if (book.Worksheets.Count != 1)
            {              
                throw new InvalidDataException("Expecting a valid CSV file");
            }

            var taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            // Maps a tax code name to its definition ID. ToDictionary throws if two definitions
            // share a code name.
            var taxCodeDict = taxCodeDefinitions.ToDictionary(td => td.CodeName, td => td.TaxCodeDefinitionID);

            var worksheet = book.Worksheets[0];
            // Reading starts below the header row and stops at the first row whose type cell is
            // blank. Rows after a blank type row are never read.
            for (var row = 1; !string.IsNullOrWhiteSpace(worksheet.Cells[row, 0].StringValue); row++)
            {
                AllocationTargetTypes allocationType;
                // Matching ignores case, so "invoice" and "INVOICE" both parse. Unparsable types
                // are collected and the loop goes on, so every bad type can be reported together.
                if (!Enum.TryParse(worksheet.Cells[row, 0].StringValue, true, out allocationType))
                {
                    unknownAllocationTypes.Add(worksheet.Cells[row, 0].StringValue);
                    continue;
                }

                // The amount must parse as a decimal or the whole read throws. The tax is lenient:
                // an unparsable value leaves it at zero.
                var amount = decimal.Parse(worksheet.Cells[row, Columns.Amount].StringValue);

                decimal tax;
                decimal.TryParse(worksheet.Cells[row, Columns.Tax].StringValue, out tax);

                long taxCodeDefinitionID = 1;
                // TryGetValue sets the ID to 0 when the code is not found, so the default of 1 has
                // to be set again here. An unknown or blank tax code therefore maps to ID 1.
                if (!taxCodeDict.TryGetValue(worksheet.Cells[row, Columns.TaxCode].StringValue, out taxCodeDefinitionID))
                {
                    taxCodeDefinitionID = 1;
                }
    
                var identifier = worksheet.Cells[row, 1].StringValue;
                var description = worksheet.Cells[row, Columns.Description].StringValue;
                var costCentreName = worksheet.Cells[row, Columns.CostCentreName].StringValue;
                var divisionName = worksheet.Cells[row, Columns.Division].StringValue;
                var formattedAllocationTarget = new FormattedAllocationTarget
                {
                    AllocationTargetType = allocationType,
                    Description = description,
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions),
                    TaxComponentExpression = AccountingExpressions.Tax(taxCodeDefinitions)
                };

                if (allocationType == AllocationTargetTypes.MatterDisbursement ||
                    allocationType == AllocationTargetTypes.WorkInProgress)
                {
                    // Searches matters by matter number and keeps only the first result. If
                    // nothing is found, the target stays null.
                    var matter = BusinessCoreService.FindMattersByCriteriaSet(new MatterSearchCriteria() { MatterNumber = identifier }, new PageInfo(0, 1)).Results.FirstOrDefault();
                    if (matter != null)
                    {
                        formattedAllocationTarget.Target = new FormattedMatter(TranslatorService.Translate<Matter>(matter));
                    }
                }
                else if (allocationType == AllocationTargetTypes.Invoice)
                {
                    // The matter ID is copied from the invoice's nested matter onto the translated
                    // invoice.
                    var invoice = AccountingService.FindInvoicesByCriteria(new WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria() { InvoiceNumber = identifier }, new PageInfo(0, 1)).FirstOrDefault();
                    if (invoice != null)
                    {
                        var formattedInvoice = TranslatorService.Translate<FormattedInvoice>(invoice);
                        formattedInvoice.MatterID = invoice.Matter.Matter.MatterID;
                        formattedAllocationTarget.Target = formattedInvoice;
                    }
                    else
                    {
                        formattedAllocationTarget.Target = new FormattedInvoice
                        {
                            InvoiceNumber = identifier
                        };
                    }
                }
                else if (allocationType == AllocationTargetTypes.Account)
                {
                    // Account lookup, cost centre and division are skipped unless a context
                    // journal was set.
                    if (_contextJournal != null)
                    {
                        // The identifier is passed as search keywords within the journal, and the
                        // first account returned is used.
                        var account = AccountingService.FindAccounts(new AccountSearchCriteria { JournalID = _contextJournal.JournalID, Keywords = identifier }).FirstOrDefault();
                        
                        if (account != null)
                        {
                            formattedAllocationTarget.Target = new FormattedAccount(account);
                        }

                        if (!string.IsNullOrWhiteSpace(costCentreName))
                        {
                            // Cost centre names are matched exactly and are case-sensitive. When
                            // several share a name, the first one is used, and an unknown name
                            // leaves the cost centre unset.
                            var costCentres = AccountingService
                                .FindCostCentres(new CostCentreCriteria())
                                .ToLookup(cc => cc.Name, cc => new UICostCentre(cc));
                            if (costCentres.Contains(costCentreName))
                            {
                                formattedAllocationTarget.CostCentre = costCentres[costCentreName].First();
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(divisionName))
                        {
                            // Division names are compared without regard to case, and the first
                            // match supplies the division ID.
                            var division = (from d in AccountingService.FindAccountingDivisions().ToList()
                                            where d.Division.DivisionName.Equals(divisionName, StringComparison.OrdinalIgnoreCase)
                                            select d).FirstOrDefault();
                            
                            if (division != null)
                            {
                                formattedAllocationTarget.DivisionID = division.Division.DivisionID;
                            }
                        }
                    }
                }

                // Tax code, amount and tax are set for every row, whether or not a target was
                // resolved.
                formattedAllocationTarget.TaxCode = taxCodeDefinitionID;
                formattedAllocationTarget.EditAmount = amount;
                formattedAllocationTarget.Tax = tax;
                _allocationList.Add(formattedAllocationTarget);
            }

            // Any unknown type discards every row read. The user sees one warning listing the
            // unknown values.
            if (unknownAllocationTypes.Count > 0)
            {
                UnknownAllocationTypesMsg(unknownAllocationTypes);
                _allocationList.Clear();
            }
        }

        private void UnknownAllocationTypesMsg(List<string> unknownAllocationTypes)
        {
            // The count is taken after removing duplicates but before the list is cut down. For
            // example, seven distinct unknown types give "There are 7 unknown types", list the
            // first five, and add ",..." at the end.
            unknownAllocationTypes = unknownAllocationTypes.Distinct().ToList();
            var unknownAllocationTypesCount = unknownAllocationTypes.Count();
            if (unknownAllocationTypesCount > 5)
            {
                unknownAllocationTypes.RemoveRange(5, unknownAllocationTypesCount - 5);
            }

            var errorMessage = string.Format(
                "There {0} {1} unknown type{2} found in the csv file:{3}{3}{4}{5}{3}{3} Please correct and try again.",
                unknownAllocationTypesCount == 1 ? "is" : "are", unknownAllocationTypesCount, unknownAllocationTypesCount == 1 ? "" : "s",
                Environment.NewLine, string.Join(", ", unknownAllocationTypes),
                unknownAllocationTypesCount > 5 ? ",..." : "");
            MessageBox.Show(ParentForm, errorMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
