/*
 * Collects the filter settings for a controlled-money ledgers report and turns them into a
 * ControlledMoneyLedgersReportCriteria. OnLoad ties each optional filter editor to its check box
 * and registers client, matter and account selectors with the WorkItem. It also loads trust
 * journals and enabled transaction labels through AccountingService. GetCriteria later reads the
 * controls back, leaving each optional filter null unless its box is checked and a usable value is
 * present. Both injected services must be set before the view loads, because OnLoad calls them.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraEditors.Controls;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.SmartParts;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using SpellChecker = DevExpress.XtraEditors.SpellChecker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [SmartPart]
    public class ControlledMoneyListingReportParameterView : ReportParameterView
    {
        /// <summary>
        /// Kept as a field because the ShowingSelector handler calls LoadAccounts on this same
        /// instance each time the picker opens.
        /// </summary>
        private AccountSelector accountSelector;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.DateEdit periodEndingDateEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit sortOrderComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.CheckEdit activityAfterCheckEdit;
        private DevExpress.XtraEditors.CheckEdit matterCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit matterButtonEdit;
        private DevExpress.XtraEditors.CheckEdit clientCheckEdit;
        private DevExpress.XtraEditors.ButtonEdit clientButtonEdit;
        private DevExpress.XtraEditors.DateEdit activityAfterDateEdit;
        private DevExpress.XtraEditors.CheckEdit zeroBalanceCheckEdit;
        private DevExpress.XtraEditors.CheckEdit closedAccountCheckEdit;
        private DevExpress.XtraEditors.LookUpEdit journalComboBox;
        private System.Windows.Forms.BindingSource journalBindingSource;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ButtonEdit accountButtonEdit;
        private DevExpress.XtraEditors.CheckEdit accountCheckEdit;
        private TokenEdit transactionLabelsTokenEdit;
        private LabelControl transactionLabelsLabel;
		
        public ControlledMoneyListingReportParameterView()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Binding Enabled to Checked with OnPropertyChanged enables an editor as soon as its
            // box is ticked. The designer starts these editors disabled to match the unchecked
            // boxes. GetCriteria still tests Checked itself, so a value left in an editor after
            // unticking is ignored.
            accountButtonEdit.DataBindings.Add("Enabled", accountCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            clientButtonEdit.DataBindings.Add("Enabled", clientCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            matterButtonEdit.DataBindings.Add("Enabled", matterCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
            activityAfterDateEdit.DataBindings.Add("Enabled", activityAfterCheckEdit, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);

            ClientSelector clientSelector = new ClientSelector(this.clientButtonEdit);
            WorkItem.Items.Add(clientSelector);

            MatterSelector matterSelector = new MatterSelector(this.matterButtonEdit);
            WorkItem.Items.Add(matterSelector);

            // The report period defaults to today; GetCriteria always passes this date through.
            periodEndingDateEdit.DateTime = DateTime.Today;

            // Only Trust journals are fetched. Each is translated to a Journal and wrapped in a
            // FormattedJournal, the item type journalBindingSource is declared for, so the lookup
            // can show JournalName.
            var journals = AccountingService.FindJournals(JournalType.Trust)
                .Select(jn=>new FormattedJournal(EntityTranslatorService.Translate<Journal>(jn))).ToList();
            
            journalBindingSource.DataSource = journals;

            // Preselects the first journal. With no journals, EditValue is null and the lookup
            // shows its "[Select a Journal]" prompt.
            journalComboBox.EditValue = journals.FirstOrDefault();

            this.accountSelector = new AccountSelector(this.accountButtonEdit);
            this.WorkItem.Items.Add(this.accountSelector);

            // Runs on every opening of the account picker. It cancels the opening when no journal
            // is chosen; otherwise it reloads ClientFunds accounts in the ControlledMonies
            // category for the current journal, so picking another journal changes the list the
            // next time.
            this.accountSelector.ShowingSelector += delegate(object s1, CancelEventArgs e1)
                                                       {
                                                           var journal = this.journalComboBox.EditValue as FormattedJournal;

                                                           if(journal == null)
                                                           {
                                                               e1.Cancel = true;
                                                               return;
                                                           }

                                                           this.accountSelector.LoadAccounts(
                                                               journal.JournalID,
                                                               new[] {AccountType.ClientFunds},
                                                               new[] {AccountCategoryIDs.ControlledMonies});
                                                       };

            var labels = AccountingService.FindLabels(new LabelCriteria { Type = (short)LabelType.Transaction, ShowEnabledOnly = true}).ToList();

            //Alphabetise Label Tokens
            foreach (var uiLabel in new DecoratedItemTrackingList<LANBEREX.Infrastructure.Domain.Label, UILabel>(labels, entity=>new UILabel(entity)).OrderBy(lb=>lb.Name))
            {
                // Each token shows the label name and stores its LabelID. GetCriteria reads the
                // edit value as a comma-separated string of these IDs: tokens with IDs 3 and 7
                // give "3,7", which becomes {3, 7}.
                transactionLabelsTokenEdit.Properties.Tokens.Add(new TokenEditToken(uiLabel.Name, uiLabel.LabelID));
            }
        }

        /// <summary>
        /// Builds the report criteria from the current control state; call it after OnLoad, since
        /// the journal list and selectors are set up there.
        /// </summary>
        public ControlledMoneyLedgersReportCriteria GetCriteria()
        {
            long? clientID = null;
            if(this.clientCheckEdit.Checked && this.clientButtonEdit.EditValue != null)
            {
                // The designer starts this editor at "" rather than null, so the null check
                // passes; the as-cast then yields a null ClientID when no FormattedClient has been
                // chosen.
                clientID = (this.clientButtonEdit.EditValue as FormattedClient)?.ClientID;
            }

            long? matterID = null;
            if(this.matterCheckEdit.Checked && this.matterButtonEdit.EditValue != null)
            {
                matterID = ((FormattedMatter)this.matterButtonEdit.EditValue).MatterID;
            }

            DateTime? activityAfter = null;
            if(this.activityAfterCheckEdit.Checked && this.activityAfterDateEdit.EditValue != null)
            {
                activityAfter = this.activityAfterDateEdit.DateTime;
            }

            // Index 0 is "Matter Number" and index 1 is "Client Name". Any other index, such as
            // -1, keeps the MatterNumber default.
            ControlledMoneyLedgersReportSortOrder sortOrder = ControlledMoneyLedgersReportSortOrder.MatterNumber;

            if(this.sortOrderComboBox.SelectedIndex == 1)
            {
                sortOrder = ControlledMoneyLedgersReportSortOrder.ClientName;
            }

            // Same pattern as the client filter: the initial "" passes the null check, and the
            // as-cast turns it into a null account, so AccountID ends up null.
            var account = this.accountCheckEdit.Checked && this.accountButtonEdit.EditValue != null ? this.accountButtonEdit.EditValue as FormattedAccount : null;

            return new ControlledMoneyLedgersReportCriteria
                       {
                           PeriodEnding = this.periodEndingDateEdit.DateTime,
                           JournalID = ((FormattedJournal) this.journalComboBox.EditValue).JournalID,
                           AccountID = account?.AccountID,
                           ClientID = clientID,
                           MatterID = matterID,
                           ActivityAfter = activityAfter,
                           IncludeZeroBalance = this.zeroBalanceCheckEdit.Checked,
                           IncludeClosed = this.closedAccountCheckEdit.Checked,
                           SortOrder = sortOrder,
							TransactionLabelIDs = string.IsNullOrWhiteSpace((string)transactionLabelsTokenEdit.EditValue) ? null : ((string)transactionLabelsTokenEdit.EditValue).Split(',').Select(lb=>long.Parse(lb)).ToArray()                           
                       };
        }

        /// <summary>
        /// Filled by CompositeUI dependency injection; OnLoad uses it to fetch journals and labels.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// The components container owns journalBindingSource, so disposing it releases that
        /// binding source too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout that also sets initial state. The account, client, matter and
        /// activity-after editors start disabled, the sort order starts at "Matter Number", and the
        /// token editor uses "," as its separator, which GetCriteria's split depends on.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			this.periodEndingDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.sortOrderComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.activityAfterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.matterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.matterButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.clientCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.clientButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.activityAfterDateEdit = new DevExpress.XtraEditors.DateEdit();
			this.zeroBalanceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.closedAccountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.journalComboBox = new DevExpress.XtraEditors.LookUpEdit();
			this.journalBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.accountButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.accountCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.transactionLabelsTokenEdit = new DevExpress.XtraEditors.TokenEdit();
			this.transactionLabelsLabel = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sortOrderComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.activityAfterCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.activityAfterDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.activityAfterDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zeroBalanceCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closedAccountCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.accountCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionLabelsTokenEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// periodEndingDateEdit
			// 
			this.periodEndingDateEdit.EditValue = null;
			this.periodEndingDateEdit.Location = new System.Drawing.Point(114, 4);
			this.periodEndingDateEdit.Name = "periodEndingDateEdit";
			this.periodEndingDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.periodEndingDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.periodEndingDateEdit.Size = new System.Drawing.Size(138, 20);
			this.periodEndingDateEdit.TabIndex = 1;
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(5, 7);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(69, 13);
			this.labelControl1.TabIndex = 0;
			this.labelControl1.Text = "Period Ending:";
			// 
			// sortOrderComboBox
			// 
			this.sortOrderComboBox.EditValue = "Matter Number";
			this.sortOrderComboBox.Location = new System.Drawing.Point(381, 55);
			this.sortOrderComboBox.Name = "sortOrderComboBox";
			this.sortOrderComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.sortOrderComboBox.Properties.Items.AddRange(new object[] {
            "Matter Number",
            "Client Name"});
			this.sortOrderComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.sortOrderComboBox.Size = new System.Drawing.Size(138, 20);
			this.sortOrderComboBox.TabIndex = 15;
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(322, 58);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(39, 13);
			this.labelControl2.TabIndex = 14;
			this.labelControl2.Text = "Sort By:";
			// 
			// activityAfterCheckEdit
			// 
			this.activityAfterCheckEdit.Location = new System.Drawing.Point(3, 159);
			this.activityAfterCheckEdit.Name = "activityAfterCheckEdit";
			this.activityAfterCheckEdit.Properties.Caption = "Activity After:";
			this.activityAfterCheckEdit.Size = new System.Drawing.Size(105, 19);
			this.activityAfterCheckEdit.TabIndex = 10;
			// 
			// matterCheckEdit
			// 
			this.matterCheckEdit.Location = new System.Drawing.Point(3, 134);
			this.matterCheckEdit.Name = "matterCheckEdit";
			this.matterCheckEdit.Properties.Caption = "Matter:";
			this.matterCheckEdit.Size = new System.Drawing.Size(91, 19);
			this.matterCheckEdit.TabIndex = 8;
			// 
			// matterButtonEdit
			// 
			this.matterButtonEdit.Enabled = false;
			this.matterButtonEdit.Location = new System.Drawing.Point(114, 133);
			this.matterButtonEdit.Name = "matterButtonEdit";
			this.matterButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.matterButtonEdit.Size = new System.Drawing.Size(184, 20);
			this.matterButtonEdit.TabIndex = 9;
			// 
			// clientCheckEdit
			// 
			this.clientCheckEdit.Location = new System.Drawing.Point(3, 108);
			this.clientCheckEdit.Name = "clientCheckEdit";
			this.clientCheckEdit.Properties.Caption = "Client:";
			this.clientCheckEdit.Size = new System.Drawing.Size(85, 19);
			this.clientCheckEdit.TabIndex = 6;
			// 
			// clientButtonEdit
			// 
			this.clientButtonEdit.EditValue = "";
			this.clientButtonEdit.Enabled = false;
			this.clientButtonEdit.Location = new System.Drawing.Point(114, 107);
			this.clientButtonEdit.Name = "clientButtonEdit";
			this.clientButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.clientButtonEdit.Properties.NullValuePrompt = "[All Clients]";
			this.clientButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.clientButtonEdit.Size = new System.Drawing.Size(184, 20);
			this.clientButtonEdit.TabIndex = 7;
			// 
			// activityAfterDateEdit
			// 
			this.activityAfterDateEdit.EditValue = null;
			this.activityAfterDateEdit.Location = new System.Drawing.Point(114, 159);
			this.activityAfterDateEdit.Name = "activityAfterDateEdit";
			this.activityAfterDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.activityAfterDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.activityAfterDateEdit.Size = new System.Drawing.Size(138, 20);
			this.activityAfterDateEdit.TabIndex = 11;
			// 
			// zeroBalanceCheckEdit
			// 
			this.zeroBalanceCheckEdit.Location = new System.Drawing.Point(322, 4);
			this.zeroBalanceCheckEdit.Name = "zeroBalanceCheckEdit";
			this.zeroBalanceCheckEdit.Properties.Caption = "Include Zero Balance Accounts";
			this.zeroBalanceCheckEdit.Size = new System.Drawing.Size(197, 19);
			this.zeroBalanceCheckEdit.TabIndex = 12;
			// 
			// closedAccountCheckEdit
			// 
			this.closedAccountCheckEdit.Location = new System.Drawing.Point(322, 30);
			this.closedAccountCheckEdit.Name = "closedAccountCheckEdit";
			this.closedAccountCheckEdit.Properties.Caption = "Include Closed Accounts";
			this.closedAccountCheckEdit.Size = new System.Drawing.Size(197, 19);
			this.closedAccountCheckEdit.TabIndex = 13;
			// 
			// journalComboBox
			// 
			this.journalComboBox.Location = new System.Drawing.Point(114, 29);
			this.journalComboBox.Name = "journalComboBox";
			this.journalComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.journalComboBox.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("JournalName", "JournalName", 68, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.Default)});
			this.journalComboBox.Properties.DataSource = this.journalBindingSource;
			this.journalComboBox.Properties.DisplayMember = "JournalName";
			this.journalComboBox.Properties.NullText = "[Select a Journal]";
			this.journalComboBox.Properties.ShowFooter = false;
			this.journalComboBox.Properties.ShowHeader = false;
			this.journalComboBox.Properties.ShowLines = false;
			this.journalComboBox.Size = new System.Drawing.Size(184, 20);
			this.journalComboBox.TabIndex = 3;
			// 
			// journalBindingSource
			// 
			this.journalBindingSource.DataSource = typeof(LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedJournal);
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(5, 32);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(39, 13);
			this.labelControl3.TabIndex = 2;
			this.labelControl3.Text = "Journal:";
			// 
			// accountButtonEdit
			// 
			this.accountButtonEdit.EditValue = "";
			this.accountButtonEdit.Enabled = false;
			this.accountButtonEdit.Location = new System.Drawing.Point(114, 81);
			this.accountButtonEdit.Name = "accountButtonEdit";
			this.accountButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.accountButtonEdit.Properties.NullValuePrompt = "[All Accounts]";
			this.accountButtonEdit.Properties.NullValuePromptShowForEmptyValue = true;
			this.accountButtonEdit.Size = new System.Drawing.Size(184, 20);
			this.accountButtonEdit.TabIndex = 5;
			// 
			// accountCheckEdit
			// 
			this.accountCheckEdit.Location = new System.Drawing.Point(3, 82);
			this.accountCheckEdit.Name = "accountCheckEdit";
			this.accountCheckEdit.Properties.Caption = "Account:";
			this.accountCheckEdit.Size = new System.Drawing.Size(85, 19);
			this.accountCheckEdit.TabIndex = 4;
			// 
			// transactionLabelsTokenEdit
			// 
			this.transactionLabelsTokenEdit.Location = new System.Drawing.Point(114, 55);
			this.transactionLabelsTokenEdit.Name = "transactionLabelsTokenEdit";
			this.transactionLabelsTokenEdit.Properties.Separators.AddRange(new string[] {
            ","});
			this.transactionLabelsTokenEdit.Size = new System.Drawing.Size(184, 20);
			this.transactionLabelsTokenEdit.TabIndex = 20;
			// 
			// transactionLabelsLabel
			// 
			this.transactionLabelsLabel.Location = new System.Drawing.Point(5, 58);
			this.transactionLabelsLabel.Name = "transactionLabelsLabel";
			this.transactionLabelsLabel.Size = new System.Drawing.Size(93, 13);
			this.transactionLabelsLabel.TabIndex = 21;
			this.transactionLabelsLabel.Text = "Transaction Labels:";
			// 
			// ControlledMoneyListingReportParameterView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.transactionLabelsLabel);
			this.Controls.Add(this.transactionLabelsTokenEdit);
			this.Controls.Add(this.journalComboBox);
			this.Controls.Add(this.labelControl3);
			this.Controls.Add(this.matterCheckEdit);
			this.Controls.Add(this.matterButtonEdit);
			this.Controls.Add(this.accountCheckEdit);
			this.Controls.Add(this.clientCheckEdit);
			this.Controls.Add(this.accountButtonEdit);
			this.Controls.Add(this.clientButtonEdit);
			this.Controls.Add(this.closedAccountCheckEdit);
			this.Controls.Add(this.zeroBalanceCheckEdit);
			this.Controls.Add(this.activityAfterCheckEdit);
			this.Controls.Add(this.sortOrderComboBox);
			this.Controls.Add(this.labelControl2);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.activityAfterDateEdit);
			this.Controls.Add(this.periodEndingDateEdit);
			this.MinimumSize = new System.Drawing.Size(671, 195);
			this.Name = "ControlledMoneyListingReportParameterView";
			this.Size = new System.Drawing.Size(671, 195);
			((System.ComponentModel.ISupportInitialize)(this.ValidationProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.periodEndingDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sortOrderComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.activityAfterCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.matterButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clientCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clientButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.activityAfterDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.activityAfterDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zeroBalanceCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closedAccountCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.journalBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.accountCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transactionLabelsTokenEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
