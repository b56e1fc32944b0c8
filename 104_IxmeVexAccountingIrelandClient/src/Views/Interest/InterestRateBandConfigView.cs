/*
 * Builds the interest settings tab: LoadSettings resolves services from the work item, then
 * InitializeFields reads the global config entries, fills the account lookups and embeds a rate
 * band list view in the panel. Commit validates, writes each edited value back to global config
 * and then commits the band list. The Add and Delete buttons work directly on the embedded list
 * view's grid, so LoadSettings must run before any of them. Toggling the accrued-default checkbox
 * can push the new default to matters at once, apart from Commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using IxmeVex.Accounting.Ireland.Interface.Services;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    [SmartPart]
    public partial class InterestRateBandConfigView : BaseView, IInterestRateSettings
    {
        public string TabName
        {
            get
            {
                // The tab title is the display name of InterestType.Trust (client money).
                return EnumUtils.GetDisplayName(InterestType.Trust);
            }
        }

        public InterestRateBandConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays null until InitializeFields creates it; the Add and Delete handlers use it without
        /// a check, so they depend on LoadSettings having run.
        /// </summary>
        private InterestRateBandListView _interestRateBandListView = default(InterestRateBandListView);
        /// <summary>
        /// Both lists are filled by LoadDivisionJournalAccounts, as empty lists when there is no
        /// division, and passed to UpdateBankAccounts as the source and target choices.
        /// </summary>
        private IList<FormattedAccount> officeCashAccounts;
        private IList<FormattedAccount> trustCashAccounts;

        private LANBEREX.Accounting.Interface.Configuration.AccountingConfig accountingConfig;
        private IEntityTranslatorService _entityTranslatorService;
        private LANBEREX.SmartClient.Infrastructure.Interface.IMessageBoxService _messageBoxService;
        private IAccountingService _accountingService;
        private IIrishAccountingService _irishAccountingService;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        /// <summary>
        /// Order matters here: the two cash lists must be loaded by LoadDivisionJournalAccounts
        /// before UpdateBankAccounts binds them, and the checkbox handler is attached only after
        /// the stored value is applied.
        /// </summary>
        private void InitializeFields(WorkItem workitem)
        {
            var config = base.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestMinimis");

            // A missing entry or unparsable text, for example "abc", leaves amount at 0 and the
            // editor shows 0.0 instead of the designer's starting value of 30.
            double amount = 0;
            if (config != null && Double.TryParse(config.ConfigData, out amount))
            {
                amountTextEdit.EditValue = amount;
            }
            else {
                amountTextEdit.EditValue = 0.0;
            }

            // The band list is created through the work item's smart parts and docked to fill the
            // rate band panel.
            _interestRateBandListView = workitem.SmartParts.AddNew<InterestRateBandListView>();
            _interestRateBandListView.Dock = DockStyle.Fill;
            billingRateDefinitionPanel.Controls.Add(_interestRateBandListView);

            accountingConfig = _accountingService.GetAccountingConfig();

            // Each division from the service is translated to an AccountingDivision and wrapped
            // for display.
            var divisions = _accountingService.FindAccountingDivisions().Select(ag =>
                new FormattedAccountingDivision(_entityTranslatorService.Translate<AccountingDivision>(ag))).ToList();

            divisionBindingSource.DataSource = divisions;
            var interestTransferDivisionConfig = base.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestTransferDivisionId");

            var clientInterestAccruedDefaultConfig = base.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/DefaultClientInterestAccrued");
            // If the entry is missing or is not "true" or "false" (case ignored), TryParse fails
            // and the checkbox keeps its designer state, which is unchecked.
            bool notchecked = false;
            if (clientInterestAccruedDefaultConfig != null && bool.TryParse(clientInterestAccruedDefaultConfig.ConfigData, out notchecked))
            {
                trustInterestApplicableCheckEdit.Checked = notchecked;
            }
            // Attached after setting Checked so that applying the stored value on load does not
            // raise the update prompt.
            trustInterestApplicableCheckEdit.CheckedChanged += new EventHandler(clientInterestAccruedDefault_checkChanged);

            // Only the first division is used; with no divisions FirstOrDefault gives null and
            // both cash lists become empty.
            LoadDivisionJournalAccounts(divisions.FirstOrDefault());

            // Office cash accounts feed the From list and trust cash accounts the To list.
            UpdateBankAccounts(officeCashAccounts, trustCashAccounts);
        }

        /// <summary>
        /// Each of the three lookups is bound, cleared, then set from a stored account id; when no
        /// id is stored the sentinel -1 selects the account with IsDefault true, because descending
        /// order on a bool puts true first.
        /// </summary>
        private void UpdateBankAccounts(IList<FormattedAccount> sourceAccounts, IList<FormattedAccount> targetAccounts)
        {
            // Nominal choices are every account in journal 1, with no category or type filter.
            var accounts = _accountingService.FindAccounts(new AccountSearchCriteria()
            {
                JournalID = 1,
                Categories = null,
                AccountTypes = null
            });

            var nominalAccounts = accounts.Select(ac => new FormattedAccount(ac)).ToList();
            nominalBindingSource.DataSource = nominalAccounts;
            nominalLookUpEdit.EditValue = null;
            var internalAccount = base.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestNominalAccountId");
            // int.Parse throws on non-numeric config text; a stored "57" selects account 57, and
            // an id with no match leaves the lookup empty through FirstOrDefault.
            int nominalAccountId = internalAccount != null ? int.Parse(internalAccount.ConfigData) : -1;
            if (nominalAccountId != -1)
            {
                nominalLookUpEdit.EditValue = nominalAccounts.Where(a => a.AccountID == nominalAccountId).FirstOrDefault();
            }
            else
                nominalLookUpEdit.EditValue = nominalAccounts.OrderByDescending(ac => ac.IsDefault).FirstOrDefault();

            sourceAccountBindingSource.DataSource = sourceAccounts;
            sourceAccountLookUpEdit.EditValue = null;
            var accountSourcewConfig = base.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestTransferSourceAccountId");
            int sourceAccountId = accountSourcewConfig != null ? int.Parse(accountSourcewConfig.ConfigData) : -1;
            if (sourceAccountId != -1)
            {
                sourceAccountLookUpEdit.EditValue = sourceAccounts.Where(a => a.AccountID == sourceAccountId).FirstOrDefault();
            }
            else
                sourceAccountLookUpEdit.EditValue = sourceAccounts.OrderByDescending(ac => ac.IsDefault).FirstOrDefault();

            // When called from InitializeFields this list comes from LoadDivisionJournalAccounts,
            // which always assigns a list, so the target controls are shown.
            if (targetAccounts != null)
            {
                targetAccountLabel.Visible = targetAccountLookUpEdit.Visible = true;
                targetAccountBindingSource.DataSource = targetAccounts;

                var accountTargetConfig = base.ConfigurationService.GetConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestTransferTargetAccountId");
                int targetAccountId = accountTargetConfig != null ? int.Parse(accountTargetConfig.ConfigData) : -1;
                if (targetAccountId != -1)
                {
                    targetAccountLookUpEdit.EditValue = targetAccounts.Where(a => a.AccountID == targetAccountId).FirstOrDefault();
                }
                else
                    targetAccountLookUpEdit.EditValue = targetAccounts.OrderByDescending(ac => ac.IsDefault).FirstOrDefault();
            }
            else
            {
                targetAccountLabel.Visible = targetAccountLookUpEdit.Visible = false;
            }
        }

        /// <summary>
        /// Looks up the division's office and trust journals by id, translates each to a Journal
        /// and keeps only its Cash type accounts.
        /// </summary>
        private void LoadDivisionJournalAccounts(FormattedAccountingDivision division)
        {
            if (division == null)
            {
                officeCashAccounts = new List<FormattedAccount>();
                trustCashAccounts = new List<FormattedAccount>();
                return;
            }

            var officeJournal = new FormattedJournal(_entityTranslatorService.Translate<Journal>(_accountingService.GetJournal(division.OfficeJournalID)));
            officeCashAccounts = officeJournal.GetAccounts(AccountType.Cash).Select(ac => new FormattedAccount(ac)).ToList();

            var trustJournal = new FormattedJournal(_entityTranslatorService.Translate<Journal>(_accountingService.GetJournal(division.TrustJournalID)));
            trustCashAccounts = trustJournal.GetAccounts(AccountType.Cash).Select(ac => new FormattedAccount(ac)).ToList();
        }

        public override bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        #region ISettingsView Members
        /// <summary>
        /// Services must be resolved before InitializeFields, which calls the accounting and
        /// configuration services; SetGlobalContext needs the list view that InitializeFields
        /// creates.
        /// </summary>
        public void LoadSettings(WorkItem workitem)
        {
            this.ConfigurationService = workitem.Services.Get<IConfigurationService>();
            _entityTranslatorService = workitem.Services.Get<IEntityTranslatorService>();
            _messageBoxService = workitem.Services.Get<LANBEREX.SmartClient.Infrastructure.Interface.IMessageBoxService>();
            _accountingService = workitem.Services.Get<IAccountingService>();
            _irishAccountingService = workitem.Services.Get<IIrishAccountingService>();
            InitializeFields(workitem);

            _interestRateBandListView.SetGlobalContext();
        }

        /// <summary>
        /// Returns false with nothing saved when validation fails; otherwise each setting is
        /// written on its own call, and the band list is committed last but one.
        /// </summary>
        public bool Commit()
        {
            if (!ValidateChildren()) return false;
            if (amountTextEdit.EditValue != null)
            {
                decimal result;
                // An empty text or one decimal.TryParse rejects under the current culture is
                // stored as "0"; for example "12.5" is stored unchanged.
                string amount = amountTextEdit.EditValue.ToString();
                if (amount == string.Empty || !decimal.TryParse(amount, out result))
                {
                    amount = "0";
                }
                base.ConfigurationService.SaveConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestMinimis", "Global", amount);
            }


            // An empty lookup leaves the stored account id as it was.
            if (sourceAccountLookUpEdit.EditValue != null)
            {
                var account = sourceAccountLookUpEdit.EditValue as FormattedAccount;
                base.ConfigurationService.SaveConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestTransferSourceAccountId", "Global", account.AccountID.ToString());
            }

            if (targetAccountLookUpEdit.EditValue != null)
            {
                var account = targetAccountLookUpEdit.EditValue as FormattedAccount;
                base.ConfigurationService.SaveConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestTransferTargetAccountId", "Global", account.AccountID.ToString());
            }

            if (nominalLookUpEdit.EditValue != null)
            {
                var account = nominalLookUpEdit.EditValue as FormattedAccount;
                base.ConfigurationService.SaveConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/InterestNominalAccountId", "Global", account.AccountID.ToString());
            }

            if (_interestRateBandListView != null)
            {
                _interestRateBandListView.Commit();
            }

            // Always saved as "True" or "False", which bool.TryParse reads back on the next load.
            base.ConfigurationService.SaveConfig(ConfigScopeType.Global, "config://SelbeRa/Accounting/DefaultClientInterestAccrued", "Global", trustInterestApplicableCheckEdit.Checked.ToString());

            return true;
        }

        public void Cancel()
        {
        }
        #endregion

        private void printButton_Click(object sender, EventArgs e)
        {
            if (_interestRateBandListView == null) return;
            _interestRateBandListView.Print();
        }

        /// <summary>
        /// The new band's date, amount and rate fill the first three grid columns, so the grid's
        /// column order must stay date, from amount, rate.
        /// </summary>
        private void addRateBandButton_Click(object sender, EventArgs e)
        {
            var billingBandGridView = _interestRateBandListView.BillingRatesGridView;
            var newBandData = new FormattedInterestRateBand(new InterestRateBand())
            {
                FromAmount = 0.0M,
                EffectiveFrom = DateTime.Today,
                InterestRate = 0.0M,
                TargetType = 1
            };

            _interestRateBandListView.BillingRatesGridView.AddNewRow();

            // Row indexes run from 0 to DataRowCount - 1, so index DataRowCount refers to the row
            // after the last data row; with 3 rows it is index 3, which should be the new item row
            // that AddNewRow just opened.
            int rowHandle = billingBandGridView.GetRowHandle(billingBandGridView.DataRowCount);

            if (billingBandGridView.IsNewItemRow(rowHandle))
            {
                billingBandGridView.SetRowCellValue(rowHandle, billingBandGridView.Columns[0], newBandData.EffectiveFrom);
                billingBandGridView.SetRowCellValue(rowHandle, billingBandGridView.Columns[1], newBandData.FromAmount);
                billingBandGridView.SetRowCellValue(rowHandle, billingBandGridView.Columns[2], newBandData.InterestRate);
            }
        }

        private void deleteRateBandButton_Click(object sender, EventArgs e)
        {
            // Does nothing unless the focused row is a bound rate band object.
            if (!(_interestRateBandListView.BillingRatesGridView.GetFocusedRow() is FormattedInterestRateBand)) return;

            if (DialogResult.Yes == _messageBoxService.Show("Are you sure you want to delete this rate band?", "Interest Rate Bands", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                _interestRateBandListView.BillingRatesGridView.DeleteRow(_interestRateBandListView.BillingRatesGridView.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Runs on every toggle after load; a Yes answer updates matters at once through the Irish
        /// accounting service, before and regardless of Commit, while the default itself is saved
        /// only by Commit.
        /// </summary>
        private void clientInterestAccruedDefault_checkChanged(object sender, EventArgs e)
        {
            if (DialogResult.Yes == _messageBoxService.Show("Would you like to update all non-archived Matters with the updated default?", "Default Client Interest Accrued", MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
            {
                _irishAccountingService.ApplyGlobalDefaultInterestAccrued(trustInterestApplicableCheckEdit.Checked);
            }
        }

        #region IInterestRateSettings Members

        /// <summary>
        /// Hands the view itself to the host that shows the settings tab.
        /// </summary>
        public Control GetControl()
        {
            return this;
        }

        #endregion

    }
}
