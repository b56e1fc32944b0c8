/*
 * Drives a bank-import wizard. It loads divisions, journals, accounts and file readers into the
 * view's lookups, reads a bank file through a chosen reader, matches the file's lines against the
 * ledger, and then saves what the user accepted. A read file goes one of two ways: side-by-side
 * mode lists the chosen journal's unreconciled entries beside the file lines, while cashbook mode
 * asks the bank feed service for matches and gives each line a default action. State passes
 * through presenter fields: OnViewSet fills the payment-method map, and LoadJournals must run
 * before either matching path because both read the cached journal list. ReadBankFile sets the
 * journal, account and mode that the later steps use, and slow service calls run on the thread
 * pool before their results go back to the view.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Services;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using IxmeVex.Infrastructure.Client.Interface.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Task = System.Threading.Tasks.Task;

namespace LANBEREX.SmartClient.Accounting
{
    public partial class ImportBankTransactionsViewPresenter : BaseAccountingPresenter<IImportBankTransactionsView>
    {
        #region Services

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IBusinessCoreClientService BusinessCoreClientService { get; set; }

        /// <summary>
        /// Bank Transaction Reader Service.
        /// </summary>
        [ServiceDependency]
        public BankTransactionReaderService TransactionReaderService { get; set; }

        /// <summary>
        /// The bank feed service
        /// </summary>
        [ServiceDependency]
        public IBankFeedService BankFeedService { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Copied from the reader's result in ReadBankFile; null is treated as false there, so the
        /// file then goes through cashbook matching.
        /// </summary>
        public bool? SideBySideReconciliation { get; set; }
        public bool SwitchedToSideBySideMode { get; set; }
        /// <summary>
        /// Set per file by ReadBankFile; the side-by-side path keeps only the cached journal with
        /// this ID.
        /// </summary>
        public long? JournalId { get; set; }
        /// <summary>
        /// Set first from the reader's result, then replaced by the first account found during
        /// matching, so GetLastImportedToDate reads it for whichever account matching settled on.
        /// </summary>
        public long? AccountId { get; set; }
        #endregion

        #region Members

        /// <summary>
        /// One payment method ID per payment method type, filled in OnViewSet; GetPaymentType and
        /// GetPaymentInfo read it, so they depend on the view having been set.
        /// </summary>
        private IDictionary<PaymentMethodType, long> _paymentMethodsMap;
        /// <summary>
        /// The full journal list cached by LoadJournals, unfiltered by journal type; both matching
        /// paths enumerate it and would fail if it had not been loaded.
        /// </summary>
        private IList<Journal> _journalList;

        /// <summary>
        /// Copied per file from the reader's result in ReadBankFile.
        /// </summary>
        public bool ReaderHasAccountCodes = false;

        #endregion

        #region Constructor

        public ImportBankTransactionsViewPresenter()
        {
        }

        #endregion

        #region Virtual Method

        /// <summary>
        /// Executed when the presenter sets the view
        /// </summary>
        protected override void OnViewSet()
        {
            // The base call runs first so that the services the queries below use are in place
            // before divisions and payment methods are fetched.
            base.OnViewSet();
            var divisions = AccountingService.FindAccountingDivisions().Select(dv => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();
            View.OnUpdateLookUp(divisions);

            // Fetch payment methods
            _paymentMethodsMap =
                AccountingService.FindPaymentMethods()
                    .ToLookup((PaymentMethod pm) => ((PaymentMethodType)pm.PaymentMethodType))
                    .ToDictionary(lk => lk.Key, lk => lk.First().PaymentMethodID);
        }

        #endregion

        public FormattedPayment GetPaymentType(PaymentMethodType paymentMethodType)
        {
            var paymentType = new FormattedPayment();
            // The dictionary indexer throws if the type has no payment method, so this needs
            // OnViewSet to have run and the type to exist in the service's list.
            paymentType.PaymentMethodID = _paymentMethodsMap[paymentMethodType];
            return paymentType;
        }

        public async Task LoadJournals(JournalType? journalType)
        {
            // All journals are fetched and cached whatever type is asked for; the type filter
            // below applies only to what the view is shown.
            var journals = await Task.Run(() => AccountingService.FindJournals(null));
            _journalList = journals.Select(jn => EntityTranslatorService.Translate<Journal>(jn)).ToList();

            // A null journal type shows every journal; otherwise only journals whose stored short
            // type equals the enum value are shown.
            View.OnUpdateLookUp(
                    _journalList
                            .Where(jn => !journalType.HasValue || jn.JournalType == (short)journalType)
                            .Select(jn => new FormattedJournal(jn)).ToList());
        }

        public void LoadJournalAccounts(FormattedJournal journal)
        {
            // Offers only cash-type accounts, plus accounts whose category ID equals the fixed
            // value tested here.
            View.OnUpdateLookUp(journal.JournalAccounts.Where(ja => ja.AccountType == (short)AccountType.Cash || ja.Account.AccountCategoryID == 13).Select(ja => ja.Account).ToList());
        }

        public void LoadBankTransactionReaders()
        {
            View.OnUpdateLookUp(TransactionReaderService.GetReaders());
        }

        /// <summary>
        /// The lists the view offers beside its lookups: the tax codes.
        /// </summary>
        public void ReadListData(ref List<TaxCode> taxCodes)
        {
            // Every value of the TaxCode enum is offered, in declaration order.
            taxCodes = Enum.GetValues(typeof(TaxCode)).Cast<TaxCode>().ToList();
        }

        /// <summary>
        /// The date the bank feed was last imported to, for the account being imported (every
        /// account's while none is chosen).
        /// </summary>
        public void GetLastImportedToDate(ref DateTime? lastImportedTo)
        {
            lastImportedTo = BankFeedService.GetLastImportedTo(AccountId);
        }

        public async Task ReadBankFile(Guid readerId)
        {
            // Nothing below runs unless the model and its data are present and
            // ValidateTransactionData accepts them; that check also returns false when the user
            // declines the warning about existing transactions, so the presenter state and grid
            // then stay as they were.
            var txDataModel = await TransactionReaderService.GetTransactions(readerId);
            if (txDataModel != null && txDataModel.TransactionData != null && ValidateTransactionData(txDataModel?.TransactionData) && txDataModel?.TransactionData?.Count() != 0)
            {
                // The reader's settings are copied before the grid is reconfigured, because the
                // matching paths below read JournalId and AccountId from these properties.
                this.SideBySideReconciliation = txDataModel.SideBySideReconcilation;
                SwitchedToSideBySideMode = false;
                this.JournalId = txDataModel.JournalId;
                this.AccountId = txDataModel.AccountId;
                this.ReaderHasAccountCodes = txDataModel.ReaderHasAccountCodes;
                // The grid is switched into or out of side-by-side layout before any rows are
                // loaded, so the rows arrive in the matching layout; appendToList is false below,
                // so they replace the grid's rows.
                this.View.UpdateBankTXGridForSideBySideReconciliation(this.SideBySideReconciliation ?? false);
                if (this.SideBySideReconciliation == true)
                {
                    await FindBankAccountMatchesAsync(txDataModel?.TransactionData, false);
                }
                else
                {
                    await FindMatchesAsync(txDataModel?.TransactionData, false);
                }
            }
        }

        #region Wizard Step 4
        /// <summary>
        /// Side-by-side matching. It keeps only the journal chosen by JournalId and only that
        /// journal's accounts whose bank account number equals the first file line's account
        /// number. It loads their unreconciled entries into the side pane, and then lists the file
        /// lines that the bank feed service maps to one of those accounts.
        /// </summary>
        public async Task FindBankAccountMatchesAsync(IEnumerable<BankFeedTransactionData> transactions, bool appendToList)
        {
            var allFileTxs = transactions.ToList();
            // Only the first line's account number is read, so a file mixing several bank accounts
            // is matched against the first one alone; an empty file gives null here.
            var bankAccountNumber = allFileTxs.Select(t => t.AccountNumber).FirstOrDefault();

            // The cached journal is fetched again through GetJournal so that its accounts are
            // complete; keying by JournalID lets each file line look up its journal by ID.
            var journals = (await Task.Run(() => _journalList
                .Where(j => j.JournalID == JournalId)
                .Select(jn => new FormattedJournal(EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(jn.JournalID))))
            ))
            .ToDictionary(jn => jn.JournalID);

            // The same account can sit in several journal-account links; grouping by ID and taking
            // the first wraps each account once, which keeps the dictionary keys unique.
            var accounts = journals.Values
                .SelectMany(jn => jn.JournalAccounts.Select(ja => ja.Account))
                .ToLookup(
                    a => a.AccountID,
                    a => new FormattedAccount(a))
                .ToDictionary(
                    a => a.Key,
                    a => a.First()
                );

            accounts = accounts.Where(a => bankAccountNumber == a.Value.BankAccountNumber).ToDictionary(a => a.Key, a => a.Value);

            // AccountId becomes the first matching account's ID; it keeps its earlier value when
            // no account matches.
            if (accounts.Any())
            {
                this.AccountId = accounts.First().Value.AccountID;
            }


            var journalEntries = new BindingList<UISelectableJournalEntry>();
            var reconciliationCandidates = new List<ReconciliationAggregate>();
            // For each kept account, the unreconciled entries dated up to now are loaded and
            // tagged with their matter numbers. Only entries not yet matched are added to the side
            // pane, each carrying its transaction's account codes.
            accounts.ForEach(a =>
            {
                var res = AccountingService.FindUnreconciledJournalEntries((long)this.JournalId, a.Key, DateTime.Now);
                reconciliationCandidates.Add(res);
                var entries = new BindingList<FormattedJournalEntry>(res.UnreconciledEntries.Select(entry => EntityTranslatorService.Translate<JournalEntry>(entry)).Select(x => new FormattedJournalEntry(x)).ToList());
                var matterNumbers =
                    AccountingService.GetMatterNumbersForTransactions(
                        entries.Select(f => f.TransactionID).Distinct().ToList());

                foreach (var entry in entries)
                {
                    string matterNumberString;
                    // Entries whose transaction has no matter numbers keep MatterNumbers unset.
                    if (matterNumbers.TryGetValue(entry.TransactionID, out matterNumberString))
                    {
                        entry.MatterNumbers = matterNumberString;
                    }
                }
                foreach (var jje in entries.Where(aje => !aje.IsMatched))
                {
                    jje.TransactionAccountCodes = res.TransactionAccountCodes[jje.TransactionID];
                    journalEntries.Add(new UISelectableJournalEntry(jje));
                }

            });


            // The side pane is filled before the file lines are matched, so the user sees the
            // ledger entries first.
            View.UpdateSideBySideJournalEntries(journalEntries);

            IList<BankFeedJournalSpec> journalSpecs = null;

            // Only the journal specs are used here; the existing-match and new-posting outputs are
            // required by the call but discarded.
            await Task.Run(() =>
            {
                IList<BankFeedExistingMatch> existingMatches; // not applicable to side and side reconciliation
                IList<BankFeedNewPostingMatch> newPostings; // not applicable to side and side reconciliation
                BankFeedService.FindCashbookMatches(allFileTxs, out journalSpecs, out existingMatches, out newPostings);
                // Not applicable to side by side reconciliation - BankFeedService has different functions for each purpose.
            });



            // Keyed by bank transaction ID, so each file line finds its journal and account spec;
            // ToDictionary throws if the service returns two specs for one line.
            var journalSpecMap = journalSpecs.ToDictionary(tx => tx.BankTransactionID);
            // Lines with no spec, or whose spec names an account outside the filtered set, are
            // dropped entirely here; FindMatchesAsync instead adds such lines back as skipped.
            var ll = new BindingList<UIBankFeedTransaction>(allFileTxs
                .Where(td => journalSpecMap.ContainsKey(td.BankTransactionID) && accounts.ContainsKey(journalSpecMap[td.BankTransactionID].AccountID))
                .Select(td =>
                {
                    var jspec = journalSpecMap[td.BankTransactionID];
                    return new UIBankFeedTransaction(td, WorkItem)
                    {
                        Journal = journals[jspec.JournalID],
                        Account = accounts[jspec.AccountID],
                    };
                })
                .ToList());

            ll.ForEach(tx =>
            {
                // The lambda captures the shared side-pane list and filters it when called, so it
                // reflects entries reconciled since the grid was loaded: for account IDs [5], it
                // returns the account-5 entries whose IsReconciled is still false.
                tx.ConvertToUIJournalEntry = (ids =>
                    {
                        return (from je in journalEntries where ids.Contains(je.AccountID) && je.IsReconciled == false select je).ToList();
                    });

            });

            View.OnUpdateData(ll, appendToList);
        }

        /// <summary>
        /// Finds the matches.
        /// </summary>
        /// <remarks>Tx = Transactions, Jspec=Journal Specification, pm=Payment Matches</remarks>
        public async Task FindMatchesAsync(IEnumerable<BankFeedTransactionData> transactions, bool appendToList)
        {
            var allFileTxs = transactions.ToList();
            IList<BankFeedJournalSpec> journalSpecs = null;
            IList<BankFeedExistingMatch> existingMatches = null;
            IList<BankFeedNewPostingMatch> newPostings = null;
            // Every cached journal is fetched again on the thread pool; unlike the side-by-side
            // path, no journal filter applies here.
            var journals = (await Task.Run(() => _journalList.Select(jn => new FormattedJournal(EntityTranslatorService.Translate<Journal>(AccountingService.GetJournal(jn.JournalID)))))).ToDictionary(jn => jn.JournalID, jn => jn);
            var accounts = journals.Values
                .SelectMany(jn => jn.JournalAccounts.Select(ja => ja.Account))
                .ToLookup(a => a.AccountID, a => new FormattedAccount(a))
                .ToDictionary(
                    a => a.Key,
                    a => a.First()
                );

            // AccountId becomes the first account of the first journal, replacing whatever the
            // reader supplied.
            if (accounts.Any())
            {
                AccountId = accounts.First().Value.AccountID;
            }

            await Task.Run(() =>
            {
                BankFeedService.FindCashbookMatches(allFileTxs, out journalSpecs, out existingMatches, out newPostings);
            });

            // A spec map keyed by bank transaction ID; the same lines are later tested again to
            // build the skipped rows, so both passes must agree on this filter.
            var journalSpecMap = journalSpecs.ToDictionary(tx => tx.BankTransactionID);
            var ll = new BindingList<UIBankFeedTransaction>(allFileTxs
                .Where(td => journalSpecMap.ContainsKey(td.BankTransactionID) && accounts.ContainsKey(journalSpecMap[td.BankTransactionID].AccountID))
                .Select(td =>
                {
                    var jspec = journalSpecMap[td.BankTransactionID];
                    var tx = new UIBankFeedTransaction(td, WorkItem)
                    {
                        Journal = journals[jspec.JournalID],
                        Account = accounts[jspec.AccountID],
                    };
                    return tx;
                })
                .ToList());
            // Go though matched and save them for later so that we know which value was matched
            var newPostingsMap = newPostings.ToLookup(m => m.BankTransactionID);
            var existingMatchesMap = existingMatches.ToLookup(m => m.BankTransactionID);
            // These two maps are shared by every line in this call, so SetDefaultAction can stop
            // two lines from claiming the same entry or candidate; they start empty on each call,
            // so an appended batch does not see an earlier batch's claims.
            var matchedMap = new Dictionary<long, bool>();
            var postingMap = new Dictionary<BankFeedAllocationTarget, bool>();
            // The first EFT payment method is used as the payment of each receipt lodgement built
            // below.
            var aEFTMethod = AccountingService.FindPaymentMethods().FirstOrDefault(pm => pm.PaymentMethodType == (int)PaymentMethodType.EFTPayment);

            ll.ForEach(tx =>
            {
                // Reset first, so that the reasons appended later in this pass, such as an
                // unresolved invoice, are the only ones on the line.
                tx.SkipReason = string.Empty;

                if (newPostingsMap.Contains(tx.BankTransactionID))
                {
                    // Candidates from all records for the line are flattened and sorted by
                    // descending confidence, so SetDefaultAction's first unclaimed pick is the
                    // likeliest one.
                    tx.NewPostingCandidates = newPostingsMap[tx.BankTransactionID]
                        .SelectMany(pm => pm.Candidates)
                        .OrderByDescending(pm => pm.Confidence)
                        .ToList();
                }

                // Resolves a target by the first ID present, in this order: ledger, invoice,
                // matter, allocation account. A target carrying both an invoice ID and a matter ID
                // resolves only to the invoice, and one with none of these IDs gets a skip reason.
                tx.ConvertToUIAllocationTarget = (at =>
                {
                    var uiAt = new UIBankFeedAllocationTarget(at);
                    if (at.ControlledMoneyLedgerID.HasValue)
                    {
                        var lg = this.AccountingService.GetControlledMoneyLedger((long)at.ControlledMoneyLedgerID);
                        uiAt.AllocationTargetType = AllocationTargetTypes.MatterCredits;
                        uiAt.Target = new FormattedMatter(this.EntityTranslatorService.Translate<Matter>(lg.Matter));
                    }
                    else if (at.InvoiceID.HasValue)
                    {
                        // Looks up the single invoice with a one-row page; when the search returns
                        // nothing, the target stays null and the line records why.
                        uiAt.Target = AccountingService.FindInvoicesByCriteria(new InvoiceSearchCriteria { InvoiceIDs = new long[] { (long)at.InvoiceID } }, new PageInfo(0, 1)).Select(iv => EntityTranslatorService.Translate<FormattedInvoice>(iv)).FirstOrDefault();
                        if (uiAt.Target == null)
                        {
                            tx.SkipReason += "There is an invoice ID but not matched." + Environment.NewLine;
                        }
                    }
                    else if (at.MatterID.HasValue)
                    {
                        uiAt.Target = BusinessCoreClientService.GetMatterByID((long)at.MatterID);
                    }
                    else if (at.AllocationAccountID.HasValue)
                    {
                        uiAt.Target = new FormattedAccount(AccountingService.FindAccounts(new WebService.ServiceContracts.Accounting.DataTypes.AccountSearchCriteria { AccountIDs = new long[] { at.AllocationAccountID.Value } }).FirstOrDefault());
                        
                    }
                    else
                        tx.SkipReason += "There is no Ledger ID, no Invoice ID, no Matter ID matched." + Environment.NewLine;

                    return uiAt;
                });

                if (existingMatchesMap.Contains(tx.BankTransactionID))
                {
                    // IDs from all existing-match records are flattened and ordered by descending
                    // confidence; a line with none gets an empty list, so SetDefaultAction can
                    // enumerate it without a null check.
                    tx.ExistingMatches = existingMatchesMap[tx.BankTransactionID]
                          .SelectMany(et => et.JournalEntries)
                          .OrderByDescending(et => et.Confidence)
                          .Select(et => et.JournalEntryID)
                          .ToList();
                }
                else
                {
                    tx.ExistingMatches = new List<long>();
                }

                // Loads the requested entries for the line's account in one unbounded page. An
                // entry is pre-selected when it is the line's matched entry, and it gets a
                // confidence label and payment reference from the service's match data.
                tx.ConvertToUIJournalEntry = ((ids) =>
                {
                    return AccountingService.FindJournalEntries(tx.Account.AccountID, new TransactionCriteria
                    {
                        JournalEntryIDs = ids.ToArray()
                    }, new PageInfo(0, int.MaxValue)).JournalEntries.Build(je =>
                    {
                        var entry = new UISelectableJournalEntry(EntityTranslatorService.Translate<JournalEntry>(je)) { IsSelected = (je.JournalEntry.JournalEntryID == tx.MatchedJournalEntryID) };

                        entry.Confidence = GetConfidence(tx.BankTransactionID, je.JournalEntry.JournalEntryID);
                        entry.PaymentRef = GetPaymentRef(tx.BankTransactionID, je.JournalEntry.JournalEntryID);
                        return entry;
                    });
                });

                // Each receipt line is given a lodgement update that clears a banked EFT lodgement
                // for its amount, date and account. A trust-type journal gives a trust lodgement
                // and any other journal a general one. PostEntries sends it only when the user
                // picks the lodgement action.
                if (tx.Type == TransactionType.Receipt)
                {
                    var aLodgement = new Lodgement
                    {
                        State = (short)LodgementState.Banked,
                        Type = (short)((tx.Journal.JournalType == (short)JournalType.Trust) ? LodgementType.Trust : LodgementType.General),
                        ReceivedOn = tx.Date,
                        AccountID = tx.Account.AccountID,
                        JournalID = tx.Journal.JournalID,
                        Amount = tx.Amount,
                        AllocationMemo = tx.Description,
                        Payment =
                            new Payment
                            {
                                EFTReference = tx.Description,
                                PaymentMethod = aEFTMethod,
                                PaymentMethodID = aEFTMethod.PaymentMethodID,
                            }
                    };

                    tx.LodgementUpdate = new LodgementUpdate
                    {
                        Action = LodgementUpdateType.Clear,
                        Lodgement = aLodgement,
                        Payment = aLodgement.Payment,
                    };
                }

                // Setting the PostingMethod
                if (tx.Journal != null && tx.Account != null)
                    this.SetDefaultAction(tx, tx.Journal.JournalID, tx.Account.AccountID, matchedMap, postingMap);
            });

            // Lines that failed the earlier filter are added after the matched ones, with action
            // Skip and one reason: no spec at all, or a spec whose account is not among the loaded
            // journals' accounts.
            allFileTxs.Where(td => !journalSpecMap.ContainsKey(td.BankTransactionID) || !accounts.ContainsKey(journalSpecMap[td.BankTransactionID].AccountID)).Select(td =>
                {
                    var tx = new UIBankFeedTransaction(td, WorkItem);
                    tx.PostingMethod = BankPostingAction.Skip;
                    
                    if (!journalSpecMap.ContainsKey(td.BankTransactionID))
                    {
                        tx.SkipReason += "There is no matched bank account " + td.AccountNumber + "." + Environment.NewLine;
                    }

                    else if (!accounts.ContainsKey(journalSpecMap[td.BankTransactionID].AccountID))
                    {
                        tx.SkipReason += string.Format("There is no matched Account {0}.{1}", journalSpecMap[td.BankTransactionID].AccountID, Environment.NewLine);
                    }

                    return tx;
                }).ForEach(ll.Add);

            View.OnUpdateData(ll, appendToList);

            // Turns the service's numeric confidence into a label using inclusive lower bounds:
            // 100 gives "Very High", 80 gives "High", 50 gives "Medium", 30 gives "Low", and 10,
            // or a missing match, gives an empty string.
            string GetConfidence(Guid bankTransactionId, long? journalEntryID)
            {
                var matchedData = existingMatches?.FirstOrDefault(a => a.BankTransactionID == bankTransactionId);
                if (matchedData == null) return string.Empty;

                var matched = matchedData.JournalEntries?.FirstOrDefault(a => a.JournalEntryID == journalEntryID);
                if (matched == null) return string.Empty;
                var confidence = matched.Confidence;

                if (confidence >= VeryHighConfidence)
                    return "Very High";

                if (confidence >= HighConfidence)
                    return "High";

                if (confidence >= MediumConfidence)
                    return "Medium";

                if (confidence >= LowConfidence)
                    return "Low";

                return string.Empty;
            }

            // Returns an empty string when the line has no match record, and null when the record
            // exists but does not list this entry.
            string GetPaymentRef(Guid bankTransactionId, long? journalEntryID)
            {
                var matchedData = existingMatches?.FirstOrDefault(a => a.BankTransactionID == bankTransactionId);

                if (matchedData == null) return string.Empty;

                var matched = matchedData.JournalEntries?.FirstOrDefault(a => a.JournalEntryID == journalEntryID);

                return matched?.PaymentRef ?? null;
            }
        }
        #endregion

        #region Async To Unmatched

        public async Task SaveToUnmatched(Dictionary<BankFeedTransactionData, long?> entries)
        {
            // Runs on the thread pool; each bank line is saved with its optional value from the
            // dictionary.
            await Task.Run(() => BankFeedService.SaveUnmatchedBankFeedEntries(entries));
        }

        public async Task<IList<BankFeedTransactionData>> GetUnmatched(long accountId)
        {
            var result = await Task.Run(() => BankFeedService.GetUnmatchedBankFeedEntries(accountId));
            // Only the list of unmatched entries is returned; the rest of the service's result is
            // dropped.
            return result.UnmatchedEntries;
        }

        public void DeleteUnmatchedRows(List<long> deleteIds)
        {
            // Unlike the other two calls, this one is synchronous and blocks the caller until the
            // service returns.
            BankFeedService.DeleteUnmatchedBankFeedEntries(deleteIds);
        }

        /// <summary>
        /// Inclusive lower bounds for GetConfidence's labels, checked from highest to lowest.
        /// </summary>
        private const int VeryHighConfidence = 100;
        private const int HighConfidence = 75;
        private const int MediumConfidence = 50;
        private const int LowConfidence = 25;
        #endregion

        #region Private Methods

        /// <summary>
        /// Gives a line its first action: the likeliest existing entry that no earlier line took is
        /// matched; else the likeliest new posting that no earlier line took is posted (its target
        /// shown in the posting pane); else a line coded to an account is processed to it; else it
        /// is left for the cashbook. The maps hold what earlier lines took.
        /// </summary>
        private void SetDefaultAction(UIBankFeedTransaction tx, long journalId, long accountId,
            IDictionary<long, bool> matchedMap, IDictionary<BankFeedAllocationTarget, bool> postingMap)
        {
            // Casting to nullable makes FirstOrDefault return null when every ID is claimed. For
            // example, if one line has matches [7, 9] and the next line has [7], the first takes 7
            // and the second finds none, so it falls through to the new-posting candidates.
            long? match = tx.ExistingMatches.Cast<long?>().FirstOrDefault(id => !matchedMap.ContainsKey(id.Value));
            var candidate = tx.NewPostingCandidates?.FirstOrDefault(c => !postingMap.ContainsKey(c));
            if (match.HasValue)
            {
                matchedMap[match.Value] = true;
                tx.MatchedJournalEntryID = match;
                tx.PostingMethod = BankPostingAction.Matched;
            }
            else if (candidate != null)
            {
                postingMap[candidate] = true;
                tx.NewPostingAllocationTarget = tx.ConvertToUIAllocationTarget(candidate);
                tx.PostingMethod = BankPostingAction.New;
            }
            else
            {
                // Process is chosen only when the line carries an allocation account ID; every
                // other line gets Post.
                tx.PostingMethod = tx.AllocationAccountID.HasValue ? BankPostingAction.Process : BankPostingAction.Post;
            }
        }

        private bool ValidateTransactionData(IEnumerable<BankFeedTransactionData> data)
        {
            // An empty file is rejected at once, before any service call.
            if (!data.Any()) return false;

            var minDate = data.Min(d => d.Date.Date);
            var maxDate = data.Max(d => d.Date.Date);
            // Stretches the upper bound to the last millisecond of the final day, so entries from
            // 3 to 5 March are searched from 3 March 00:00 through 5 March 23:59:59.999.
            maxDate = maxDate.AddDays(1).AddMilliseconds(-1);

            var accounts = data.Select(d => d.AccountID).Distinct().ToList();
            var accountDataForThisPeriodExists = false;
            accounts.ForEach(acc =>
            {
                // Stops querying once any account has transactions in the period, since one hit is
                // enough to raise the warning.
                if (accountDataForThisPeriodExists) return;

                var criteria = new TransactionCriteria
                {
                    AccountID = acc,
                    EntryDateBound1 = minDate,
                    EntryDateBound2 = maxDate
                };
                var result = AccountingService.FindTransactions(criteria, new PageInfo());
                if (result != null && result.Transactions.Count > 0)
                {
                    accountDataForThisPeriodExists = true;
                }
            });

            if (accountDataForThisPeriodExists)
            {
                // The default button is No, so confirming with Enter aborts the import.
                var answer = ShowMessageDialog("The system already contains account transactions for this period. Are you sure you want to continue?", "Warning", MessageBoxIcon.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2);
                if (answer != DialogResult.Yes)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Save all permitted changes which have been made to the list of journalEntries using side
        /// by side reconciliation
        /// </summary>
        public async Task PostSideBySideMatches(IList<UISelectableJournalEntry> journalEntries, IList<UIBankFeedTransaction> bankEntries)
        {
            // Var that contains the matched account IDs / Journal entry IDs
            var entries = new Dictionary<long, Tuple<long, DateTime>>();

            // The matched journal entry id's
            journalEntries.ForEach(e => entries[e.JournalEntryID] = new Tuple<long, DateTime>(e.AccountID, (DateTime)e.EntryDate));

            // If the save throws, the await rethrows it here, so the success message is not shown
            // and the bank entries are kept.
            await Task.Run(() =>
            {
                BankFeedService.SaveSideBySideCashbookMatches(entries);
            });

            //All posting tasks succeeded
            MessageBoxService.Show("All matches were successfully imported.", "Bank Import", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Clearing the bound list empties the grid once the save has returned.
            bankEntries.Clear();

            return;
        }


        /// <summary>
        /// Save/Update all matches and/or allocations in database.
        /// </summary>
        public async Task PostEntries(IList<UIBankFeedTransaction> bankEntries)
        {
            // Skipped lines are not sent. Each instruction fills only the field for its action:
            // matched entry, new posting state or lodgement update. Lines set to Process or Post
            // carry just the bank transaction.
            var instructions = bankEntries
                .Where(tx => tx.PostingMethod != BankPostingAction.Skip)
                .Select(tx => new BankFeedTransactionPosting
                {
                    BankTransaction = tx.Inner,
                    JournalEntryID = tx.PostingMethod == BankPostingAction.Matched ? tx.MatchedJournalEntryID : null,
                    NewPosting = tx.PostingMethod == BankPostingAction.New ? tx.NewPosting.GetState() : null,
                    Lodgement = tx.PostingMethod == BankPostingAction.Lodgement ? tx.LodgementUpdate : null,
                })
                .ToList();

            // The result lists one fault per failed line; an empty list means every instruction
            // was saved.
            var result = await Task.Run(() => BankFeedService.SaveCashbookMatches(instructions));

            if (result.Count == 0)
            {
                //All posting tasks succeeded
                MessageBoxService.Show("All matches and postings were successfully imported.", "Bank Import", MessageBoxButtons.OK, MessageBoxIcon.Information);
                bankEntries.Clear();
            }
            else
            {
                //Associate the posting errors with bank transaction that failed posting
                foreach (var fault in result)
                {
                    // Faults whose line is no longer in the list are ignored.
                    var tx = bankEntries.FirstOrDefault(x => x.BankTransactionID == fault.BankTransactionID);
                    if (tx != null)
                        tx.SetEntityError(fault.Fault.Message ?? fault.Fault.ToString());
                }

                // Keep error entries so that the user can review the issues
                MessageBoxService.Show("Some postings were unsuccessful, please review the errors and try again.", "Bank Import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Succeeded lines are removed so that only the failed ones stay for review; the
                // snapshot via ToList lets the loop remove items from the list it filtered without
                // breaking enumeration.
                bankEntries.Where(x => !x.HasError).ToList().ForEach(x => bankEntries.Remove(x));
            }
        }

        public PaymentData GetPaymentInfo(UIBankFeedTransaction tx)
        {
            // A type missing from the map yields this empty PaymentData with no method ID.
            var paymentData = new PaymentData();

            if (_paymentMethodsMap.ContainsKey(tx.PaymentMethodType))
            {
                paymentData = new PaymentData { PaymentMethodID = _paymentMethodsMap[tx.PaymentMethodType] };
                // The payment reference goes into the field for the line's type: EFT reference,
                // cheque number or IFT reference. Other types get only the method ID.
                if (tx.PaymentMethodType == PaymentMethodType.EFTPayment)
                {
                    paymentData.EFTReference = tx.PaymentReference;
                }
                else if (tx.PaymentMethodType == PaymentMethodType.ChequePayment)
                {
                    paymentData.ChequeNumber = tx.PaymentReference;
                }
                else if (tx.PaymentMethodType == PaymentMethodType.IFTPayment)
                {
                    paymentData.IFTReference = tx.PaymentReference;
                }
            }

            return paymentData;
        }

        #endregion

    }
}
