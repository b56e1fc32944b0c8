/*
 * Drives a transaction list view. When the view is ready it loads lookup data, and through
 * SetContext it scopes searches, record and print commands, and summaries to one context journal.
 * Searches hand the view asynchronous server-mode lists, backed by two nested list servers that
 * page transactions or one account's journal entries through AccountingService on demand. The
 * shared `journal` field is set by SetContext and replaced by TransactionAsyncListServer whenever
 * its criteria carry a JournalID. The command, print and summary methods read that field, so they
 * need it set before they run. Other methods print general ledger or journal reports, unmatch
 * bank-feed entries, total account categories, and download attachments to a temp folder.
 */
using System;
using Task = System.Threading.Tasks.Task;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Resources;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Properties;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

using SortOrder = LANBEREX.Infrastructure.Interface.DataTypes.SortOrder;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /*
     * presenter TransactionListViewPresenter
     */
    public class TransactionListViewPresenter : BaseAccountingPresenter<TransactionListView>
    {
        // the context journal that this Transaction List should relate to
        private FormattedJournal journal;
        // query for running the transaction search query asynchronously
        private TransactionAsyncListServer _transactionQuery;
        // query for running journal entry search asynchronously
        private JournalEntryAsyncListServer _journalEntryQuery;

        // key value pair of cost centre to allow easy access
        private IDictionary<long, UICostCentre> _costCentres;

        private bool _toShowPrescribedTransactions;

        /// <summary>
        /// Injected by the CompositeUI container. OpenAttachment uses it to check and download
        /// remote files.
        /// </summary>
        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        /// <summary>
        /// Injected by the CompositeUI container. UnmatchTransactions uses it to save the rebuilt
        /// bank-feed record.
        /// </summary>
        [ServiceDependency]
        public IBankFeedService BankFeedService
        { get; set; }

        /*
         * method OnViewReady
         * To be executed when the framework is ready
         */
        public override void OnViewReady()
        {
            //base implementation
            base.OnViewReady();

            //get the list of cost centres
            List<UICostCentre> listCostCentres = AccountingService.FindCostCentres(new CostCentreCriteria()).Select(cc => new UICostCentre(cc)).ToList();
            // Keyed by CostCenterID, and ToDictionary throws if two cost centres share an ID. Both
            // PrintTransactions overloads read this map to fill cost centre names, so OnViewReady
            // must have run before they are called.
            _costCentres = listCostCentres.ToDictionary(cc => cc.CostCenterID);

            // Each search result is reduced to its Journal before it goes to the view's journal
            // lookup.
            List<Journal> listJournals = AccountingService.FindJournalsByCriteria(new JournalSearchCriteria()).Select(ar => ar.Journal).ToList();
            // All lookups reach the view in one call: transaction types built from the enum, tax
            // code definitions, cost centres, journals, and divisions fetched with a null filter.
            View.OnUpdateLookUpData(EnumUtils.ToBindingList<TransactionType, TransactionTypeInfo>(),
                AccountingClientServices.FindTaxCodeDefinitions(), listCostCentres, listJournals, BusinessCoreService.FindDivisions(null));
        }

        /*
         * method SetPrescibed
         * Give instruction to the presenter for fetching prescribed transactions
         */
        public void SetPrescibed(bool value)
        {
            _toShowPrescribedTransactions = value;
        }

        /*
         * method SetContext
         * allows the user control to given the context journal that
         * it should perform the transaction search on
         */
        public void SetContext(FormattedJournal journal)
        {
            // Stored first, because the record, print and summary methods read it later. The
            // context journal's accounts then feed the view's account drop-down through the
            // single-list overload of OnUpdateLookUpData.
            this.journal = journal;

            //obtain a list of journal account of a context journal
            var accounts = AccountingService.FindAccounts(new AccountSearchCriteria() { JournalID = journal.JournalID });
            //update drop down data source
            View.OnUpdateLookUpData(accounts.ToList());
        }

        /*
         * method FindTransactions
         * search transactions according to search criteria
         */
        public void FindTransactions(TransactionSearchCriteria criteria)
        {
            // The list server is kept in a field and wrapped in an AsyncListSource. The view pulls
            // pages, counts and sort changes through it on demand, so no transaction is fetched in
            // this method.
            _transactionQuery = new TransactionAsyncListServer(this, criteria);
            //delegate async searching to view
            AsyncListSource<FormattedTransaction> asyncList = new AsyncListSource<FormattedTransaction>(_transactionQuery);
            //refresh
            View.OnUpdateData(asyncList);
        }

        /*
         * method FindJournalEntries
         * Search journal entries (with running balance) by context account and search criteria
         */
        public async void FindJournalEntries(TransactionSearchCriteria criteria)
        {
            // A null criteria returns before anything is shown. After the entry list goes to the
            // view, the closing balance is computed on the thread pool, and the await resumes on
            // the calling context to pass it to the view, with the upper date bound or today as
            // its date. Being async void, a failure in GetClosingEntry is raised on that context,
            // not returned to the caller.
            if (criteria is null)
                return;

            //plan query for journal entries instead of transactions
            _journalEntryQuery = new JournalEntryAsyncListServer(this, criteria);
            //delegate async searching to view
            AsyncListSource<FormattedJournalEntry> asyncList = new AsyncListSource<FormattedJournalEntry>(_journalEntryQuery);
            //refresh
            View.OnUpdateData(asyncList);

            //get the summary part
            decimal? closingBalance = await Task.Run(() => GetClosingEntry(criteria));
            //call specific method
            View.OnUpdateBalanceData(closingBalance, criteria.EntryDateBound2 ?? DateTime.Today);
        }

        /*
         * method GetClosingEntry
         * Summarises the total running balance of the account
         * for a given interval, and showing the Opening and Closing balances
         */
        private decimal? GetClosingEntry(TransactionSearchCriteria criteria)
        {
            // Without an account no ledger summary can be requested, so the view gets a null
            // balance. StartDate and EndDate are both the upper bound, or today if it is missing.
            // The first summary gives opening + debits − credits, e.g. 1000 + 250 − 400 = 850, and
            // an empty result gives null.
            if (criteria is null || criteria.AccountID is null)
                return null;

            //make a summary query
            var result = AccountingService
                    .GetGeneralLedgerSummary(new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.GeneralLedgerReportCriteria()
                    {
                        AccountIDs = new long[] { criteria.AccountID.Value },
                        StartDate = criteria.EntryDateBound2 ?? DateTime.Today,
                        EndDate = criteria.EntryDateBound2 ?? DateTime.Today
                    }).FirstOrDefault();
            //get opening balance + total debit - total credit
            return result is null ? null :
                result.OpeningBalance + result.TotalDebits - result.TotalCredits;
        }

        /*
         * method AddTrustReceipt
         * Desc: launch record receipt trust dialog
         */
        public void AddTrustReceipt()
        {
            // execute command
            ActionCatalog
                .Execute("O:Accounting.RecordTrustReceipt", this.WorkItem.Parent, this, new RecordReceiptActionTarget() { Journal = journal });
        }

        /*
         * method AddTrustPayment
         * Desc: launch add trust payment dialog
         */
        public void AddTrustPayment()
        {
            // Runs against the parent WorkItem. The target carries the context journal set by
            // SetContext or by the last transaction search.
            ActionCatalog
                .Execute("O:Accounting.RecordTrustPayment", this.WorkItem.Parent, this, new RecordPaymentActionTarget() { Journal = journal });
        }

        /*
         * method AddOfficeReceipt
         * Desc: launch add office receipt dialog
         */
        public void AddOfficeReceipt()
        {
            // Reuses the receipt target type of AddTrustReceipt, with a different action
            // identifier.
            ActionCatalog
                .Execute("O:Accounting.RecordOfficeReceipt", this.WorkItem.Parent, this, new RecordReceiptActionTarget() { Journal = journal });
        }

        /*
         * method AddOfficePayment
         * Desc: launch add office payment dialog
         */
        public void AddOfficePayment()
        {
            // Reuses the payment target type of AddTrustPayment, with a different action
            // identifier.
            ActionCatalog
                .Execute("O:Accounting.RecordOfficePayment", this.WorkItem.Parent, this, new RecordPaymentActionTarget() { Journal = journal });
        }

        /*
         * method ReverseTransaction
         * Desc: launch to reverse a transaction dialog
         */
        public void ReverseTransaction(FormattedTransaction formattedTransaction)
        {
            // Unlike the record actions, this runs in the presenter's own WorkItem and passes only
            // the TransactionID. The argument must not be null, because it is dereferenced without
            // a check.
            ActionCatalog
                .Execute("O:Accounting.ReverseTransaction", this.WorkItem, this, new ReverseTransactionActionTarget() { TransactionID = formattedTransaction.TransactionID });
        }

        /*
         * method ViewTransaction
         * Desc: launch a view transaction dialog
         */
        public void ViewTransaction(FormattedTransaction formattedTransaction)
        {
            // A null selection does nothing. The action receives the bare TransactionID, not a
            // target object.
            if (formattedTransaction != null)
                ActionCatalog
                .Execute("O:Accounting.ViewTransaction", this.WorkItem.Parent, this, formattedTransaction.TransactionID);
        }

        /*
         * method RecordTransaction
         * Desc: launch a record transaction dialog
         */
        public void RecordTransaction()
        {
            // execute command
            ActionCatalog
                .Execute("O:Accounting.RecordTransaction", this.WorkItem.Parent, this, new RecordTransactionActionTarget() { JournalID = journal.JournalID });
        }

        /*
         * method PrintDocument
         * Export print report
         */
        public void PrintDocument(params FormattedTransaction[] transactions)
        {
            // Only NotSupportedException is caught and shown as an error box titled with the
            // application's product name. Any other exception propagates to the caller.
            try
            {
                // All the given transactions go in one target as an ID array. Calling with no
                // arguments sends an empty array.
                ActionCatalog
                    .Execute("O:Accounting.PrintTransactionDocument", this.WorkItem,
                        this, new PrintTransactionDocumentTarget()
                        {
                            TransactionIDs = transactions.Select(t => t.TransactionID).ToArray()
                        });
            }
            catch (System.NotSupportedException e)
            {
                MessageBoxService.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /*
         * method UnmatchTransactions
         * unmatch bank feed transactions that are mapped to matched transactions
         */
        public async void UnmatchTransactions(FormattedJournalEntry entry)
        {
            // The entry's Transaction and Account must be non-null. Payment data may be missing,
            // and the null-conditional reads below handle that.
            var transaction = entry.Transaction;

            // A single record is sent, keyed by the rebuilt bank-feed data with a null value.
            var bankFeeds = new Dictionary<BankFeedTransactionData, long?>();
            // Rebuilds an unmatched bank-feed record from the transaction with a fresh Guid.
            // Payment method falls back to enum value 0 when there is no payment. ClearsInDays is
            // 0 when there is no clearance date or it has passed, otherwise whole days truncated,
            // e.g. 3.7 days ahead gives 3.
            bankFeeds.Add(
                new BankFeedTransactionData()
                {
                    BankTransactionID = Guid.NewGuid(), //new unique id for the bankfeed id
                    AccountID = transaction.Payment?.AccountID,
                    AccountNumber = entry.Account.BankAccountNumber,
                    Date = transaction.TransactionDate,
                    Type = (TransactionType)transaction.TransactionType,
                    Reference = transaction.ReferenceNumber,
                    OtherEntityName = transaction.OtherEntityName,
                    Description = transaction.Description,
                    Amount = transaction.Amount,
                    PaymentMethodType = (PaymentMethodType)(transaction.Payment?.PaymentMethod?.PaymentMethodType ?? 0),
                    PaymentReference = transaction.Payment?.Reference,
                    ClearsInDays = ((transaction.Payment?.ClearanceDate == null) || (transaction.Payment?.ClearanceDate <= DateTime.Now)) ? 0 :
                                    (int)(transaction.Payment.ClearanceDate.Value - DateTime.Now).TotalDays,
                    IsMatched = false
                }, null);

            // The bank-feed save and the journal-entry flag reset do not depend on each other, so
            // both start at once on the thread pool.
            List<Task> tasks = new List<Task>()
                {
                    Task.Run(()=> BankFeedService.SaveUnmatchedBankFeedEntries(bankFeeds)),
                    Task.Run( ()=> AccountingService.SetJournalEntryIsMatched(new List<long> { entry.JournalEntryID }.ToArray(), false))
                };

            // Waits for both calls. If either throws, the await rethrows, and the refresh and
            // success message are skipped. Otherwise execution resumes on the calling context
            // before the view is refreshed.
            await Task.WhenAll(tasks.ToArray());

            //refresh the account transction search
            View.RefreshMatchedList(transaction.Inner.JournalID, transaction.Payment?.AccountID);

            //show success msg
            MessageBoxService.Show(String.Concat("Transaction ", transaction.ReferenceNumber, ": (", transaction.Description, ") has been unmatched"), "Unmatch succeeded", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /*
         * method PrintTransactions
         * print transaction report alternative
         */
        public void PrintTransactions(TransactionSearchCriteria uiCriteria)
        {
            //get accounts of the context journal
            var accounts = AccountingService.FindAccounts(new AccountSearchCriteria() { JournalID = journal.JournalID, ShowDeleted = true });
            // ShowDeleted makes entries posted to deleted accounts still resolve. The map is keyed
            // by AccountID.
            Dictionary<long, FormattedAccount> accountsMap = accounts.ToDictionary(ac => ac.AccountID, ac => new FormattedAccount(ac));

            // Built once and captured by the page delegate. The report header dates also come from
            // it.
            TransactionCriteria criteria = uiCriteria.GetServiceCriteria();

            // The delegate is the only place transactions are queried here. The source is
            // enumerated when ToList is called at SetData.
            PagedEnumerable<FormattedTransaction> source =
             new PagedEnumerable<FormattedTransaction>(delegate (PageInfo pageInfo)
             {
                 // Each service aggregate is translated to a Transaction and wrapped for display.
                 return PagedListBuilder.Build(AccountingService.FindTransactions(criteria, pageInfo).Transactions,
                       delegate (TransactionSimpleAggregate t)
                       {
                           //convert
                           FormattedTransaction transaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(t));

                           // update the account names
                           transaction.JournalEntries.ForEach(je =>
                           {
                               // The indexer throws KeyNotFoundException if an entry's account is
                               // not among the context journal's accounts.
                               je.Account = accountsMap[je.AccountID];

                               // Only entries with a cost centre are looked up. An unknown ID
                               // leaves CostCentreName as it was.
                               if (je.CostCentreID.HasValue)
                               {
                                   UICostCentre cc; 
                                   if (_costCentres.TryGetValue(je.CostCentreID.Value, out cc))
                                       je.CostCentreName = cc.Name;
                               }
                           });
                           //return
                           return transaction;
                       });
             });

            //invoke report head
            JournalReport report = ReportRegistryService.CreateReport<JournalReport>("report://LANBEREX.SmartClient.Accounting/JournalReport");
            //populate report data
            JournalReportParameter param = new JournalReportParameter()
            {
                JournalName = journal.JournalName,
                FromDate = criteria.EntryDateBound1,
                ToDate = criteria.EntryDateBound2
            };
            // ToList materialises the whole result before the report gets it.
            report.SetData(param, source.ToList());
            // The preview is opened under the same report URI used to create it.
            PrintingService.ShowPrintPreview("report://LANBEREX.SmartClient.Accounting/JournalReport", report);
        }

        /*
         * method PrintTransactions
         * For presenting report 
         */
        public void PrintTransactions(IList<FormattedTransaction> transactions)
        {
            //get accounts of the context journal
            var accounts = AccountingService.FindAccounts(new AccountSearchCriteria() { JournalID = journal.JournalID, ShowDeleted = true });
            // Same account map as the criteria overload, rebuilt from the context journal.
            Dictionary<long, FormattedAccount> accountsMap = accounts.ToDictionary(ac => ac.AccountID, ac => new FormattedAccount(ac));

            //update the account and cost centre names
            transactions.ForEach(t =>
            {
                // Entries of the passed transactions are updated in place, and these same
                // transactions are then handed to the report.
                t.JournalEntries.ForEach(je =>
                {
                    // Throws KeyNotFoundException for an entry whose account is outside the
                    // context journal.
                    je.Account = accountsMap[je.AccountID];

                    // Cost centre names come from the map loaded in OnViewReady. Unknown IDs leave
                    // the name unchanged.
                    if (je.CostCentreID.HasValue)
                    {
                        UICostCentre cc; 
                        if (_costCentres.TryGetValue(je.CostCentreID.Value, out cc))
                            je.CostCentreName = cc.Name;
                    }
                });
            });

            //invoke report head
            JournalReport report = ReportRegistryService.CreateReport<JournalReport>("report://LANBEREX.SmartClient.Accounting/JournalReport");
            //populate report data
            JournalReportParameter param = new JournalReportParameter()
            {
                JournalName = journal.JournalName,
            };
            // No date range is set in the parameter, because this overload has no criteria to take
            // dates from.
            report.SetData(param, transactions.ToList());
            PrintingService.ShowPrintPreview("report://LANBEREX.SmartClient.Accounting/JournalReport", report);
        }

        /*
        * method PrintJournalEntries
        * print entry report alternative
        */
        public void PrintJournalEntries(TransactionSearchCriteria uiCriteria)
        {
            // Both IDs are required. EntryDateBound1 and EntryDateBound2 are read with .Value
            // below, so they must be set too, or an InvalidOperationException is thrown.
            if (uiCriteria.JournalID == null || uiCriteria.AccountID == null)
                return;

            // One account and one journal, accrual basis, entries included, and no tax code
            // filter.
            var glSummaryCriteria = new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.GeneralLedgerReportCriteria()
            {
                AccountIDs = new long[] { uiCriteria.AccountID.Value },
                EndDate = uiCriteria.EntryDateBound2.Value,
                JournalIDs = new long[] { uiCriteria.JournalID.Value },
                ShowAllAccounts = true,
                ShowJournalEntries = true,
                StartDate = uiCriteria.EntryDateBound1.Value,
                TaxCodes = null,
                IsCashBasis = false
            };

            //query for transactions
            var accountSummaries = AccountingService.GetGeneralLedgerSummary(glSummaryCriteria);

            // Maps tax code definition IDs to code names, and throws on a duplicate ID.
            var taxDef = AccountingService.FindTaxCodeDefinitions().ToDictionary(td => td.TaxCodeDefinitionID, td => td.CodeName);
            // This local shadows the field, so the report header names the criteria's journal, not
            // the context journal.
            var journal = AccountingService.GetJournal(uiCriteria.JournalID.Value);
            // TaxCodes is null here, so this stays null and the report shows "All". An unknown
            // code would show as "-".
            var taxCodeNames = glSummaryCriteria.TaxCodes == null ? null :
                glSummaryCriteria.TaxCodes.Select(tc => taxDef.ContainsKey(tc) ? taxDef[tc] : "-").ToArray();

            //cost centers
            var costCentres = AccountingService.FindCostCentres(new CostCentreCriteria()).ToDictionary(cc => (long?)cc.CostCenterID, cc => cc.Name);
            //journals
            var journals = AccountingService.FindJournals(null).Select(ja => EntityTranslatorService.Translate<Journal>(ja)).ToDictionary(jj => (long?)jj.JournalID, jj => jj.JournalName);

            // Remains null only without account IDs, which would make the header read "All".
            string accountsName = null;
            // AccountIDs is always set above, so the names are always fetched.
            if (glSummaryCriteria.AccountIDs != null)
            {
                // Account names are fetched in parallel and joined with ", ". With the single ID
                // here the order of results does not matter.
                accountsName = String.Join(", ", glSummaryCriteria.AccountIDs.AsParallel().Select(id =>
                {
                    var account = AccountingService.GetAccount(id).Account;
                    // Formatted as name then code in brackets, e.g. "Cash (1000)".
                    return account.AccountName + " (" + account.AccountCode + ")";
                }).ToArray());
            }

            //map and update some data
            List<FormattedAccountSummary> formattedSummaries =
                accountSummaries.Select(acs => new FormattedAccountSummary(acs)
                {
                    JournalEntries = acs.JournalEntries == null ? null :
                        new BindingList<FormattedJournalEntry>(acs.JournalEntries.Select(jea =>
                        {
                            // Each service entry is translated and wrapped for display.
                            var entry = new FormattedJournalEntry(EntityTranslatorService.Translate<JournalEntry>(jea));

                            //exclude for expense and fees transactions
                            if (String.IsNullOrEmpty(entry.PaymentReference) && !entry.IsReversal)
                            {
                                // Entries with no payment reference that are not reversals stay
                                // listed but carry no amount. For example, a 50 debit with an
                                // empty PaymentReference shows 0 debit and 0 credit.
                                entry.Debit = 0m;
                                entry.Credit = 0m;
                            }
                            return entry;
                        }).ToList())
                }).ToList();

            //prepare the report paramters
            GeneralLedgerReportParameter param = new GeneralLedgerReportParameter()
            {
                AccountSummaries = formattedSummaries,
                FromDate = glSummaryCriteria.StartDate,
                ToDate = glSummaryCriteria.EndDate,
                JournalName = journal.Journal.JournalName,
                ShowJournalEntries = glSummaryCriteria.ShowJournalEntries,
                AccountingBasis = glSummaryCriteria.IsCashBasis ? "Cash" : "Accrual",
                AccountName = accountsName ?? "All",
                TaxCodes = taxCodeNames == null ? "All" : String.Join(", ", taxCodeNames)
            };

            //update the journal entries missing data - transac code, costcentre, and journal
            if (param.ShowJournalEntries)
            {
                // This assumes every summary carries a non-null entry list when entries are shown,
                // because SelectMany does not skip nulls.
                param.AccountSummaries.SelectMany(acc => acc.JournalEntries)
                    .ForEach(je =>
                    {
                        // Unknown tax codes show as "-".
                        je.TaxCodeName = taxDef.ContainsKey(je.TaxCode) ? taxDef[je.TaxCode] : "-";
                        // The cost centre map is keyed by long?, so the nullable ID can be looked
                        // up directly. A missing or unknown ID shows "Unspecified".
                        je.CostCentreName = je.CostCentreID == null || !costCentres.ContainsKey(je.CostCentreID) ?
                                    "Unspecified" : costCentres[je.CostCentreID];
                        // "Unknown" is used when the entry has no transaction, its transaction has
                        // no journal, or the journal is not in the map.
                        je.JournalName = je.Transaction?.JournalID != null && journals.ContainsKey(je.Transaction?.JournalID) ?
                            journals[je.Transaction.JournalID] : "Unknown";
                    });
            }

            // The general ledger report is registered under a different URI from the journal
            // report used by PrintTransactions.
            GeneralLedgerReport report = ReportRegistryService.CreateReport<GeneralLedgerReport>("report://Accounting/Report/GeneralLedgerReport");
            // All data goes in through the parameter object, with no separate row list.
            report.SetData(param);
            // The document is built before the preview is shown.
            report.CreateDocument();

            // The preview uses the same URI the report was created under.
            PrintingService.ShowPrintPreview("report://Accounting/Report/GeneralLedgerReport", report);
        }

        /*
         * method FindAccountSummaries
         * Search account summaries list
         */
        public void FindAccountSummaries()
        {
            //get summary list
            var summaries = AccountingService.GetGeneralLedgerSummary(new LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting.GeneralLedgerReportCriteria()
            {
                JournalIDs = new long[] { journal.JournalID },
                EndDate = DateTime.Today,
                StartDate = (DateTime.Today).AddDays(-1)
            }).GroupBy(a => a.Account.AccountID).Select(gp =>
            {
                // The service can return several summaries per account, so they are grouped by
                // AccountID. The first one is copied as a template, and then each amount is
                // summed, e.g. openings of 100 and 50 give 150. The window runs from yesterday to
                // today for the context journal.
                var result = gp.First().CopyTo<AccountSummary>(new AccountSummary(gp.First().Account));
                result.OpeningBalance = gp.Sum(s => s.OpeningBalance);
                result.ClearedBalance = gp.Sum(s => s.ClearedBalance);
                result.TotalDebits = gp.Sum(s => s.TotalDebits);
                result.TotalCredits = gp.Sum(s => s.TotalCredits);
                return result;
            }).ToArray();

            // Categories become tree nodes with only IDs and names. Their Balance is filled in
            // later by CalcSubtotal.
            var categories = AccountingService.FindAccountCategories().Select(ac => new UIAccountCategoryInfo
            {
                CategoryID = ac.AccountCategoryID,
                ParentCategoryID = ac.ParentCategoryID,
                Name = ac.CategoryName
            }).ToList();

            //build the hierarchy of account categories and accounts by recursive approach
            var categoriesItems = summaries.Select(s => new UIAccountCategoryInfo
            {
                ParentCategoryID = s.Account.AccountCategoryID,
                AccountID = s.Account.AccountID,
                AccountCode = s.Account.AccountCode,
                Name = s.Account.AccountName,
                Balance = s.OpeningBalance + s.TotalDebits - s.TotalCredits,
                AvailableBalance = s.ClearedBalance == 0M ? null : s.ClearedBalance
            }).ToList();

            // Account rows are leaves whose ParentCategoryID is the account's category. Their
            // balance is opening + debits − credits, and AvailableBalance is null when the cleared
            // balance is zero. Categories and leaves form the single list the view receives.
            var allItems = categories.Union(categoriesItems).ToList();

            // Only categories get a computed balance. CalcSubtotal always totals from leaf
            // accounts, so the order in which categories are visited does not change the result.
            foreach (var item in categories)
                item.Balance = CalcSubtotal(item, allItems);

            // The flat list is sent to the view in one call.
            View.OnUpdateData(allItems);
        }

        /*
         * method CalcSubtotal
         * subtotal calculation
         */
        private decimal CalcSubtotal(UIAccountCategoryInfo info, IList<UIAccountCategoryInfo> allItems)
        {
            // An item with an AccountID is a leaf and returns its balance, with null counted as 0.
            // A category sums its children recursively. For example, accounts of 200 and −50 plus
            // a subcategory holding 30 give 180. Parent links must not form a cycle, or the
            // recursion never ends.
            return info.AccountID != 0 ? info.Balance.GetValueOrDefault() :
                allItems.Where(c => c.ParentCategoryID == info.CategoryID).Sum(c => CalcSubtotal(c, allItems));
        }

        /*
         * method MarkAsSuspicious
         * Mark the given transactions as suspicious
         */
        public void MarkAsSuspicious(FormattedTransaction[] selectedTransactions)
        {
            // Every selected ID is flagged in one service call.
            AccountingService.MarkPrescribedTransactionsAs(selectedTransactions.Select(tr => tr.TransactionID).ToArray(),
                TransactionMarkedAs.Suspicious);
            RefreshTransactions(selectedTransactions);
        }

        /*
         * method MarkAsNotSuspicious
         * Mark the given transactions as not suspicious
         */
        public void MarkAsNotSuspicious(FormattedTransaction[] selectedTransactions)
        {
            // Every selected ID is flagged in one service call.
            AccountingService.MarkPrescribedTransactionsAs(selectedTransactions.Select(tr => tr.TransactionID).ToArray(),
                TransactionMarkedAs.NotSuspicious);
            RefreshTransactions(selectedTransactions);
        }

        /*
         * Method RefreshTransactions
         */
        private void RefreshTransactions(FormattedTransaction[] selectedTransactions)
        {
        }

        /*
         * method OpenAttachment
         * download the attachment and open it
         */
        public void OpenAttachment(Uri remoteFilePath)
        {
            // A remote file that does not exist returns without any message.
            if (!StorageService.Exists(remoteFilePath))
                return;

            // download the file
            RemoteFileInfo data = StorageService.Download(new TransferRequest()
            {
                Location = remoteFilePath
            });

            //save to local temp folder
            string localDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // A new GUID-named subfolder of the temp path keeps downloads with the same name from
            // overwriting each other.
            Directory.CreateDirectory(localDirectory);
            // GetFileName drops any directory part of the server-supplied name, so the write stays
            // in the new folder. An empty, "." or ".." name is replaced by the fallback name with
            // the original extension.
            string fileName = Path.GetFileName(data.FileName);
            if (String.IsNullOrWhiteSpace(fileName) || fileName == "." || fileName == "..")
                fileName = "attatchment" + Path.GetExtension(data.FileName);
            string localPath = Path.Combine(localDirectory, fileName);
            try
            {
                // Only a path that is too long is retried, with the short fallback name. Any other
                // IO error propagates.
                File.WriteAllBytes(localPath, data.Data);
            }
            catch (PathTooLongException)
            {
                localPath = Path.Combine(localDirectory, "attatchment" + Path.GetExtension(data.FileName));
                File.WriteAllBytes(localPath, data.Data);
            }

            // Process.Start is called only when a file was actually written.
            if (File.Exists(localPath)) // open the file
                System.Diagnostics.Process.Start(localPath);
        }

        // Desc: Async query for searching account transactions
        private class TransactionAsyncListServer : AsyncListServer<FormattedTransaction>
        {
            /// <summary>
            /// Gives access to the presenter's services and lets page loads overwrite the
            /// presenter's journal field.
            /// </summary>
            private TransactionListViewPresenter _presenter;
            /// <summary>
            /// This is the caller's criteria object, not a copy. Apply sets its SortSpecs directly.
            /// </summary>
            private TransactionSearchCriteria _criteria;

            public TransactionAsyncListServer(TransactionListViewPresenter presenter, TransactionSearchCriteria criteria)
            {
                _presenter = presenter;
                _criteria = criteria;
            }

            public TransactionSearchCriteria Criteria
            {
                get { return _criteria; }
                set { _criteria = value; }
            }

            /// <summary>
            /// Rows are identified by TransactionID.
            /// </summary>
            protected override object GetKey(FormattedTransaction transaction)
            {
                return transaction.TransactionID;
            }

            /// <summary>
            /// Page index and size are passed unchanged to the query.
            /// </summary>
            protected override FormattedTransaction[] GetValues(int pageIndex, int pageSize)
            {
                return FindTransactions(pageIndex, pageSize).ToArray();
            }

            /// <summary>
            /// Every page and count call reruns the transaction query, reloads the journal into the
            /// presenter when JournalID is set, and refetches accounts, the page's reconciliations
            /// and all cost centres.
            /// </summary>
            private ItemTrackingList<FormattedTransaction> FindTransactions(int pageIndex, int pageSize)
            {
                // Rebuilt on each call, so the latest SortSpecs from Apply are included.
                TransactionCriteria criteria = _criteria.GetServiceCriteria();

                //query
                JournalTransactionsAggregate result =
                    _presenter.AccountingService.FindTransactions(criteria, new PageInfo(pageIndex, pageSize));

                //update journal when it first load
                if (_criteria.JournalID.HasValue)
                    _presenter.journal = new FormattedJournal(_presenter.EntityTranslatorService.Translate<Journal>(
                        _presenter.AccountingService.GetJournal(_criteria.JournalID.Value)));

                // get list of accounts for this transaction list
                Account[] accounts = _presenter.AccountingService.FindAccounts(new AccountSearchCriteria()
                { JournalID = _criteria.JournalID, ShowDeleted = true });
                // Includes deleted accounts, keyed by AccountID.
                Dictionary<long, Account> accountsMap = accounts.ToDictionary(ac => ac.AccountID);

                // Wraps the page so that TotalCount is available to GetCount.
                ItemTrackingList<FormattedTransaction> trans =
                    //convert to display entity
                    new ItemTrackingList<FormattedTransaction>(
                        PagedListBuilder.Build(result.Transactions, delegate (TransactionSimpleAggregate entry)
                        {
                            // Each service aggregate is translated to a Transaction for display.
                            return new FormattedTransaction(_presenter.EntityTranslatorService.Translate<Transaction>(entry));
                        }));

                //get reconciliations with batch queries if any of the transactions are reconciled
                long[] reconciliationIDs = trans.SelectMany(tx => tx.JournalEntries)
                    .Select(child => child.ReconciliationID)
                    .Where(id => id.HasValue)
                    .Select(id => id.Value)
                    .Distinct()
                    .ToArray();
                // Reconciliation IDs are collected across the whole page without duplicates, so
                // one batched query covers them. The results are keyed by ReconciliationID.
                var reconciliations = _presenter.AccountingService.FindReconciliations(
                    new ReconciliationCriteria() { ReconciliationIDs = reconciliationIDs }).
                     ToDictionary(rec => rec.ReconciliationID);

                //get list of cost centres down to all je 
                var costCentres = _presenter.AccountingService.FindCostCentres(new CostCentreCriteria()).ToDictionary(a => a.CostCenterID, a => a.Name);

                // update each transaction with an account
                foreach (var entry in trans.SelectMany(tx => tx.JournalEntries))
                {
                    // An entry whose account is not in the map keeps its current Account instead
                    // of throwing.
                    if (accountsMap.ContainsKey(entry.AccountID))
                    {
                        entry.Account = new FormattedAccount(accountsMap[entry.AccountID]);
                    }

                    //if reconciliation exists, append reconciliation(s)
                    if (entry.ReconciliationID != null)
                    {
                        // Unknown reconciliation IDs leave Reconciliation unset.
                        if (reconciliations.ContainsKey(entry.ReconciliationID.Value))
                        {
                            entry.Reconciliation = reconciliations[entry.ReconciliationID.Value];
                        }
                    }

                    // Cost centre names are looked up from the map fetched on this call. Unknown
                    // IDs are skipped.
                    if (entry.CostCentreID.HasValue)
                    {
                        if (costCentres.ContainsKey(entry.CostCentreID.Value))
                        {
                            entry.CostCentreName = costCentres[entry.CostCentreID.Value];
                        }
                    }
                }

                // Returned with the server's total count.
                return trans;
            }

            /// <summary>
            /// Replaces any earlier sort with the grid's descriptors. Each field name is the legacy
            /// expression string with brackets trimmed, e.g. "[TransactionDate]" becomes
            /// "TransactionDate".
            /// </summary>
            protected override void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor> sortInfo)
            {
                // set the criteria with sorting
                _criteria.SortSpecs = new List<SortSpec>();
                // sorting
                foreach (ServerModeOrderDescriptor descriptor in sortInfo)
                {
                    _criteria.SortSpecs.Add(new SortSpec(descriptor.SortExpression.LegacyToString().Trim(new char[] { '[', ']' }),
                        descriptor.IsDesc ? SortOrder.Descending : SortOrder.Ascending));
                }
            }

            /// <summary>
            /// Asks for a one-row first page only to read TotalCount. All the per-page lookups
            /// still run.
            /// </summary>
            protected override int GetCount()
            {
                //query
                return FindTransactions(0, 1).TotalCount;
            }
        }

        /// <summary>
        /// Pages the journal entries of a single account for FindJournalEntries, through the same
        /// list-server contract as the transaction server.
        /// </summary>
        private class JournalEntryAsyncListServer : AsyncListServer<FormattedJournalEntry>
        {
            /// <summary>
            /// Gives access to the presenter's AccountingService and EntityTranslatorService.
            /// </summary>
            private TransactionListViewPresenter _presenter;
            /// <summary>
            /// The caller's criteria object, whose SortSpecs Apply replaces.
            /// </summary>
            private TransactionSearchCriteria _criteria;

            public JournalEntryAsyncListServer(TransactionListViewPresenter presenter, TransactionSearchCriteria criteria)
            {
                _presenter = presenter;
                _criteria = criteria;
            }

            public TransactionSearchCriteria Criteria
            {
                get { return _criteria; }
                set { _criteria = value; }
            }

            /// <summary>
            /// Rows are identified by JournalEntryID.
            /// </summary>
            protected override object GetKey(FormattedJournalEntry journalEntry)
            {
                return journalEntry.JournalEntryID;
            }

            /// <summary>
            /// Page index and size are passed unchanged to the query.
            /// </summary>
            protected override FormattedJournalEntry[] GetValues(int pageIndex, int pageSize)
            {
                return FindJournalEntries(pageIndex, pageSize).ToArray();
            }

            /// <summary>
            /// The criteria must carry an AccountID, because .Value throws
            /// InvalidOperationException otherwise. FindJournalEntries in the presenter checks only
            /// for null criteria.
            /// </summary>
            private ItemTrackingList<FormattedJournalEntry> FindJournalEntries(int pageIndex, int pageSize)
            {
                // Rebuilt on each call, so the latest SortSpecs are included.
                TransactionCriteria criteria = _criteria.GetServiceCriteria();

                //query
                AccountJournalEntriesAggregate result = _presenter.AccountingService.FindJournalEntries(_criteria.AccountID.Value, criteria, new PageInfo(pageIndex, pageSize));

                // Each service entry is translated and wrapped for display, keeping the result's
                // paging data.
                ItemTrackingList<FormattedJournalEntry> journalEntries
                    = new ItemTrackingList<FormattedJournalEntry>(PagedListBuilder.Build(result.JournalEntries,
                        entry => { return new FormattedJournalEntry(_presenter.EntityTranslatorService.Translate<JournalEntry>(entry)); }));

                // update each transaction with an account
                foreach (FormattedJournalEntry item in journalEntries)
                {
                    // Every row gets its own FormattedAccount built from the single account on the
                    // result.
                    item.Account = new FormattedAccount(result.Account);
                }

                return journalEntries;
            }

            /// <summary>
            /// A null sortInfo returns early and keeps the existing SortSpecs. Otherwise they are
            /// replaced as in the transaction server.
            /// </summary>
            protected override void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor> sortInfo)
            {
                // set the criteria with sorting
                if (sortInfo == null)
                    return;

                _criteria.SortSpecs = new List<SortSpec>();
                // sorting
                foreach (ServerModeOrderDescriptor descriptor in sortInfo)
                {
                    // Brackets are trimmed from the legacy expression string to get the field
                    // name.
                    _criteria.SortSpecs.Add(new SortSpec(descriptor.SortExpression.LegacyToString().Trim(new char[] { '[', ']' }),
                        descriptor.IsDesc ? SortOrder.Descending : SortOrder.Ascending));
                }
            }

            /// <summary>
            /// Asks for a one-row first page and reads its TotalCount.
            /// </summary>
            protected override int GetCount()
            {
                //query
                return FindJournalEntries(0, 1).TotalCount;
            }
        }
    }
}
