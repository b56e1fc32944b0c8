/*
 * Collects the settings for importing bank transactions from a file: a reader chosen from those
 * registered in the root work item, the file path, a start date and, for readers whose files carry
 * no account codes, a target journal and cash account. When the file or the reader changes, the
 * view parses the file with that reader and reads the account number and bank code of the first
 * transaction. It then picks the first journal holding a matching account and flags a mismatch
 * against the selected account. The host can seed the controls with LoadConfig. After the view
 * closes, the host reads Cancelled and GetConfig, and GetConfig serialises the choices only when
 * OK passed validation.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Common.Logging;
using DevExpress.Data.Mask;
using DevExpress.Utils;
using DevExpress.Utils.ToolTip;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPartAttribute]
    public class FileBasedBankTransactionReaderView : BaseView
    {
        /// <summary>
        /// Filled in through ServiceDependency injection. GetLastImportedTo is called with null on
        /// load and with the selected account ID whenever the account is checked.
        /// </summary>
        [ServiceDependency]
        public IBankFeedService BankFeedService
        {
            get;
            set;
        }
        /// <summary>
        /// Converts each journal returned by AccountingService into the domain Journal that
        /// FormattedJournal wraps.
        /// </summary>
        [ServiceDependency]
        public LANBEREX.Infrastructure.Interface.Services.IEntityTranslatorService TranslatorService
        {
            get;
            set;
        }
        /// <summary>
        /// Supplies the journal list and, during the mismatch check, the stored bank details of the
        /// selected account.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }
        private static readonly ILog Log = LogManager.GetLogger<FileBasedBankTransactionReaderView>();
        /// <summary>
        /// Cache behind FileReaders: null until first read, after which the list found at that
        /// moment is kept for the life of the view.
        /// </summary>
        IList<IBankTransactionFileReader> _fileReaders;
        /// <summary>
        /// Starts true, so a view closed any way other than a validated OK counts as cancelled;
        /// only ImportButton_Click sets it false.
        /// </summary>
        private bool cancelRequested = true;

        public FileBasedBankTransactionReaderView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Restores the controls from a serialised FileBasedBankTransactionConfig. The reader is
        /// set before the variable editors because BankFormatCombo_EditValueChanged fills those
        /// editors with the reader's defaults, and setting the saved values afterwards lets them
        /// win. A reader ID that matches no registered reader leaves the format combo empty. Any
        /// exception is caught and ignored, so controls set before the failure keep their new
        /// values.
        /// </summary>
        public void LoadConfig(string config)
        {
            try
            {
                var readerConfig = SerializationUtils.GetObject<FileBasedBankTransactionConfig>(config);
                if (readerConfig != null)
                {
                    bankFileLocationComboBox.Text = readerConfig.FilePath;
                    bankFormatComboBox.EditValue = FileReaders.FirstOrDefault(fr => fr.Id == readerConfig.ReaderID);
                    sideBySideReconciliationCheckEdit.Checked = readerConfig.SideBySideReconciliation == true;
                    decimalVariableEdit.EditValue = readerConfig.DecimalVariable;
                    dateVariableEdit.EditValue = readerConfig.DateVariable;
                    // Runs after every field is restored, so the file is parsed with the restored
                    // reader and path.
                    AutoPopulateJournalAndAccountWithMatchingAccountDetails();
                    DisplayWarningIfAccountDetailsDontMatch();
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns null when the view was cancelled or no reader is chosen; otherwise it serialises
        /// the current choices. Journal and account stay null when their combos are empty, which
        /// ValidateChildren allows while those combos are hidden. A null decimal variable becomes 0
        /// through Convert.ToDecimal.
        /// </summary>
        public string GetConfig()
        {
            if (cancelRequested)
            {
                return null;
            }
            var bankFileReader = bankFormatComboBox.EditValue as IBankTransactionFileReader;
            if (bankFileReader == null)
            {
                return null;
            }
            long? accountId = null;
            long? journalId = null;
            if (accountComboBox.EditValue != null)
            {
                accountId = ((FormattedAccount)accountComboBox.EditValue).AccountID;
            }
            if (journalComboBox.EditValue != null)
            {
                journalId = ((FormattedJournal)journalComboBox.EditValue).JournalID;
            }

            return SerializationUtils.GetString(
                new FileBasedBankTransactionConfig
                {
                    ReaderID = bankFileReader.Id,
                    FromDate = importFromDateEdit.DateTime,
                    AccountID = accountId,
                    JournalID = journalId,
                    SideBySideReconciliation = sideBySideReconciliationCheckEdit.Checked,
                    FilePath = bankFileLocationComboBox.Text,
                    DecimalVariable = Convert.ToDecimal(decimalVariableEdit.EditValue),
                    DateVariable = dateVariableEdit.DateTime
                }
            );
        }

        /// <summary>
        /// True until OK is pressed and validation passes.
        /// </summary>
        public bool Cancelled
        {
            get { return this.cancelRequested; }
        }

        /// <summary>
        /// Clears every error first, which also removes the parse and account-mismatch warnings,
        /// then adds its own checks on top of the base validation. The mismatch is not re-checked
        /// here, so it does not block OK.
        /// </summary>
        public override bool ValidateChildren()
        {
            this.ErrorProvider.ClearErrors();
            var result = base.ValidateChildren();
            if (!File.Exists(this.bankFileLocationComboBox.Text))
            {
                this.ErrorProvider.SetError(this.bankFileLocationComboBox, "File does not exist");
                result = false;
            }
            if (bankFormatComboBox.EditValue == null)
            {
                this.ErrorProvider.SetError(this.bankFormatComboBox, "Select a valid reader");
                result = false;
            }
            // Journal and account are required only while their layout items are shown, which
            // BankFormatCombo_EditValueChanged does for readers without account codes. Only the
            // account item's visibility is tested because both items are always given the same
            // value.
            if (this.importIntoAccountComboBox.Visibility == LayoutVisibility.Always)
            {
                if (journalComboBox.EditValue == null)
                {
                    this.ErrorProvider.SetError(this.journalComboBox, "Select a valid journal");
                    result = false;
                }

                if (accountComboBox.EditValue == null)
                {
                    this.ErrorProvider.SetError(this.accountComboBox, "Select a valid account");
                    result = false;
                }
            }

            return result;
        }

        /// <summary>
        /// Binds the reader list and selects the first reader when none was chosen yet, for example
        /// by LoadConfig. That selection fires BankFormatCombo_EditValueChanged.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            fileReadersBindingSource.DataSource = FileReaders;
            this.bankFormatComboBox.EditValue = this.bankFormatComboBox.EditValue ?? FileReaders.FirstOrDefault();
            // The form stays disabled until the service calls finish. If the background task
            // faults, the error is logged and shown, and the form is enabled again.
            this.Enabled = false;
            // These locals are written on the pool thread and read only in the continuation, which
            // starts after the task has ended.
            DateTime? importFrom = null;
            List<FormattedJournal> journalList = null;
            // The continuation is scheduled on the synchronisation context captured here, so it
            // can touch controls; this relies on OnLoad running on the UI thread.
            Task.Factory.StartNew(() =>
                {
                    // Called with null rather than an account ID.
                    // DisplayWarningIfAccountDetailsDontMatch later replaces this date with the
                    // one for the selected account.
                    importFrom = BankFeedService.GetLastImportedTo(null);
                    journalList = GetJournalDataSource();
                })
                .ContinueWith(
                    (a) =>
                    {
                        if (a.IsFaulted)
                        {
                            Log.Error("Cannot load the last import date or the journals.", a.Exception);
                            MessageBox.Show(this, "Cannot load the last import date or the journals.");
                            this.Enabled = true;
                            return;
                        }
                        // With no previous import, the date editor keeps its current value.
                        if (importFrom.HasValue)
                        {
                            importFromDateEdit.DateTime = importFrom.Value;
                        }
                        journalBindingSource.DataSource = journalList;
                        this.Enabled = true;
                    },
                    System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
        }
        /// <summary>
        /// Every IBankTransactionFileReader among the root work item's items, found on first use
        /// and then cached in _fileReaders, so readers added later are not listed.
        /// </summary>
        IList<IBankTransactionFileReader> FileReaders
        {
            get
            {
                if (_fileReaders == null)
                {
                    _fileReaders = WorkItem.RootWorkItem.Items.FindByType<IBankTransactionFileReader>().ToList();
                }
                return _fileReaders;
            }
        }
        /// <summary>
        /// A new path re-parses the file, but only once a reader is chosen, since there is nothing
        /// to parse with before that.
        /// </summary>
        private void BankFileLocation_EditValueChanged(object sender, EventArgs e)
        {
            if (this.bankFormatComboBox.EditValue != null)
            {
                AutoPopulateJournalAndAccountWithMatchingAccountDetails();
                DisplayWarningIfAccountDetailsDontMatch();
            }
        }
        /// <summary>
        /// A cleared selection is ignored and the previous layout stays in place.
        /// </summary>
        private void BankFormatCombo_EditValueChanged(object sender, EventArgs e)
        {
            var bankTransactionFileReader = bankFormatComboBox.EditValue as IBankTransactionFileReader;
            if (bankTransactionFileReader == null)
            {
                return;
            }
            // Readers whose files carry account codes need no target journal or account, so both
            // items are hidden; for other readers both are shown.
            importIntoAccountComboBox.Visibility = importIntoJournalLayoutControlItem.Visibility =
                    !bankTransactionFileReader.HasAccountCodes ? LayoutVisibility.Always : LayoutVisibility.Never;
            AutoPopulateJournalAndAccountWithMatchingAccountDetails();
            DisplayWarningIfAccountDetailsDontMatch();
            if (bankTransactionFileReader.Variables == null || bankTransactionFileReader.Variables.Length == 0)
            {
                decimalVariableLayoutControlItem.Visibility = LayoutVisibility.Never;
                dateVariableLayoutControlItem.Visibility = LayoutVisibility.Never;
            }
            else
            {
                // Only the first variable with a decimal default and the first with a DateTime
                // default get an editor; any others are ignored. Each change of reader overwrites
                // these editors with that reader's defaults.
                if (bankTransactionFileReader.Variables.Any(v => v.DefaultValue is decimal))
                {
                    decimalVariableLayoutControlItem.Visibility = LayoutVisibility.Always;
                    decimalVariableLayoutControlItem.Text = bankTransactionFileReader.Variables.FirstOrDefault(v => v.DefaultValue is decimal).LabelText;
                    decimalVariableEdit.EditValue = bankTransactionFileReader.Variables.FirstOrDefault(v => v.DefaultValue is decimal).DefaultValue;
                }
                else
                {
                    decimalVariableLayoutControlItem.Visibility = LayoutVisibility.Never;
                }
                if (bankTransactionFileReader.Variables.Any(v => v.DefaultValue is DateTime))
                {
                    dateVariableLayoutControlItem.Visibility = LayoutVisibility.Always;
                    dateVariableLayoutControlItem.Text = bankTransactionFileReader.Variables.FirstOrDefault(v => v.DefaultValue is DateTime).LabelText;
                    dateVariableEdit.EditValue = bankTransactionFileReader.Variables.FirstOrDefault(v => v.DefaultValue is DateTime).DefaultValue;
                }
                else
                {
                    dateVariableLayoutControlItem.Visibility = LayoutVisibility.Never;
                }
            }
        }
        /// <summary>
        /// Parses the file, then scans journals fetched fresh from AccountingService for the first
        /// one that has an account whose bank account number and branch equal the file's. Setting
        /// journalComboBox fires JournalComboBoxEdited, which rebinds the accounts and selects the
        /// default one. This method then rebinds again and overrides that choice with the matching
        /// account. When no journal matches, nothing changes.
        /// </summary>
        private void AutoPopulateJournalAndAccountWithMatchingAccountDetails()
        {
            var (accountNumber, bankCode) = GetAccountDetailsFromUserForm();
            var formattedJournal = GetJournalDataSource().FirstOrDefault(formattedJournal => formattedJournal.JournalAccounts.Any(ja => ja.Account.BankAccountNumber == accountNumber && ja.Account.BankBranch == bankCode));
            if (formattedJournal == null)
            {
                return;
            }
            journalComboBox.EditValue = formattedJournal;
            var formattedAccounts = GetAccountDataSourceBasedOnJournal(formattedJournal);
            accountBindingSource.DataSource = formattedAccounts;
            // Only cash accounts are listed, so if the matching journal account is not a cash
            // account, this loop selects nothing.
            foreach (var formattedAccount in formattedAccounts)
            {
                if (formattedAccount.BankAccountNumber == accountNumber && formattedAccount.BankBranch == bankCode)
                {
                    this.accountComboBox.EditValue = formattedAccount;
                    return;
                }
            }
        }
        /// <summary>
        /// Runs the reader over the whole file on every call and returns the account number and
        /// bank code of the first transaction. Both values are empty when no reader or path is set,
        /// or when parsing fails or the data does not fit the reader. On failure an error is also
        /// shown on the format combo. DisplayWarningIfAccountDetailsDontMatch treats an empty
        /// account number as nothing to compare.
        /// </summary>
        private (string accountNumber, string bankCode) GetAccountDetailsFromUserForm()
        {
            var fileReader = this.bankFormatComboBox.EditValue as IBankTransactionFileReader;
            if (fileReader == null || this.bankFileLocationComboBox.EditValue == null)
            {
                return (string.Empty, string.Empty);
            }
            var importArgs = new BankFeedGetTransactionsArgs { FilePath = this.bankFileLocationComboBox.EditValue.ToString() };
            try
            {
                var importedTransactions = fileReader.GetTransactions(importArgs);
                // The data is rejected when there are no transactions, when a reader that expects
                // account codes found none on any row, or when every row's date is
                // DateTime.MinValue. For example, a file of three rows all dated MinValue is
                // rejected even if their account numbers are filled in.
                if (!importedTransactions.Any()
                    || (fileReader.HasAccountCodes && importedTransactions.All(t => string.IsNullOrEmpty(t.AccountNumber))
                    || importedTransactions.All(t => t.Date == DateTime.MinValue)))
                {
                    // Input File data doesn't match the specified reader.  Throw our generic exception
                    throw new InvalidOperationException();
                }
                var accountNumber = importedTransactions.FirstOrDefault()?.AccountNumber ?? string.Empty;
                var bankCode = importedTransactions.FirstOrDefault()?.BankCode ?? string.Empty;
                // Success clears every error on the view, not only the one on the format combo.
                this.ErrorProvider.ClearErrors();
                return (accountNumber, bankCode);
            }
            catch(Exception ex)
            {
                Log.Error("Cannot parse the specified file with the selected reader.", ex);
                this.ErrorProvider.SetError(this.bankFormatComboBox, "Cannot parse the specified file with the selected reader.");
                return (string.Empty, string.Empty);
            }
        }
        private void JournalComboBox_EditValueChanged(object sender, EventArgs e)
        {
            JournalComboBoxEdited();
        }
        /// <summary>
        /// Binds the journal's cash accounts and selects a default one if any account is default,
        /// otherwise the first; with no cash accounts the selection becomes null.
        /// </summary>
        private void JournalComboBoxEdited()
        {
            var formattedJournal = this.journalComboBox.EditValue as FormattedJournal;
            if (formattedJournal == null)
            {
                return;
            }
            accountBindingSource.DataSource = GetAccountDataSourceBasedOnJournal(formattedJournal);
            var trustAccount = accountBindingSource.Cast<FormattedAccount>()
                .OrderByDescending(ac => ac.IsDefault)
                .FirstOrDefault();
            this.accountComboBox.EditValue = trustAccount;
            DisplayWarningIfAccountDetailsDontMatch();
        }

        private void BankAccountLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            DisplayWarningIfAccountDetailsDontMatch();
        }
        /// <summary>
        /// Needs both an account and a reader. It re-parses the file and skips the check when no
        /// account number was read. The file's bank code is compared with the account's BankBSB.
        /// Whether or not they match, the import-from date then moves to the selected account's
        /// last import when the service has one.
        /// </summary>
        private void DisplayWarningIfAccountDetailsDontMatch()
        {
            if (this.accountComboBox.EditValue == null || !(this.bankFormatComboBox.EditValue is IBankTransactionFileReader))
            {
                return;
            }
            var (accountNumber, bankCode) = GetAccountDetailsFromUserForm();
            if (accountNumber == string.Empty)
            {
                return;
            }
            var selectedAccountID = ((FormattedAccount)this.accountComboBox.EditValue).AccountID;
            var accountSummary = AccountingService.GetAccount(selectedAccountID);
            if (accountNumber != accountSummary.Account.BankAccountNumber || bankCode != accountSummary.Account.BankBSB)
            {
                this.ErrorProvider.SetError(this.accountComboBox, "The account details being imported don't match the account details selected.");
            }
            else
            {
                // Clears all errors, including parse or validation errors on other controls.
                this.ErrorProvider.ClearErrors();
            }
            var lastImportedTo = BankFeedService.GetLastImportedTo(selectedAccountID);
            if (lastImportedTo.HasValue)
            {
                importFromDateEdit.DateTime = lastImportedTo.Value;
            }
        }
        /// <summary>
        /// Offers only cash accounts, with default accounts first. OrderByDescending is stable, so
        /// accounts that tie keep the journal's order.
        /// </summary>
        private List<FormattedAccount> GetAccountDataSourceBasedOnJournal(FormattedJournal formattedJournal)
        {
            return formattedJournal.GetAccounts(AccountType.Cash)
                .Select(a => new FormattedAccount(a))
                .OrderByDescending(ac=>ac.IsDefault)
                .ToList();
        }

        /// <summary>
        /// Calls the service on every use, so each file or reader change fetches and translates the
        /// whole journal list again.
        /// </summary>
        private List<FormattedJournal> GetJournalDataSource()
        {
            return AccountingService.FindJournals(null)
                .Select(
                    ja =>
                        new
                        FormattedJournal(TranslatorService.Translate<LANBEREX.Infrastructure.Domain.Journal>(ja))).ToList();
        }

        /// <summary>
        /// Writing the chosen path into the text fires BankFileLocation_EditValueChanged, which
        /// re-parses the file. Cancelling the dialog leaves the path unchanged.
        /// </summary>
        private void AllocationCsvButtonEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "All Files (*.*)|*.*";
                dialog.CheckFileExists = true;
                dialog.InitialDirectory = Environment.CurrentDirectory;
                dialog.Multiselect = false;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.bankFileLocationComboBox.Text = dialog.FileName;
                }
            }
        }
        private void ImportButton_Click(object sender, EventArgs e)
        {
            // The flag is cleared only once validation passes. If validation fails the view stays
            // open, and Cancelled still reports true.
            if (this.ValidateChildren())
            {
                this.cancelRequested = false;
                this.CloseView();
            }
        }

        /// <summary>
        /// Cancelled then reports true, so GetConfig returns null after this close.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.cancelRequested = true;
            this.CloseView();
        }
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the binding sources created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            this.importButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.bankFileLocationComboBox = new DevExpress.XtraEditors.ButtonEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.dateVariableEdit = new DevExpress.XtraEditors.DateEdit();
            this.decimalVariableEdit = new DevExpress.XtraEditors.TextEdit();
            this.accountComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.importFromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.bankFormatComboBox = new DevExpress.XtraEditors.LookUpEdit();
            this.fileReadersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.bankFileFormatComboControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.fromDateLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.importIntoJournalLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.importIntoAccountComboBox = new DevExpress.XtraLayout.LayoutControlItem();
            this.bankFileLocationLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.decimalVariableLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.dateVariableLayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
            this.sideBySideReconcilationSource = new System.Windows.Forms.BindingSource(this.components);
            this.sideBySideReconciliationCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFileLocationComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateVariableEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateVariableEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalVariableEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFromDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFromDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFormatComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileReadersBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFileFormatComboControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importIntoJournalLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.importIntoAccountComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFileLocationLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalVariableLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateVariableLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideReconcilationSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideReconciliationCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(276, 313);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(75, 23);
            this.importButton.TabIndex = 6;
            this.importButton.Text = "OK";
            this.importButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(357, 313);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(22, 19);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(410, 48);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "Select the bank file format you would like to import, then locate the file.\r\n\r\nI" +
    "f the format you want does not appear in the list, please contact us for assistan" +
    "ce.";
            // 
            // bankFileLocationComboBox
            // 
            this.bankFileLocationComboBox.Location = new System.Drawing.Point(12, 54);
            this.bankFileLocationComboBox.Name = "bankFileLocationComboBox";
            this.bankFileLocationComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bankFileLocationComboBox.Size = new System.Drawing.Size(357, 20);
            this.bankFileLocationComboBox.StyleController = this.layoutControl1;
            this.bankFileLocationComboBox.TabIndex = 4;
            this.bankFileLocationComboBox.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.AllocationCsvButtonEdit_ButtonClick);
            this.bankFileLocationComboBox.EditValueChanged += new System.EventHandler(this.BankFileLocation_EditValueChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.dateVariableEdit);
            this.layoutControl1.Controls.Add(this.decimalVariableEdit);
            this.layoutControl1.Controls.Add(this.bankFileLocationComboBox);
            this.layoutControl1.Controls.Add(this.accountComboBox);
            this.layoutControl1.Controls.Add(this.journalComboBox);
            this.layoutControl1.Controls.Add(this.importFromDateEdit);
            this.layoutControl1.Controls.Add(this.bankFormatComboBox);
            this.layoutControl1.Location = new System.Drawing.Point(9, 67);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(272, 216, 1170, 400);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(381, 237);
            this.layoutControl1.TabIndex = 16;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // dateVariableEdit
            // 
            this.dateVariableEdit.EditValue = null;
            this.dateVariableEdit.Location = new System.Drawing.Point(187, 200);
            this.dateVariableEdit.Name = "dateVariableEdit";
            this.dateVariableEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateVariableEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateVariableEdit.Size = new System.Drawing.Size(182, 20);
            this.dateVariableEdit.StyleController = this.layoutControl1;
            this.dateVariableEdit.TabIndex = 6;
            // 
            // decimalVariableEdit
            // 
            this.decimalVariableEdit.Location = new System.Drawing.Point(187, 174);
            this.decimalVariableEdit.Name = "decimalVariableEdit";
            this.decimalVariableEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.decimalVariableEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.decimalVariableEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.decimalVariableEdit.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.NumericMaskManager));
            this.decimalVariableEdit.Properties.MaskSettings.Set("mask", "p2");
            this.decimalVariableEdit.Size = new System.Drawing.Size(182, 20);
            this.decimalVariableEdit.StyleController = this.layoutControl1;
            this.decimalVariableEdit.TabIndex = 5;
            // 
            // accountComboBox
            // 
            this.accountComboBox.Location = new System.Drawing.Point(187, 148);
            this.accountComboBox.Name = "accountComboBox";
            this.accountComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.accountComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("AccountName", "Account Name", 72, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.accountComboBox.Properties.DataSource = this.accountBindingSource;
            this.accountComboBox.Properties.DisplayMember = "AccountName";
            this.accountComboBox.Properties.NullText = "";
            this.accountComboBox.Properties.ShowFooter = false;
            this.accountComboBox.Properties.ShowHeader = false;
            this.accountComboBox.Size = new System.Drawing.Size(182, 20);
            this.accountComboBox.StyleController = this.layoutControl1;
            this.accountComboBox.TabIndex = 3;
            this.accountComboBox.EditValueChanged += new System.EventHandler(this.BankAccountLookUpEdit_EditValueChanged);
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedAccount);
            // 
            // journalComboBox
            // 
            this.journalComboBox.Location = new System.Drawing.Point(187, 122);
            this.journalComboBox.Name = "journalComboBox";
            this.journalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.journalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 150, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalTypeName", "JournalTypeName", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.journalComboBox.Properties.DataSource = this.journalBindingSource;
            this.journalComboBox.Properties.DisplayMember = "JournalName";
            this.journalComboBox.Properties.NullText = "";
            this.journalComboBox.Properties.ShowFooter = false;
            this.journalComboBox.Properties.ShowHeader = false;
            this.journalComboBox.Size = new System.Drawing.Size(182, 20);
            this.journalComboBox.StyleController = this.layoutControl1;
            this.journalComboBox.TabIndex = 1;
            this.journalComboBox.EditValueChanged += new System.EventHandler(this.JournalComboBox_EditValueChanged);
            // 
            // journalBindingSource
            // 
            this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
            // 
            // importFromDateEdit
            // 
            this.importFromDateEdit.EditValue = null;
            this.importFromDateEdit.Location = new System.Drawing.Point(12, 96);
            this.importFromDateEdit.Name = "importFromDateEdit";
            this.importFromDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.importFromDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.importFromDateEdit.Size = new System.Drawing.Size(357, 20);
            this.importFromDateEdit.StyleController = this.layoutControl1;
            toolTipTitleItem1.Text = "Only Dated On or After";
            toolTipItem1.LeftIndent = 6;
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.importFromDateEdit.SuperTip = superToolTip1;
            this.importFromDateEdit.TabIndex = 1;
            // 
            // bankFormatComboBox
            // 
            this.bankFormatComboBox.Location = new System.Drawing.Point(12, 12);
            this.bankFormatComboBox.Name = "bankFormatComboBox";
            this.bankFormatComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.bankFormatComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", "Name", 25, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Country", "Country", 25, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description", 50, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
            this.bankFormatComboBox.Properties.DataSource = this.fileReadersBindingSource;
            this.bankFormatComboBox.Properties.DisplayMember = "Name";
            this.bankFormatComboBox.Properties.NullText = "[Select Bank File Format]";
            this.bankFormatComboBox.Size = new System.Drawing.Size(357, 20);
            this.bankFormatComboBox.StyleController = this.layoutControl1;
            this.bankFormatComboBox.TabIndex = 2;
            this.bankFormatComboBox.EditValueChanged += new System.EventHandler(this.BankFormatCombo_EditValueChanged);
            // 
            // fileReadersBindingSource
            // 
            this.fileReadersBindingSource.DataSource = typeof(LANBEREX.Accounting.Interface.Services.IBankTransactionFileReader);
            // 
            // Root
            // 
            this.Root.AllowCustomizeChildren = false;
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.bankFileFormatComboControlItem,
            this.fromDateLayoutControlItem,
            this.importIntoJournalLayoutControlItem,
            this.importIntoAccountComboBox,
            this.bankFileLocationLabel,
            this.decimalVariableLayoutControlItem,
            this.dateVariableLayoutControlItem});
            this.Root.Name = "Root";
            this.Root.ShowInCustomizationForm = false;
            this.Root.Size = new System.Drawing.Size(381, 237);
            this.Root.TextVisible = false;
            // 
            // bankFileFormatComboControlItem
            // 
            this.bankFileFormatComboControlItem.Control = this.bankFormatComboBox;
            this.bankFileFormatComboControlItem.Location = new System.Drawing.Point(0, 0);
            this.bankFileFormatComboControlItem.Name = "bankFileFormatComboControlItem";
            this.bankFileFormatComboControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.bankFileFormatComboControlItem.Size = new System.Drawing.Size(361, 26);
            this.bankFileFormatComboControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.bankFileFormatComboControlItem.TextVisible = false;
            // 
            // fromDateLayoutControlItem
            // 
            this.fromDateLayoutControlItem.Control = this.importFromDateEdit;
            this.fromDateLayoutControlItem.Location = new System.Drawing.Point(0, 68);
            this.fromDateLayoutControlItem.Name = "fromDateLayoutControlItem";
            this.fromDateLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.fromDateLayoutControlItem.Size = new System.Drawing.Size(361, 42);
            this.fromDateLayoutControlItem.Text = "Only Dated On or After:";
            this.fromDateLayoutControlItem.TextLocation = DevExpress.Utils.Locations.Left;
            this.fromDateLayoutControlItem.TextSize = new System.Drawing.Size(163, 13);
            // 
            // importIntoJournalLayoutControlItem
            // 
            this.importIntoJournalLayoutControlItem.Control = this.journalComboBox;
            this.importIntoJournalLayoutControlItem.Location = new System.Drawing.Point(0, 110);
            this.importIntoJournalLayoutControlItem.Name = "importIntoJournalLayoutControlItem";
            this.importIntoJournalLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.importIntoJournalLayoutControlItem.Size = new System.Drawing.Size(361, 26);
            this.importIntoJournalLayoutControlItem.Text = "Import into Journal:";
            this.importIntoJournalLayoutControlItem.TextSize = new System.Drawing.Size(163, 13);
            this.importIntoJournalLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // importIntoAccountComboBox
            // 
            this.importIntoAccountComboBox.Control = this.accountComboBox;
            this.importIntoAccountComboBox.Location = new System.Drawing.Point(0, 136);
            this.importIntoAccountComboBox.Name = "importIntoAccountLayoutControlItem";
            this.importIntoAccountComboBox.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.importIntoAccountComboBox.Size = new System.Drawing.Size(361, 26);
            this.importIntoAccountComboBox.Text = "Import into Account:";
            this.importIntoAccountComboBox.TextSize = new System.Drawing.Size(163, 13);
            this.importIntoAccountComboBox.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // bankFileLocationLabel
            // 
            this.bankFileLocationLabel.Control = this.bankFileLocationComboBox;
            this.bankFileLocationLabel.Location = new System.Drawing.Point(0, 26);
            this.bankFileLocationLabel.Name = "bankFileLocationComboBox";
            this.bankFileLocationLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.bankFileLocationLabel.Size = new System.Drawing.Size(361, 42);
            this.bankFileLocationLabel.Text = "Bank File Location:";
            this.bankFileLocationLabel.TextLocation = DevExpress.Utils.Locations.Left;
            this.bankFileLocationLabel.TextSize = new System.Drawing.Size(163, 13);
            // 
            // decimalVariableLayoutControlItem
            // 
            this.decimalVariableLayoutControlItem.Control = this.decimalVariableEdit;
            this.decimalVariableLayoutControlItem.Location = new System.Drawing.Point(0, 162);
            this.decimalVariableLayoutControlItem.Name = "decimalVariableLayoutControlItem";
            this.decimalVariableLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.decimalVariableLayoutControlItem.Size = new System.Drawing.Size(361, 26);
            this.decimalVariableLayoutControlItem.TextSize = new System.Drawing.Size(163, 13);
            this.decimalVariableLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // dateVariableLayoutControlItem
            // 
            this.dateVariableLayoutControlItem.Control = this.dateVariableEdit;
            this.dateVariableLayoutControlItem.Location = new System.Drawing.Point(0, 188);
            this.dateVariableLayoutControlItem.Name = "dateVariableLayoutControlItem";
            this.dateVariableLayoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.dateVariableLayoutControlItem.Size = new System.Drawing.Size(361, 29);
            this.dateVariableLayoutControlItem.TextSize = new System.Drawing.Size(163, 13);
            this.dateVariableLayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // sideBySideReconciliationCheckEdit
            // 
            this.sideBySideReconciliationCheckEdit.Location = new System.Drawing.Point(18, 315);
            this.sideBySideReconciliationCheckEdit.Name = "sideBySideReconciliationCheckEdit";
            this.sideBySideReconciliationCheckEdit.Properties.Caption = "Side by side reconciliation";
            this.sideBySideReconciliationCheckEdit.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.sideBySideReconciliationCheckEdit.Size = new System.Drawing.Size(145, 20);
            this.sideBySideReconciliationCheckEdit.TabIndex = 17;
            // 
            // FileBasedBankTransactionReaderView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.sideBySideReconciliationCheckEdit);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.importButton);
            this.MaximumSize = new System.Drawing.Size(458, 355);
            this.MinimumSize = new System.Drawing.Size(458, 355);
            this.Name = "FileBasedBankTransactionReaderView";
            this.Size = new System.Drawing.Size(458, 355);
            ((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFileLocationComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dateVariableEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateVariableEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalVariableEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFromDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importFromDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFormatComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileReadersBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFileFormatComboControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importIntoJournalLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.importIntoAccountComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bankFileLocationLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.decimalVariableLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateVariableLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideReconcilationSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sideBySideReconciliationCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        private DevExpress.XtraEditors.SimpleButton importButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// A ButtonEdit: its button opens the file dialog, and its Text is the path that GetConfig
        /// saves and that ValidateChildren checks for existence.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit bankFileLocationComboBox;
        /// <summary>
        /// The code reads its EditValue as the reader object itself, not as an ID.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit bankFormatComboBox;
        private System.Windows.Forms.BindingSource fileReadersBindingSource;
        private DevExpress.XtraEditors.DateEdit importFromDateEdit;
        /// <summary>
        /// Its EditValue holds a FormattedAccount object, which GetConfig and
        /// DisplayWarningIfAccountDetailsDontMatch cast directly.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit accountComboBox;
        /// <summary>
        /// Its EditValue holds a FormattedJournal object, which GetConfig and JournalComboBoxEdited
        /// read directly.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit journalComboBox;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private System.Windows.Forms.BindingSource sideBySideReconcilationSource;
        private System.Windows.Forms.BindingSource accountBindingSource;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private LayoutControlItem bankFileFormatComboControlItem;
        private LayoutControlItem fromDateLayoutControlItem;
        private LayoutControlItem importIntoJournalLayoutControlItem;
        /// <summary>
        /// The layout item around accountComboBox. Its Visibility is what ValidateChildren tests to
        /// decide whether a journal and an account are required.
        /// </summary>
        private LayoutControlItem importIntoAccountComboBox;
        private LayoutControlItem bankFileLocationLabel;
        private DevExpress.XtraEditors.DateEdit dateVariableEdit;
        /// <summary>
        /// Uses a numeric mask and is shown only for readers that declare a decimal variable.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit decimalVariableEdit;
        /// <summary>
        /// Hidden at start; BankFormatCombo_EditValueChanged shows it and sets its caption from the
        /// reader's variable label.
        /// </summary>
        private LayoutControlItem decimalVariableLayoutControlItem;
        /// <summary>
        /// Hidden at start; shown with the label of the reader's first DateTime variable.
        /// </summary>
        private LayoutControlItem dateVariableLayoutControlItem;
        private CheckEdit sideBySideReconciliationCheckEdit;
        #endregion
    }


}
