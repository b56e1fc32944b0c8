/*
 * Loads, creates or reuses a controlled money ledger for a matter, shows it in the view and saves
 * it. Each of the three entry points sets the ledger, accountingMatter and matter fields and then
 * calls View.UpdateData with the ledger and matter. Commit depends on one of those entry points
 * having run first. After saving, it swaps in the saved ledger, fires a work-item-scoped changed
 * event and refreshes the view.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class ControlledMoneyAccountEditPresenter : BaseAccountingPresenter<IControlledMoneyAccountEditView>
    {
        private FormattedControlledMoneyLedger ledger;
        private FormattedMatter matter;
        private AccountingMatter accountingMatter;
        
        public string DefaultAccountType { get; set; }

        protected override void OnViewSet()
        {
            base.OnViewSet();
            // The status and account type lookups are built from their enums and pushed to the
            // view once, when the view is attached.
            this.View.UpdateLookUp(EnumUtils.ToBindingList<AccountStatusType,AccountStatusTypeInfo>(),EnumUtils.ToBindingList<CMAccountType,CMAccountTypeInfo>());
        }

        public void EditAccount(long controlledMoneyLedgerId)
        {
            var ledger = AccountingService.GetControlledMoneyLedger(controlledMoneyLedgerId);
            ControlledMoneyLedger inner = this.EntityTranslatorService.Translate<ControlledMoneyLedger>(ledger);
            // The account is assigned directly from the fetched aggregate onto the translated
            // ledger, so the edited ledger carries the service's account object.
            inner.Account = ledger.Account;

            this.ledger = new FormattedControlledMoneyLedger(inner);
            this.accountingMatter = inner.AccountingMatter;

            // The matter is resolved through the ledger's accounting matter, so
            // inner.AccountingMatter must be non-null here.
            this.matter = GetMatterByID(this.accountingMatter.MatterID);

            this.View.UpdateData(this.ledger, this.matter);
        }

        public void CreateAccount(long matterId)
        {
            this.matter = this.GetMatterByID(matterId);

            this.accountingMatter = this.AccountingService.GetAccountingMatter(matterId);
            // The owner falls back to an empty string when the matter has no client. The account
            // type falls back to "Investment" only when DefaultAccountType is null; an empty
            // string is kept as is.
            this.ledger = new FormattedControlledMoneyLedger(new ControlledMoneyLedger()
            {
                Account = new Account()
                {
                    Owner = this.matter.Client != null ? this.matter.Client.FullName : "",
                    OwnerAddress = this.matter.Client?.BillingAddress
                },
                AccountingMatterID = accountingMatter.AccountingMatterID,
                LedgerStatus = 0,
                AccountType = this.DefaultAccountType ?? "Investment"
            });

            this.View.UpdateData(this.ledger, this.matter);
        }

        public void UseExistingAccount(long matterId, long accountId)
        {
            this.matter = this.GetMatterByID(matterId);

            this.accountingMatter = this.AccountingService.GetAccountingMatter(matterId);
            // The same defaults apply as in CreateAccount, but an existing account is attached
            // instead of a new one built from the client.
            var account = this.AccountingService.GetAccount(accountId).Account;
            this.ledger = new FormattedControlledMoneyLedger(new ControlledMoneyLedger()
            {
                Account = account,
                AccountingMatterID = accountingMatter.AccountingMatterID,
                LedgerStatus = 0,
                AccountType = this.DefaultAccountType ?? "Investment"
            });
            this.View.UpdateData(this.ledger, this.matter);
        }

        public void OnViewClose()
        {
            this.CloseView();
        }

        public void Commit()
        {
            // If no Edit, Create or UseExisting call has run yet, there is nothing to save.
            if (ledger == null)
            {
                return;
            }
            var aggregate = this.AccountingService.SaveControlledMoneyLedger(new ControlledMoneyLedgerUpdateData()
            {
                ControlledMoneyLedger = ledger.Inner,
                Account = ledger.Account
            });

            // The ledger is replaced with the service's result, so a later Commit sends the saved
            // state rather than the pre-save copy.
            this.ledger = new FormattedControlledMoneyLedger(this.EntityTranslatorService.Translate<ControlledMoneyLedger>(aggregate)){Account =  aggregate.Account};

            // PublicationScope.WorkItem delivers this Changed notification, which carries the
            // saved aggregate, only to subscribers within this WorkItem.
            this.WorkItem.EventTopics["event://LANBEREX.Accounting/ControlledMoneyLedgerChanged"].Fire(this, new ChangedEventArgs<ControlledMoneyLedgerAggregate>(ChangedEventType.Changed, aggregate), this.WorkItem, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.WorkItem);

            this.View.UpdateData(this.ledger, this.matter);
        }
    }
}
