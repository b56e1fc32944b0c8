/*
 * Loads accounts and account categories for a journal from the accounting service and pushes them
 * into an IAccountListView, along with the journal itself and the list of journals the user may
 * switch to. Setting SourceJournalId limits that list to journals linked to the source journal;
 * without it, the list holds all office journals.
 */
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class AccountListViewPresenter : BaseAccountingPresenter<IAccountListView>
    {
        long? contextJournalId;
        AccountType? contextType;
        AccountCategoryIDs? contextCategory;

        /// <summary>
        /// The last merged list of account and category nodes sent to the view.
        /// </summary>
        IList<AccountListNode> accountListNodes;

        long? sourceJournalId;

        public long? SourceJournalId
        {
            get
            {
                return sourceJournalId;
            }
            set
            {
                sourceJournalId = value;
                // Each assignment runs a service query and pushes the linked journals to the view
                // at once, so View must already be assigned.
                var journals = AccountingService.FindJournalsByCriteria(new JournalSearchCriteria { LinkedJournal = this.SourceJournalId }).Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja))).ToList();
                View.OnUpdateLookUp(journals);
            }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void FindAccounts(long journalId, AccountType[] types, AccountCategoryIDs[] categoriesIds)
        {
            // Same query with null keywords.
            FindAccounts(journalId, types, categoriesIds, null);
        }

        public void FindAccounts(long journalId, AccountType[] types, AccountCategoryIDs[] categoriesIds, string keywords)
        {
            // Accounts are filtered by journal, categories and types, and all categories are
            // fetched separately so the tree has parent nodes for the accounts.
            var accounts = AccountingService.FindAccounts(new AccountSearchCriteria() { JournalID = journalId, Categories = categoriesIds, AccountTypes = types });

            var accountListNodeList = accounts.Select(ac => new AccountListNode(new FormattedAccount(ac))).ToList();

            var categories = AccountingService.FindAccountCategories().Select(ac => new AccountListNode(ac)).ToList();

            FormattedJournal contextJournal = null;

            var srvjn = AccountingService.GetJournal(journalId);
            // If the service returns no journal, the view receives null and clears its journal
            // drop-down.
            if (srvjn != null)
            {
                contextJournal = new FormattedJournal(EntityTranslatorService.Translate<Journal>(srvjn));
            }

            // Merge Two Lists
            accountListNodes = accountListNodeList.Union(categories).ToList();
            // Set Account List and Context Journal
            View.OnUpdateData(contextJournal, accountListNodes);

            var journals = new List<FormattedJournal>();
            // With a source journal, the list holds the current journal first, then those linked
            // to the source; for example, two linked journals give three entries, enough for the
            // view to show its drop-down when changes are allowed.
            if (SourceJournalId != null)
            {
                journals.Add(contextJournal);
                journals.AddRange(AccountingService.FindJournalsByCriteria(new JournalSearchCriteria { LinkedJournal = this.SourceJournalId }).Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja))).ToList());
            }

            else
            {
                // Load Journal List
                journals.AddRange(AccountingService.FindJournals(JournalType.Office).Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja))).ToList());
            }

            View.OnUpdateLookUp(journals);
        }
    }
}
