/*
 * Runs a bank reconciliation screen for one journal and account. It loads the unreconciled
 * entries, the adjustments and the unmatched bank-feed lines, and recomputes the adjusted bank
 * balance and the out-of-balance figure whenever the user ticks entries or edits adjustments. A
 * draft for each journal/account pair is kept in one global configuration entry: OnViewReady reads
 * it, SaveDraft writes it, and LoadJournalEntries uses CurrentState to pre-tick entries and
 * restore adjustments. CurrentState must be assigned before LoadJournalEntries runs, because the
 * background load reads it. Commit posts the ticked entries, clears the draft, fires a committed
 * event, previews and uploads a PDF report, then reloads the same account and date.
 */
using System;
using Task = System.Threading.Tasks.Task;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using DevExpress.XtraReports.UI;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using IxmeVex.Infrastructure.Client.Interface.Services;
using LANBEREX.Infrastructure.Library.Threading;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Holds the result of the most recent load in its fields; the print, commit and balance
    /// methods all work on that state until the next LoadJournalEntries replaces it.
    /// </summary>
    public class ReconcileActionViewPresenter : BaseAccountingPresenter<IReconcileActionView>
    {
        /// <summary>
        /// Used only by FileReport to upload exported PDF reports.
        /// </summary>
        [ServiceDependency]
        public IStorageService StorageService { get; set; }

        /// <summary>
        /// Supplies the unmatched bank-feed lines that feed the out-of-balance figure.
        /// </summary>
        [ServiceDependency]
        public IBankFeedService BankFeedService { get; set; }

        /// <summary>
        /// Set by LoadJournalEntries. SaveDraft does nothing while this or journal is null.
        /// </summary>
        private Account account;
        private Journal journal;
        /// <summary>
        /// The entries shown for ticking. Each item's IsReconciled flag is what Commit posts and
        /// SaveDraft stores, and list changes trigger CalculateOutOfBalance.
        /// </summary>
        private BindingList<FormattedJournalEntry> _journalEntries;
        private BindingList<UIReconciliationAdjustment> _adjustmentEntries;
        /// <summary>
        /// Bank-feed entries dated on or before the reconcile date; their signed total is
        /// subtracted from the out-of-balance figure.
        /// </summary>
        private List<BankFeedTransactionData> _unmatcheds;
        /// <summary>
        /// Server result of the last load; its TransactionAccountCodes are reused when Commit
        /// builds the final report.
        /// </summary>
        private ReconciliationAggregate _reconciliationAggregate;
        /// <summary>
        /// Built on the UI thread only after a load succeeds, so SetStatementBalance and
        /// CalculateOutOfBalance treat null as "not loaded yet".
        /// </summary>
        private FormattedReconciliation _reconciliation;
        /// <summary>
        /// IDs of entries that were already matched at load time; Commit sends any that are no
        /// longer ticked as entries to unmatch.
        /// </summary>
        private long[] _journalEntriesForUnmatching;

        /// <summary>
        /// Always a date without time, raised to at least the SQL datetime minimum by
        /// LoadJournalEntries.
        /// </summary>
        private DateTime reconcileDate;

        /// <summary>
        /// Root object packed into the global configuration entry; holds one
        /// AccountReconciliationState per journal/account pair.
        /// </summary>
        [DataContract]
        public class ReconciliationState
        {
            public ReconciliationState()
            {
                Initialize();
            }

            [DataMember]
            public IList<AccountReconciliationState> States { get; set; }

            /// <summary>
            /// Copies States into a fresh List, so SaveDraft's Add works on a growable list
            /// whatever collection type the serializer supplied.
            /// </summary>
            [OnDeserialized]
            void OnDeserialize(StreamingContext sc)
            {
                States = new List<AccountReconciliationState>(States);
            }

            /// <summary>
            /// Data contract deserialization does not run constructors, so Initialize is called
            /// here to give States an empty list when the member is absent from the stored data.
            /// </summary>
            [OnDeserializing]
            void OnDeserializing(StreamingContext sc)
            {
                Initialize();
            }

            void Initialize()
            {
                States = new List<AccountReconciliationState>();
            }
        }

        /// <summary>
        /// Draft of one reconciliation in progress: statement balance, date, ticked entries and
        /// user-entered adjustments, keyed by JournalID and AccountID.
        /// </summary>
        [DataContract]
        public class AccountReconciliationState
        {
            /// <summary>
            /// The field, not the property, is the serialized member, so the stored value keeps its
            /// time part while the property getter strips it.
            /// </summary>
            [DataMember(Name = "ReconciliationDate")]
            DateTime _reconciliationDate;
            public AccountReconciliationState(long journalId, long accountId)
            {
                Initialize();
                JournalID = journalId;
                AccountID = accountId;
            }

            [DataMember]
            public long JournalID { get; set; }
            [DataMember]
            public long AccountID { get; set; }
            [DataMember]
            public decimal BankBalance { get; set; }
            /// <summary>
            /// Reading drops the time and forces Unspecified kind: a value stored with a 15:30 time
            /// reads back as midnight of the same day, so comparisons with whole dates line up.
            /// </summary>
            public DateTime ReconciliationDate
            {
                get { return DateTime.SpecifyKind(_reconciliationDate.Date, DateTimeKind.Unspecified); }
                set { _reconciliationDate = DateTime.SpecifyKind(value, DateTimeKind.Unspecified); }
            }
            /// <summary>
            /// Transaction IDs. LoadJournalEntries ticks entries by these only while
            /// ReconciledJournalEntryIDs is empty; SaveDraft only clears this list.
            /// </summary>
            [DataMember]
            public IList<long> ReconciledIDs { get; set; }
            /// <summary>
            /// Journal entry IDs ticked by the user, written by SaveDraft and used first when
            /// LoadJournalEntries pre-ticks entries.
            /// </summary>
            [DataMember]
            public IList<long> ReconciledJournalEntryIDs { get; set; }
            /// <summary>
            /// On load, only adjustments without an UnallocatedEntryID are restored from here; the
            /// rest come from the server.
            /// </summary>
            [DataMember]
            public IList<ReconciliationAdjustment> Adjustments { get; set; }

            /// <summary>
            /// Rewraps each list in a List for the same reason as ReconciliationState: later Clear
            /// calls and reassignments then work on ordinary lists.
            /// </summary>
            [OnDeserialized]
            void OnDeserialized(StreamingContext sc)
            {
                ReconciledIDs = new List<long>(ReconciledIDs);
                ReconciledJournalEntryIDs = new List<long>(ReconciledJournalEntryIDs);
                Adjustments = new List<ReconciliationAdjustment>(Adjustments);
            }

            [OnDeserializing]
            void OnDeserializing(StreamingContext sc)
            {
                Initialize();
            }

            void Initialize()
            {
                ReconciledIDs = new List<long>();
                ReconciledJournalEntryIDs = new List<long>();
                Adjustments = new List<ReconciliationAdjustment>();
            }
        }

        /// <summary>
        /// Stays null when the configuration entry does not exist; SaveDraft creates it on first
        /// save.
        /// </summary>
        private ReconciliationState _reconciliationState;
        private AccountReconciliationState _currentState;

        // This flag is a work around because the OnViewReady is called even on initialization
        // of the view, causing data (required for the view's comboBox control) to be populated
        // prematurely
        private bool isViewReady;

        /// <summary>
        /// Loads the saved drafts. A read or unpack failure is logged and replaced with an empty
        /// state, so a corrupt entry never blocks the screen.
        /// </summary>
        public override void OnViewReady()
        {
            try
            {
                var configDomain = ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "config://SelbeRa/Accounting/BankReconciliationState", "Global", null);
                if (configDomain != null)
                {
                    _reconciliationState = ConfigurationUtils.Unpack<ReconciliationState>(configDomain.ConfigData);
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Cannot read bank reconciliation state, ignoring existing state", ex);
                _reconciliationState = new ReconciliationState();
            }
            // isViewReady is set only after the base call, so SaveDraft ignores anything triggered
            // while the view is still initialising.
            base.OnViewReady();
            isViewReady = true;
        }

        public override void OnCloseView()
        {
            base.OnCloseView();
        }

        /// <summary>
        /// Fetches everything in ExecuteAsync's first delegate and updates the view in the second,
        /// which runs on completion and receives any error. CurrentState must already be set,
        /// because the fetch reads its balance, IDs and adjustments.
        /// </summary>
        public void LoadJournalEntries(Journal journal, Account account, DateTime reconcileDate)
        {
            // Dates below the SQL Server datetime range, such as DateTime.MinValue, are raised to
            // the lowest value the service can accept.
            if (reconcileDate < SqlDateTime.MinValue.Value)
            {
                reconcileDate = SqlDateTime.MinValue.Value;
            }

            this.account = account;
            this.journal = journal;
            // The date part is stored both in the field and in the parameter captured by the
            // background lambda, so both use the same midnight value.
            this.reconcileDate = reconcileDate = reconcileDate.Date;

            decimal unreconciledAmount = 0;

            ExecuteAsync((e) =>
            {
                // The returned reconciliation takes the requested date and the draft's statement
                // balance, so a reload keeps what the user typed.
                _reconciliationAggregate = AccountingService.FindUnreconciledJournalEntries(journal.JournalID, account.AccountID, reconcileDate);
                _reconciliationAggregate.Reconciliation.ReconciliationDate = reconcileDate;
                _reconciliationAggregate.Reconciliation.BankBalance = _currentState.BankBalance;

                // Lookup by transaction ID, used to test whether the transaction a reversal points
                // at is also in this unreconciled list.
                var journalEntryMap = _reconciliationAggregate.UnreconciledEntries.ToLookup(je => je.Transaction.TransactionID);

                // Both sides of every reversal pair present in the list are marked. For example,
                // if transaction 10 reverses transaction 7 and both are listed, keys 10 and 7 are
                // set, and both entries are pre-ticked so they cancel out.
                var reversedTxIds = new Dictionary<long, bool>();
                _reconciliationAggregate.UnreconciledEntries
                                        .Where(je => je.Transaction.ReversesID.HasValue && journalEntryMap.Contains(je.Transaction.ReversesID.Value))
                                        .ForEach(je =>
                                        {
                                            reversedTxIds[je.Transaction.TransactionID] = true;
                                            reversedTxIds[je.Transaction.ReversesID.Value] = true;
                                        });

                // Pre-ticks only entries posted to this account: matched ones, reversal pairs, or
                // saved journal entry IDs. Because && binds tighter than ||, the transaction-ID
                // test applies only when no journal entry IDs were saved.
                _journalEntries = new BindingList<FormattedJournalEntry>(
                                       _reconciliationAggregate.UnreconciledEntries.Select(entry =>
                                       {
                                           var fj = new FormattedJournalEntry(EntityTranslatorService.Translate<JournalEntry>(entry))
                                           {
                                               IsReconciled =
                                                   (entry.JournalEntry.AccountID == account.AccountID)
                                                   && (entry.JournalEntry.IsMatched
                                                       || reversedTxIds.ContainsKey(entry.Transaction.TransactionID)
                                                       || _currentState.ReconciledIDs.Contains(entry.Transaction.TransactionID) && _currentState.ReconciledJournalEntryIDs.Count == 0
                                                       || _currentState.ReconciledJournalEntryIDs.Contains(entry.JournalEntry.JournalEntryID))
                                           };

                                           return fj;
                                       }).ToList());

                // One call returns matter numbers for all distinct transactions; entries with no
                // matter numbers keep their default value.
                var matterNumbersByTransaction = AccountingService.GetMatterNumbersForTransactions(_journalEntries.Select(a => a.TransactionID).Distinct().ToList());
                foreach (var item in _journalEntries)
                {
                    if (matterNumbersByTransaction.TryGetValue(item.TransactionID, out string matterNumbers))
                    {
                        item.MatterNumbers = matterNumbers;
                    }
                    // Indexed directly, so each loaded transaction is expected to have an
                    // account-code entry; Commit uses TryGetValue instead.
                    item.TransactionAccountCodes = _reconciliationAggregate.TransactionAccountCodes[item.TransactionID];
                }

                // Subscribed only after the matter numbers and account codes are set, so those
                // assignments cannot trigger a recalculation mid-load.
                _journalEntries.ListChanged += journalEntries_ListChanged;
                unreconciledAmount = _journalEntries.Sum(je => (decimal?)((je.IsDebit ? 1 : -1) * je.Amount)) ?? 0;

                // Snapshot of the entries matched at load time, compared with the ticked set in
                // Commit.
                _journalEntriesForUnmatching = _journalEntries.Where(a => a.IsMatched).Select(a => a.JournalEntryID).ToArray();

                // Merges draft adjustments the user typed, which have no UnallocatedEntryID yet,
                // with server adjustments. A server row with an UnallocatedEntry becomes an
                // Unallocated adjustment; otherwise it is a GeneralLedger one built from its
                // journal entry and transaction.
                _adjustmentEntries = new BindingList<UIReconciliationAdjustment>(
                                          _currentState.Adjustments
                                                       .Where(ad => !ad.UnallocatedEntryID.HasValue)
                                                       .Union(
                                              _reconciliationAggregate.AdjustmentEntries.Select(aed => new ReconciliationAdjustment()
                                              {
                                                  AdjustmentType = aed.UnallocatedEntry != null ? ReconciliationAdjustmentType.Unallocated : ReconciliationAdjustmentType.GeneralLedger,
                                                  Amount = aed.UnallocatedEntry != null ? aed.UnallocatedEntry.Amount : aed.JournalEntry.Amount,
                                                  IsDebit = aed.UnallocatedEntry != null ? aed.UnallocatedEntry.IsDebit : aed.JournalEntry.IsDebit,
                                                  Description = aed.UnallocatedEntry != null ? aed.UnallocatedEntry.Memo : aed.Transaction.Description,
                                                  TransactionDate = aed.UnallocatedEntry != null ? aed.UnallocatedEntry.OriginalDate : aed.Transaction.TransactionDate,
                                                  UnallocatedEntryID = aed.UnallocatedEntry?.UnallocatedEntryID,
                                                  LodgementID = aed.UnallocatedEntry?.LodgementID
                                              })
                                          ).Select(ad => new UIReconciliationAdjustment(ad, this.WorkItem)).ToList()
                                      );
                _adjustmentEntries.ListChanged += journalEntries_ListChanged;
                // Rows added through the grid start as Unallocated adjustments dated on the
                // reconcile date.
                _adjustmentEntries.AddingNew += (s1, e1) =>
                {
                    var reconciliationAdjustment = new UIReconciliationAdjustment(this.WorkItem)
                    {
                        TransactionDate = this.reconcileDate,
                        AdjustmentType = ReconciliationAdjustmentType.Unallocated
                    };

                    e1.NewObject = reconciliationAdjustment;
                };

                // Compares date parts only, so bank-feed lines timed later on the reconcile date
                // are still included.
                _unmatcheds = BankFeedService.GetUnmatchedBankFeedEntries(this.account.AccountID).UnmatchedEntries
                    .Where(j => j.Date.Date <= reconcileDate.Date).ToList();
            },
            (e) =>
            {
                // On failure the message is shown and UpdateView is skipped, so the view keeps its
                // previous contents.
                if (e.Error != null)
                {
                    MessageBoxService.Show(e.Error.Message, UIResources.BankReconciliation, 
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                View.UpdateLookUp(EnumUtils.ToBindingList<ReconciliationAdjustmentType, ReconciliationAdjustmentTypeInfo>());
                // Creating _reconciliation here is what lets CalculateOutOfBalance and
                // SetStatementBalance start working.
                _reconciliation = new FormattedReconciliation(_reconciliationAggregate.Reconciliation);
                _reconciliation.CreatedOn = DateTime.Today;
                _reconciliation.CreatedBy = Identity.Name;

                View.UpdateView(_reconciliation, _reconciliationAggregate.Journal, _reconciliationAggregate.Account, _journalEntries, _adjustmentEntries, _unmatcheds);
            }, null);
        }

        public ReconciliationState ReconciliationStates { get { return _reconciliationState; } }

        /// <summary>
        /// Must be assigned the draft for the target journal/account before LoadJournalEntries
        /// runs.
        /// </summary>
        public AccountReconciliationState CurrentState { get { return _currentState; } set { _currentState = value; } }

        /// <summary>
        /// Ignored until a load has completed; otherwise it updates the balance and pushes new
        /// totals to the view.
        /// </summary>
        public void SetStatementBalance(decimal statementBalance)
        {
            if (_reconciliation != null)
            {
                _reconciliation.BankBalance = statementBalance;
                CalculateOutOfBalance();
            }
        }

        /// <summary>
        /// Additions, edits and deletions recompute the totals; resets and moves leave the totals
        /// unchanged.
        /// </summary>
        private void journalEntries_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded
                || e.ListChangedType == ListChangedType.ItemChanged
                || e.ListChangedType == ListChangedType.ItemDeleted)
                CalculateOutOfBalance();
        }

        /// <summary>
        /// Returns -1 when nothing is loaded, so Commit treats an unloaded screen as out of balance
        /// and asks for confirmation.
        /// </summary>
        public decimal CalculateOutOfBalance()
        {
            if (_journalEntries == null || _adjustmentEntries == null || _reconciliation == null || _reconciliationAggregate == null)
            {
                return -1;
            }

            // Unticked entries dated before the day after the reconcile date count as uncleared
            // deposits; later ones count as outstanding cheques. Debits are signed negative and
            // credits positive, each rounded to cents. For example, an unticked debit of 100.004
            // on the reconcile date adds -100.00 to the first sum.
            var reconDate = reconcileDate;
            var uncleardepositsBalance = _journalEntries.Where(entry => entry.EntryDate < reconDate.AddDays(1) && !entry.IsReconciled).Sum(tx => (decimal?)Math.Round((tx.IsDebit ? -1 : 1) * tx.Amount, 2)) ?? 0;
            var outstandingChequesBalance = _journalEntries.Where(entry => reconDate.AddDays(1) <= entry.EntryDate && !entry.IsReconciled).Sum(tx => (decimal?)Math.Round((tx.IsDebit ? -1 : 1) * tx.Amount, 2)) ?? 0;

            // Adjustments are signed debit-positive. Unallocated ones go into
            // creditAdjustmentAmount and GeneralLedger ones into debitAdjustmentAmount, whatever
            // their own debit or credit side.
            decimal creditAdjustmentAmount = Convert.ToDecimal(_adjustmentEntries.Where(tx => tx.AdjustmentType == ReconciliationAdjustmentType.Unallocated).Sum(tx => (tx.IsDebit ? 1 : -1) * tx.Amount));
            decimal debitAdjustmentAmount = Convert.ToDecimal(_adjustmentEntries.Where(tx => tx.AdjustmentType == ReconciliationAdjustmentType.GeneralLedger).Sum(tx => (tx.IsDebit ? 1 : -1) * tx.Amount));

            // Bank-feed payments count positive and every other type negative.
            decimal federationUnmatchedAmount = Convert.ToDecimal(_unmatcheds.Sum(tx => (tx.Type == TransactionType.Payment ? 1 : -1) * tx.Amount));

            // Example: bank 1000, uncleared -100, outstanding 50, one unallocated debit adjustment
            // of 20 gives 1000 + 100 + 50 - 20 = 1130. With a book balance of 1130 and no
            // unmatched lines, the out-of-balance figure is 0.
            decimal adjustedBankBalance = (Convert.ToDecimal(_reconciliation.BankBalance) - uncleardepositsBalance + outstandingChequesBalance)
                                        - creditAdjustmentAmount - debitAdjustmentAmount;
            decimal outOfBalance = (adjustedBankBalance - Convert.ToDecimal(_reconciliation.BookBalance)) - federationUnmatchedAmount;

            // Stored on the reconciliation so the printed report shows the same adjusted balance
            // as the screen.
            _reconciliation.AdjustedBankBalance = adjustedBankBalance;

            View.UpdateCalculations(adjustedBankBalance, outOfBalance, federationUnmatchedAmount);

            return outOfBalance;
        }

        /// <summary>
        /// Builds the reconciliation report from the current screen state, and adds a trust ledger
        /// summary for trust journals. It overwrites the aggregate's AdjustmentEntries with the
        /// user's current adjustments.
        /// </summary>
        public XtraReport[] GetPrintOut()
        {
            // GeneralLedger adjustments must have TargetAccountID set, since .Value is read.
            // Unallocated ones take Debit, then Credit, then 0 as their amount.
            _reconciliationAggregate.AdjustmentEntries = _adjustmentEntries.Select(ae => new AdjustmentEntryData()
            {
                JournalEntry = (ae.AdjustmentType == ReconciliationAdjustmentType.Unallocated) ? null : new JournalEntry()
                {
                    AccountID = ae.TargetAccountID.Value,
                    Amount = ae.Amount,
                    IsDebit = ae.IsDebit
                },
                Transaction = (ae.AdjustmentType == ReconciliationAdjustmentType.Unallocated) ? null : new Transaction()
                {
                    TransactionDate = ae.TransactionDate,
                    Description = ae.Description,
                    Amount = ae.Amount
                },
                UnallocatedEntry = (ae.AdjustmentType == ReconciliationAdjustmentType.Unallocated) ? new UnallocatedEntry()
                {
                    OriginalDate = ae.TransactionDate,
                    Memo = ae.Description,
                    IsDebit = ae.Inner.IsDebit,
                    Amount = ae.Debit ?? ae.Credit ?? 0,
                    UnallocatedEntryID = ae.UnallocatedEntryID ?? 0
                } : null
            }).ToArray();

            // Deferred query, evaluated again for each report list built below, so all lists
            // reflect the current ticks.
            var unreconciledEntries = _journalEntries.Where(je => !je.IsReconciled);

            // Unticked debits are listed as receipts in doubt and unticked credits as payments in
            // doubt; adjustments are split the same way by IsDebit.
            var data = new FormattedReconciliationAggregate(_reconciliationAggregate)
            {
                Reconciliation = _reconciliation,
                Account = new FormattedAccount(account),
                ReceiptsInDoubt = new BindingList<FormattedJournalEntry>(unreconciledEntries.Where(je => je.IsDebit).ToList()),
                PaymentsInDoubt = new BindingList<FormattedJournalEntry>(unreconciledEntries.Where(je => !je.IsDebit).ToList()),
                DebitAdjustments = new BindingList<UIAdjustmentEntry>(
                    _reconciliationAggregate.AdjustmentEntries.Select(ae => new UIAdjustmentEntry(ae)).Where(je => je.IsDebit).ToList()
                ),
                CreditAdjustments = new BindingList<UIAdjustmentEntry>(
                    _reconciliationAggregate.AdjustmentEntries.Select(ae => new UIAdjustmentEntry(ae)).Where(je => !je.IsDebit).ToList()
                ),
                UnreconciledEntries = new BindingList<FormattedJournalEntry>(unreconciledEntries.ToList()),
                AdjustmentEntries = new BindingList<UIAdjustmentEntry>(_reconciliationAggregate.AdjustmentEntries.Select(je => new UIAdjustmentEntry(je)).ToList())
            };

            var report = ReportRegistryService.CreateReport<BankReconciliationReport>("report://LANBEREX.SmartClient.Accounting/BankReconciliationReport");

            report.SetData(data);

            // For trust journals, a second report covers the journal's trust ledgers up to the
            // reconciliation date.
            if (journal.JournalType == (short)JournalType.Trust)
            {
                var trustLedgersReport = AccountingService.GetTrustLedgerReport(new TrustLedgersReportCriteria
                {
                    JournalID = _reconciliation.JournalID,
                    PeriodEnding = _reconciliation.ReconciliationDate
                });
                var report2 = ReportRegistryService.CreateReport<TrustLedgersReport>("Trust Ledger Summary");
                report2.SetData(new FormattedTrustLedgersReportData(trustLedgersReport));

                return new XtraReport[] { report, report2 };
            }
            else
                return new XtraReport[] { report };
        }

        /// <summary>
        /// Lists only unticked credits whose payment uses the cheque payment method type; entries
        /// without a payment or method are left out.
        /// </summary>
        public XtraReport[] GetUnpresentedChequesPrintOut()
        {
            var unreconciledEntries = _journalEntries.Where(je => !je.IsReconciled);

            var data = new FormattedReconciliationAggregate(_reconciliationAggregate)
            {
                Reconciliation = _reconciliation,
                Account = new FormattedAccount(account),
                PaymentsInDoubt = new BindingList<FormattedJournalEntry>(unreconciledEntries.Where(je => !je.IsDebit && je.Transaction.Payment != null && je.Transaction.Payment.PaymentMethod != null && je.Transaction.Payment.PaymentMethod.PaymentMethodType == (short)PaymentMethodType.ChequePayment).ToList())
            };

            var report = ReportRegistryService.CreateReport<UnpresentedChequesReport>("report://Accounting/UnpresentedChequesReport");
            report.SetData(data);
            return new XtraReport[] { report };
        }

        /// <summary>
        /// Asks for confirmation, with No as the default, whenever the figure is non-zero,
        /// including the -1 returned when nothing is loaded.
        /// </summary>
        public void Commit()
        {
            if (this.CalculateOutOfBalance() != decimal.Zero)
            {
                if (this.ShowMessageDialog(UIResources.BankReconciliationVarianceWarning, UIResources.BankReconciliation, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    return;
                }
            }

            var journalEntries = _journalEntries.Where(entry => entry.IsReconciled).Select(entry => entry.JournalEntryID).ToArray();
            // Entries that were matched at load time but are now unticked are sent so the service
            // can unmatch them.
            var unmatchingJournalEntries = _journalEntriesForUnmatching.Where(a => !journalEntries.Contains(a)).ToArray();

            var reconciliationAggregate = AccountingService.ReconcileJournalEntries(
                        journal.JournalID,
                        _reconciliationAggregate.Account.AccountID,
                        _reconciliation.ReconciliationDate,
                        _reconciliation.BankBalance,
                        journalEntries,
                        _adjustmentEntries.Select(te => te.Inner).ToArray(),
                        unmatchingJournalEntries
                        );
            MessageBoxService.Show(string.Format("Reconciled {0} to {1:d}", _reconciliationAggregate.Account.AccountName, _reconciliation.ReconciliationDate), "Account Reconciled", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Clears the ticked IDs and adjustments in this account's draft but keeps its date and
            // balance, then fires the committed event for subscribers in this WorkItem.
            SaveDraft(true);
            WorkItem.EventTopics["Accounting.BankReconciliationCommitted"].Fire(this, EventArgs.Empty, WorkItem, PublicationScope.WorkItem);

            // The returned aggregate lacks account codes, so they are copied from the load-time
            // map; transactions without an entry keep none.
            var aggregate = EntityTranslatorService.Translate<FormattedReconciliationAggregate>(reconciliationAggregate);

            foreach (var fje in aggregate.ReconciledEntries)
            {
                if (_reconciliationAggregate.TransactionAccountCodes.TryGetValue(fje.TransactionID, out var accountCodes))
                {
                    fje.TransactionAccountCodes = accountCodes;
                }
            }
            foreach (var fje in aggregate.UnreconciledEntries)
            {
                if (_reconciliationAggregate.TransactionAccountCodes.TryGetValue(fje.TransactionID, out var accountCodes))
                {
                    fje.TransactionAccountCodes = accountCodes;
                }
            }

            var report = ReportRegistryService.CreateReport<BankReconciliationReport>("report://LANBEREX.SmartClient.Accounting/BankReconciliationReport");
            report.SetData(aggregate);
            PrintingService.ShowPrintPreview(UIResources.BankReconciliation, report);

            var reconResultId = aggregate.Reconciliation.ReconciliationID;
            // The PDF is uploaded and its location is recorded against the new reconciliation ID.
            var reconReportLocation = FileReport(report, "BankReconciliation", reconResultId);
            AccountingService.FileReconciliationReport(reconResultId, reconReportLocation);

            // Reloads the same account and date so the view shows what is still unreconciled after
            // the commit.
            LoadJournalEntries(journal, account, _reconciliation.ReconciliationDate);
        }

        /// <summary>
        /// Saves this journal/account draft, or empties it when clearState is true, inside the
        /// single global state. It does nothing before the view is ready or before a load has set
        /// the account and journal. Failures are logged, not thrown.
        /// </summary>
        public void SaveDraft(bool clearState)
        {
            if (!isViewReady || account == null || journal == null)
            {
                return;
            }

            try
            {
                AccountReconciliationState accountReconciliation = null;
                if (_reconciliationState != null)
                {
                    accountReconciliation = _reconciliationState
                        .States
                        .FirstOrDefault(ar => ar.AccountID == account.AccountID && ar.JournalID == journal.JournalID);
                }
                else
                {
                    _reconciliationState = new ReconciliationState();
                }

                // The first save for a journal/account pair adds a new entry to the shared state.
                if (accountReconciliation == null)
                {
                    accountReconciliation = new AccountReconciliationState(journal.JournalID, account.AccountID);
                    _reconciliationState.States.Add(accountReconciliation);
                }
                if (clearState)
                {
                    accountReconciliation.ReconciledIDs.Clear();
                    accountReconciliation.ReconciledJournalEntryIDs.Clear();
                    accountReconciliation.Adjustments.Clear();
                }
                else
                {
                    // Stores only the date part, and replaces the saved ID and adjustment lists
                    // with snapshots of the current screen.
                    accountReconciliation.ReconciliationDate = _reconciliation.ReconciliationDate.Date;
                    accountReconciliation.BankBalance = _reconciliation.BankBalance;
                    if (_journalEntries != null)
                    {
                        accountReconciliation.ReconciledJournalEntryIDs = _journalEntries
                                .Where(je => je.IsReconciled)
                                .Select(je => je.JournalEntryID)
                                .ToList();
                    }
                    if (_adjustmentEntries != null)
                    {
                        accountReconciliation.Adjustments = _adjustmentEntries
                            .Select(ae => ae.Inner)
                            .ToList();
                    }
                }
                // The whole state is written back, so one configuration entry holds the drafts for
                // every journal/account pair.
                ConfigurationService
                    .SaveConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global,
                                "config://SelbeRa/Accounting/BankReconciliationState", 
                                "Global", 
                                ConfigurationUtils.Pack(_reconciliationState), null);
            }
            catch (Exception ex)
            {
                Log.Warn("Cannot persist reconciliation state.", ex);
            }
        }

        /// <summary>
        /// Builds, without saving, a received lodgement from an adjustment row. The lodgement type
        /// follows the journal type, and the first EFT payment method is attached when one exists.
        /// </summary>
        public async Task<Lodgement> MakeLodgement(UIReconciliationAdjustment entry)
        {
            // Trust journals lodge trust funds, controlled money journals controlled money, and
            // all others as general.
            var lodgementType = journal.JournalType == (short)JournalType.Trust ? LodgementType.Trust : (journal.JournalType == (short)JournalType.ControlledMoney ? LodgementType.ControlledMoney : LodgementType.General);
            // The adjustment's description serves as both the allocation memo and the EFT
            // reference.
            var lodgement = new Lodgement
            {
                State = (short)LodgementState.Received,
                Type = (short)lodgementType,
                ReceivedOn = entry.TransactionDate,
                AccountID = account.AccountID,
                JournalID = journal.JournalID,
                Amount = entry.Amount,
                AllocationMemo = entry.Description,

                // EFT Reference
                Payment = new Payment
                {
                    EFTReference = entry.Description
                }
            };

            // The payment-method lookup runs on the thread pool so the caller is not blocked; a
            // null result leaves the payment without a method.
            var paymentMethod = await Task.Run(() => this.AccountingService.FindPaymentMethods().Where(pm => pm.PaymentMethodType == (short)PaymentMethodType.EFTPayment).FirstOrDefault());

            if (null != paymentMethod)
            {
                lodgement.Payment.PaymentMethod = paymentMethod;
                lodgement.Payment.PaymentMethodID = paymentMethod.PaymentMethodID;
            }

            return lodgement;
        }

        /// <summary>
        /// Exports the report to a temporary PDF, uploads it under the storage-type location as,
        /// for example, BankReconciliation-42.pdf, and returns the location the storage service
        /// reports. The temporary file is deleted even when the export or upload throws.
        /// </summary>
        private string FileReport(XtraReport report, string storageType, long primaryKey)
        {
            string locationUri = "jalravel:///" + storageType;
            var tempFilePath = System.IO.Path.GetTempFileName();
            try
            {
                report.ExportToPdf(tempFilePath);
                var remoteFile = new RemoteFileInfo
                {
                    FileName = $"{storageType}-{primaryKey}.pdf",
                    Location = new Uri(locationUri),
                    Data = System.IO.File.ReadAllBytes(tempFilePath)
                };
                var result = StorageService.Upload(remoteFile);
                return result.Location.ToString();
            }
            finally
            {
                System.IO.File.Delete(tempFilePath);
            }
        }
    }
}
