/*
 * Presents and saves trust-account payments: it holds the payment's journal entry and its
 * allocation lines, keeps each line's trust balances current, and commits through the accounting
 * service. CreatePayment or LoadPayment must run first, since they set the journalEntry and
 * allocations fields that TryUpdateZeroAmount, TryUpdateEmptyDescription, LoadSupplierLineItems
 * and Commit all read. Setting a line's matter target, toggling ProtectedTrust, or changing the
 * bank account re-runs RefreshAllocation, which turns the matter's account summary into the
 * balances the line shows. Commit saves either one trust payment or, when a disbursement is given,
 * a trust payment paired with an office-side EFT payment against that disbursement. The
 * accounting-event path (LoadEventData, GetAccountingEvent) works on the view's AllocationTargets
 * rather than the allocations field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.EventArgs;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.Accounting.Library.Utils;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Accounting.Library.Expressions;
using SelbeRa.Accounting.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using SelbeRa.SmartClient.Accounting.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.Events;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class TrustPaymentViewPresenter : BaseAccountingPresenter<ITrustPaymentView>
    {
        #region Member Fields

        /// <summary>
        /// Current entry being edited. CreatePayment, LoadPayment and LoadEventData replace it, and
        /// Commit and GetAccountingEvent read and change it.
        /// </summary>
        FormattedJournalEntry journalEntry;
        /// <summary>
        /// Lines for the direct-entry path. CreatePayment and LoadPayment replace it with a new
        /// empty list and hand the same instance to the view, and Commit builds the saved lines
        /// from it.
        /// </summary>
        ItemTrackingList<FormattedAllocationTarget> allocations;

        long _journalId;

        // supplier path parameters
        private long? _supplierTaxCode;
        /// <summary>
        /// Set by LoadSupplierLineItems to the matched supplier's id, or back to null when the
        /// payee has no supplier record.
        /// </summary>
        public long? contextSupplierId = null;
        /// <summary>
        /// Setter that auto re-fetches the list of AllocationTargets when you change it.
        /// </summary>
        private long? _accountID
        {
            get { return _accountID_; }
            set
            {
                // The backing field is written before the refresh because RefreshAllocation reads
                // _accountID to narrow balances to this account.
                _accountID_ = value;
                // Every assignment, even of the same value, recomputes the balances of all current
                // lines.
                RefreshAllAllocations();
            }
        }
        /// <summary>
        /// Null until BankAccountChanged is called; while null, RefreshAllocation uses whole-matter
        /// trust figures instead of per-account ones.
        /// </summary>
        private long? _accountID_;

        /// <summary>
        /// Set only by CreatePayment(UnallocatedEntry) and forwarded with the saved payment on both
        /// Commit paths.
        /// </summary>
        public long? UnallocatedEntryID { get; set; }

        /// <summary>
        /// Loaded by LoadSupplierLineItems so each disbursement's cost centre id can be matched to
        /// a cost centre object.
        /// </summary>
        private IList<UICostCentre> _costCentres;

        #endregion


        #region Workflow Methods

        public override void OnCloseView()
        {
            base.CloseView();
        }

        #endregion


        #region Service Accessor Methods

        /// <summary>
        /// The payment argument is used only when the prototype has no payment or its
        /// PaymentMethodID is 0; otherwise the prototype's own payment is kept.
        /// </summary>
        public FormattedJournalEntry CreatePayment(Payment payment = null)
        {
            // Prototype dated now with a zero amount; the amount is later recomputed from the
            // lines at commit.
            JournalEntry journalEntry = TransactionUtils.MakePrototypePayment(null, DateTime.Now, 0, null, null);
            this.journalEntry = new FormattedJournalEntry(journalEntry);

            // LE-21230, LE-21129: no longer guarantees that the payment will exist.
            if (this.journalEntry.Transaction.Payment == null ||
                this.journalEntry.Transaction.Payment.PaymentMethodID == default(long))
                this.journalEntry.Transaction.Payment = new FormattedPayment(payment ?? new Payment());

            // Starting a new list drops any lines from an earlier payment.
            allocations = new ItemTrackingList<FormattedAllocationTarget>();

            View.UpdateView(this.journalEntry, allocations);
            return this.journalEntry;
        }

        public FormattedJournalEntry CreatePayment(UnallocatedEntry unallocatedEntry)
        {
            // The cast selects the Payment overload instead of calling this one again, so the
            // entry and lines are reset before the unallocated entry's values are copied in.
            this.CreatePayment((Payment)null);
            this.UnallocatedEntryID = unallocatedEntry.UnallocatedEntryID;

            FormattedTransaction transaction = this.journalEntry.Transaction;
            transaction.Amount = unallocatedEntry.Amount;
            transaction.Description = unallocatedEntry.Memo;
            transaction.OriginalDate = unallocatedEntry.OriginalDate;
            // Both the original and the transaction date take the unallocated entry's original
            // date.
            transaction.TransactionDate = unallocatedEntry.OriginalDate;

            // Division is passed as null; the view is given the entry's journal and cash account.
            this.View.SetJournalAccount(null, unallocatedEntry.JournalID, unallocatedEntry.CashAccountID);
            return this.journalEntry;
        }

        /// <summary>
        /// Puts the remaining amount on the first line whose AmountApplied is 0. For example, with
        /// lines of 100 and 0 and 150 remaining, the second line's EditAmount becomes 150 and true
        /// is returned. Returns false when there is no zero line or the amount is not positive.
        /// </summary>
        public bool TryUpdateZeroAmount(decimal amountRemaining)
        {
            FormattedAllocationTarget firstFDA = this.allocations.FirstOrDefault(a => a.AmountApplied == 0);

            if (firstFDA != null && amountRemaining > 0)
            {
                firstFDA.EditAmount = amountRemaining > 0 ? amountRemaining : 0;
                return true;
            }

            return false;
        }

        public void TryUpdateEmptyDescription(string description)
        {
            // A null or empty description changes nothing.
            if (string.IsNullOrEmpty(description))
                return;

            // Only the first line with an empty description is filled, so each call fills at most
            // one line.
            FormattedAllocationTarget uninitializedAllocation = this.allocations.FirstOrDefault(a => string.IsNullOrEmpty(a.Description));

            if (uninitializedAllocation != null)
                uninitializedAllocation.Description = description;
        }

        /// <summary>
        /// Adopts the caller's entry as the current one and adds an empty payment if it has none.
        /// The line list is still started empty, so lines are not loaded from the entry.
        /// </summary>
        public FormattedJournalEntry LoadPayment(FormattedJournalEntry journalEntry)
        {
            this.journalEntry = journalEntry;
            if (journalEntry.Transaction.Payment == null)
            {
                journalEntry.Transaction.Payment = new FormattedPayment();
            }
            allocations = new ItemTrackingList<FormattedAllocationTarget>();
            View.UpdateView(journalEntry, allocations);
            return journalEntry;
        }

        /// <summary>
        /// Deliberately empty; callers may call it before Commit and rely on Commit's own checks.
        /// </summary>
        public void AssertCanCommit(FormattedAccountingDivision division, FormattedJournal journal, Account account)
        {
            // no extra assertions here that wouldn't be done at commit anyway, yet.
        }

        public FormattedTransaction Commit(FormattedAccountingDivision division, FormattedJournal journal, Account account, FormattedDisbursement disbursement, string attachments)
        {
            List<AllocationTarget> allocationTargets = new List<AllocationTarget>();
            // The saved lines are the Inner objects of the tracked lines, in list order.
            foreach (FormattedAllocationTarget fallocation in this.allocations)
            {
                allocationTargets.Add(fallocation.Inner);
            }

            // Captured before the save; it is used only by the path without a disbursement.
            BillingStatusType billingStatus = this.journalEntry.BillingStatusType;

            // Update amount to be the sum of allocation targets
            this.journalEntry.Transaction.Amount = allocationTargets.Sum(a => a.AmountApplied);
            // Payments of all types will always be made open
            this.journalEntry.Transaction.Payment.PaymentStatus = (Int16)PaymentStatusType.Unpaid;
            // Payments of all types will never be visible to the user until they are deposited
            this.journalEntry.Transaction.Payment.ReceiptStatus = (Int16)ReceiptStatusType.Unprocessed;

            // Placeholder only; both branches replace it with the saved transaction.
            FormattedTransaction payment = new FormattedTransaction(new Transaction());

            if (disbursement != null)
            {
                // Trust side of the paired save: the chosen division, journal and account with
                // every line and the unallocated entry id.
                PaymentEventData eventPaymentInfo = new PaymentEventData()
                {
                    DivisionID = division.DivisionID,
                    JournalID = journal.JournalID,
                    AccountID = account.AccountID,
                    ReferenceNumber = journalEntry.Transaction.ReferenceNumber,
                    Amount = journalEntry.Transaction.Amount,
                    OtherParty = journalEntry.Transaction.OtherEntityName,
                    OtherEntityAddress = journalEntry.Transaction.OtherEntityAddress,
                    EntityID = journalEntry.Transaction.OtherEntityID,
                    PaymentInfo = this.EntityTranslatorService.Translate<PaymentData>(journalEntry.Transaction.Payment.Inner),
                    Allocations = allocationTargets.ToArray(),
                    UnallocatedEntryID = this.UnallocatedEntryID
                };

                // Made through CreateAllocation, so setting Target below raises PropertyChanged;
                // the target is a disbursement, not a matter, so RefreshAllocation leaves the
                // balances untouched.
                FormattedAllocationTarget unTaxedFaT = this.CreateAllocation();

                List<AllocationTarget> paymentAllocationTarget = new List<AllocationTarget>();
                paymentAllocationTarget.Add(unTaxedFaT.Inner);

                IList<TaxCodeDefinition> definitions = AccountingClientServices.FindTaxCodeDefinitions();
                unTaxedFaT.AllocationTargetType = AllocationTargetTypes.ExistingDisbursement;
                unTaxedFaT.TaxExpression = AccountingExpressions.Tax(definitions);
                unTaxedFaT.TaxComponentExpression = AccountingExpressions.TaxComponent(definitions);
                unTaxedFaT.Target = disbursement;
                unTaxedFaT.TaxCode = disbursement.TaxCode;
                // Takes the tax of the first trust line, so this path needs at least one line;
                // First throws on an empty list.
                unTaxedFaT.Tax = allocationTargets.First().Tax;
                unTaxedFaT.TaxExclusive = false;
                // The single office-side line carries the whole trust total.
                unTaxedFaT.EditAmount = journalEntry.Transaction.Amount;


                // Second prototype entry supplying the reference number, payee and entity for the
                // office-side payment.
                JournalEntry eventData = TransactionUtils.MakePrototypePayment(null, DateTime.Now, 0, null, null);
                FormattedJournalEntry formattedEvent = new FormattedJournalEntry(eventData);
                eventData.Transaction.Payment = new Payment();
                eventData.Transaction.OtherEntityName = "Firm";
                eventData.Transaction.OtherEntityAddress = "";

                //Allocation to the disbursement
                AccountType? defaultAccountType = disbursement != null ? AccountType.TrustBalance : null;
                // First office journal linked to the payment's division; this path needs one to
                // exist, because its accounts are read next.
                FormattedJournal defaultJournal = AccountingService.FindJournals(JournalType.Office)
                                                                               .Where(jn => jn.OfficeAccountingDivisions.Any(oad => oad.DivisionID == division.DivisionID))
                                                                               .Select(jn => new FormattedJournal(EntityTranslatorService.Translate<Journal>(jn)))
                                                                               .FirstOrDefault();

                // The journal account whose type is TrustBalance. SingleOrDefault throws if more
                // than one matches.
                Account defaultAccount = defaultJournal.JournalAccounts.Where(ja => ja.AccountType == (short)defaultAccountType.Value)
                    .Select(ja => ja.Account)
                    .SingleOrDefault();

                // Office-side amount is the sum of its one line.
                eventData.Transaction.Amount = paymentAllocationTarget.Sum(a => a.AmountApplied);
                eventData.Transaction.Payment.PaymentStatus = (Int16)PaymentStatusType.Unpaid;
                eventData.Transaction.Payment.ReceiptStatus = (Int16)ReceiptStatusType.Unprocessed;

                // Maps each payment method type to the id of its first method; the EFTPayment
                // lookup below throws if no such method exists.
                Dictionary<PaymentMethodType, long> paymentMethodIds = AccountingService.FindPaymentMethods()
                    .ToLookup(pm => (PaymentMethodType)pm.PaymentMethodType)
                    .ToDictionary(lk => lk.Key, lk => lk.First().PaymentMethodID);

                // Office side: the office journal and its trust-balance account, paid by EFT, with
                // one line against the disbursement and the trust total as its amount.
                PaymentEventData paymentInfo = new PaymentEventData
                {
                    DivisionID = division.DivisionID,
                    JournalID = defaultJournal.JournalID,
                    AccountID = defaultAccount.AccountID,
                    ReferenceNumber = eventData.Transaction.ReferenceNumber,
                    Amount = journalEntry.Transaction.Amount,
                    OtherParty = eventData.Transaction.OtherEntityName,
                    OtherEntityAddress = eventData.Transaction.OtherEntityAddress,
                    EntityID = eventData.Transaction.OtherEntityID,
                    PaymentInfo = new PaymentData { PaymentMethodID = paymentMethodIds[PaymentMethodType.EFTPayment] },
                    Allocations = paymentAllocationTarget.ToArray()
                };
                TransactionAggregate savedPayment;
                // One call saves both sides. The first out value is the trust payment shown to the
                // user and the second is discarded. The description is "[Payment from <title>]"
                // followed by the entry's description, or the trust-payment memo for the payee
                // when there is none.
                AccountingService.SaveTrustPaymentForDisbursement(
                    journalEntry.Transaction.TransactionDate,
                    string.Format("{0} {1}", "[Payment from " + Properties.Resources.AccountingTrustConfig_Title + "]",
                                                 journalEntry.Transaction.Description ?? string.Format(MemoResources.TrustPayment, journalEntry.Transaction.OtherEntityName) ?? ""),
                    journalEntry.Transaction.Memo,
                    eventPaymentInfo,
                    paymentInfo,
                    out savedPayment,
                    out TransactionAggregate _);


                // The returned result is the trust-side payment.
                payment = new FormattedTransaction(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Transaction>(savedPayment));

                this.MessageBoxService.Show(string.Format("Payment {0} to {1} recorded. Payment against disbursement {2} recorded",
                    payment.ReferenceNumber,
                    payment.OtherEntityName,
                    disbursement.ReferenceNumber),
                    UIResources.TrustAccount + " Payment Saved",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            else
            {
                // Single-payment path: one save carrying the billing status and attachments, with
                // an empty attachment string sent as null.
                TransactionAggregate transaction = AccountingService.SaveTrustPaymentWithAttachments(new PaymentUpdate()
                {
                    DivisionID = division.DivisionID,
                    JournalID = journal.JournalID,
                    CashAccountID = account.AccountID,
                    ReferenceNumber = this.journalEntry.Transaction.ReferenceNumber,
                    TransactionDate = this.journalEntry.Transaction.TransactionDate,
                    Amount = this.journalEntry.Transaction.Amount,
                    OtherEntityName = this.journalEntry.Transaction.OtherEntityName,
                    OtherEntityAddress = this.journalEntry.Transaction.OtherEntityAddress,
                    OtherEntityID = this.journalEntry.Transaction.OtherEntityID,
                    Description = this.journalEntry.Transaction.Description ?? string.Format(MemoResources.TrustPayment, this.journalEntry.Transaction.OtherEntityName) ?? "",
                    Memo = this.journalEntry.Transaction.Memo,
                    UnallocatedEntryID = this.UnallocatedEntryID,
                    PaymentInfo = this.EntityTranslatorService.Translate<PaymentData>(this.journalEntry.Transaction.Payment.Inner),
                    BillingStatus = billingStatus,
                    Allocations = allocationTargets.ToArray(),
                    Attachments = string.IsNullOrEmpty(attachments) ? null : attachments
                });

                payment = new FormattedTransaction(EntityTranslatorService.Translate<LANBEREX.Infrastructure.Domain.Transaction>(transaction));

                this.MessageBoxService.Show(string.Format("Payment {0} to {1} recorded",
                    payment.ReferenceNumber,
                    payment.OtherEntityName),
                    UIResources.TrustAccount + " Payment Saved",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            // Only the first non-null ledger entry across the saved journal entries is announced;
            // when there is none, no event fires.
            LedgerEntry ledgerEntry = payment.JournalEntries.SelectMany(je => je.LedgerEntries).FirstOrDefault(le => le != null);
            if (null != ledgerEntry)
            {
                // Published globally so subscribers outside this work item can react to the new
                // entry.
                this.WorkItem.EventTopics["event://LANBEREX.Accounting/LedgerEntryCommitted"].Fire(this, new LedgerEntryCommittedEventArgs(ChangedEventType.Added, ledgerEntry), null, PublicationScope.Global);
            }

            return payment;

        }

        public void LoadEventData(TrustPaymentEvent aEvent)
        {
            // Goes through the view to get a new entry; the lines below go to
            // View.AllocationTargets, not the allocations field.
            this.journalEntry = View.CreateTransaction((Payment)null);
            var taxInclusive = aEvent.EventInfo.TaxInclusive;

            FormattedTransaction transaction = this.journalEntry.Transaction;
            var definitions = AccountingClientServices.FindTaxCodeDefinitions();
            transaction.Payment = new FormattedPayment(this.EntityTranslatorService.Translate<Payment>(aEvent.EventInfo.PaymentInfo));
            aEvent.EventInfo.Allocations.ForEach((AllocationTarget at) => {
                // Built directly rather than through CreateAllocation, so PropertyChanged is not
                // hooked and balances are not refreshed when the target is set.
                FormattedAllocationTarget faat = new FormattedAllocationTarget
                {
                    AllocationTargetType = at.AllocationTargetType
                };
                // Only MatterJob and UnbilledFees lines with a MatterID get a matter target; every
                // other line keeps a null target.
                if (at.AllocationTargetType == AllocationTargetTypes.MatterJob || at.AllocationTargetType == AllocationTargetTypes.UnbilledFees)
                {
                    if (at.MatterID.HasValue)
                    {
                        faat.Target = ModuleServices.GetMatterByID(at.MatterID.Value);
                    }
                }
                faat.ReferenceNumber = at.ReferenceNumber;
                faat.BillingTaxCode = at.BillingTaxCode;
                faat.Description = at.Description;
                faat.TaxCode = at.TaxCode;
                // EditAmount is set last, after type, target and tax code are in place.
                faat.EditAmount = at.AmountApplied;

                this.View.AllocationTargets.Add(faat);
            });

            this.journalEntry.AccountID = aEvent.EventInfo.AccountID;
            transaction.JournalID = aEvent.EventInfo.JournalID;
            transaction.DivisionID = aEvent.EventInfo.DivisionID;
            transaction.Amount = aEvent.EventInfo.Amount;
            transaction.Description = aEvent.Description;
            transaction.Memo = aEvent.Memo;
            // Use the OriginalDate from Backoffice so WIP item dates are synced
            if (aEvent.EventInfo.OriginalDate != DateTime.MinValue)
                transaction.OriginalDate = aEvent.EventInfo.OriginalDate;
            transaction.OtherEntityName = aEvent.EventInfo.OtherParty;
            transaction.OtherEntityAddress = aEvent.EventInfo.OtherEntityAddress;
            transaction.ReferenceNumber = aEvent.EventInfo.ReferenceNumber;
            // The transaction date is reset to today whatever the event time was.
            transaction.TransactionDate = DateTime.Today;
            // Entries loaded from an event are always typed as bill-of-costs payments.
            transaction.TransactionType = (short)TransactionType.BillOfCostsPayment;
            // The view selects journal and account only when both ids are non-zero, so a zero id
            // leaves the current selection.
            if (aEvent.EventInfo.JournalID != 0 && aEvent.EventInfo.AccountID != 0)
            {
                this.View.SetJournalAccount(aEvent.EventInfo.DivisionID, aEvent.EventInfo.JournalID, aEvent.EventInfo.AccountID);
            }

            this.View.UpdateView(this.View.AllocationTargets);
        }

        /// <summary>
        /// Needs journalEntry to be set first by LoadEventData or CreatePayment. Unlike Commit, it
        /// marks the payment Paid and Deposited.
        /// </summary>
        public IAccountingEvent GetAccountingEvent(long divisionId, long journalId, Account account)
        {
            List<AllocationTarget> allocationTargets = new List<AllocationTarget>();
            // Lines come from the view's collection, matching what LoadEventData filled.
            foreach (FormattedAllocationTarget fallocation in this.View.AllocationTargets)
            {
                allocationTargets.Add(fallocation.Inner);
            }
            // Payments of any type will always be visible immediately
            this.journalEntry.Transaction.Payment.PaymentStatus = (Int16)PaymentStatusType.Paid;
            this.journalEntry.Transaction.Payment.ReceiptStatus = (Int16)ReceiptStatusType.Deposited;

            TrustPaymentEvent paymentEvent = new TrustPaymentEvent();
            // The event time is the transaction date, not the moment of the call.
            paymentEvent.EventTime = this.journalEntry.Transaction.TransactionDate;
            paymentEvent.Description = this.journalEntry.Transaction.Description;
            paymentEvent.Memo = this.journalEntry.Transaction.Memo;
            paymentEvent.EventInfo = new PaymentEventData
                             {
                                 OriginalDate = this.journalEntry.Transaction.OriginalDate,
                                 DivisionID = divisionId,
                                 JournalID = journalId,
                                 AccountID = account.AccountID,
                                 ReferenceNumber = this.journalEntry.Transaction.ReferenceNumber,
                                 Amount = this.journalEntry.Transaction.Amount,
                                 OtherParty = this.journalEntry.Transaction.OtherEntityName,
                                 OtherEntityAddress = this.journalEntry.Transaction.OtherEntityAddress,
                                 PaymentInfo = this.EntityTranslatorService.Translate<PaymentData>(this.journalEntry.Transaction.Payment.Inner),
                                 Allocations = allocationTargets
                                };

            return paymentEvent;
        }


        /// <summary>
        /// New lines default to a matter job with tax code 1, tax exclusive. Subscribing here makes
        /// later Target or ProtectedTrust changes refresh the line's balances.
        /// </summary>
        public FormattedAllocationTarget CreateAllocation()
        {
            var allocation = new FormattedAllocationTarget
            {
                AllocationTargetType = AllocationTargetTypes.MatterJob,
                TaxCode = 1,
                TaxExclusive = true
            };
            allocation.PropertyChanged += allocation_PropertyChanged;
            return allocation;
        }

        /// <summary>
        /// Lets callers recompute one line's balances without changing a watched property.
        /// </summary>
        public void ForceRefresh(FormattedAllocationTarget allocation)
        {
            RefreshAllocation(allocation);
        }

        void allocation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property changes, such as the amount or the description, do not trigger a
            // refresh.
            if (e.PropertyName != "Target" && e.PropertyName != "ProtectedTrust")
                return;

            FormattedAllocationTarget change = (FormattedAllocationTarget)sender;
            RefreshAllocation(change);
        }

        /// <summary>
        /// Summary trust balances are negated for display. With TrustBalance -500,
        /// ProtectedTrustAmount 100 and no bank account, an unprotected line gets 500 - 100 = 400
        /// for both TargetAccountBalance and TargetBalance, while a protected line gets 500 for
        /// both. A positive summary balance such as 50 shows as -50 (an overdraft). A target that
        /// is neither null nor a matter leaves every balance as it was.
        /// </summary>
        private void RefreshAllocation(FormattedAllocationTarget allocation)
        {
            if (allocation.Target == null)
            {
                allocation.TargetAccountBalance = null;
                return;
            }
            else if (allocation.Target is FormattedMatter)
            {
                SummarisedFormattedMatter update = GetMatterSummary((FormattedMatter)(object)allocation.Target);
                decimal? trustBalance = update.MatterAccountSummary.TrustBalance;
                // Kept as the whole-matter figure while trustBalance may be narrowed to the
                // selected bank account.
                decimal? trustBalance2 = update.MatterAccountSummary.TrustBalance;
                if (_accountID.HasValue && update.MatterAccountSummary.TrustAccountAmounts != null)
                {
                    // An account missing from the per-account totals counts as zero.
                    trustBalance = (update.MatterAccountSummary.TrustAccountAmounts.ContainsKey(_accountID.Value) ? update.MatterAccountSummary.TrustAccountAmounts[_accountID.Value].Total : 0M);
                }
                if (allocation.ProtectedTrust)
                {
                    allocation.TargetAccountBalance = -trustBalance;
                    allocation.TargetBalance = -trustBalance2;
                }
                else
                {
                    // Money available outside protected trust, floored at zero by the next line.
                    decimal balance = -trustBalance2.GetValueOrDefault() - update.MatterAccountSummary.ProtectedTrustAmount.GetValueOrDefault();
                    balance = Math.Max(0, balance);

                    // With a bank account whose total is -300 and 400 available, this gives
                    // min(300, 400) = 300. A null trustBalance makes the comparison false and
                    // yields min(0, balance) = 0.
                    allocation.TargetAccountBalance = -trustBalance < 0 ? -trustBalance : Math.Min(-trustBalance.GetValueOrDefault(), balance);
                    allocation.TargetBalance = -trustBalance2 < 0 ? -trustBalance2 : Math.Max(balance, 0); // can be negative as we allow overdrafts on matters
                }

                // A missing protected amount is stored as 0.
                allocation.ProtectedTrustAmount = update.MatterAccountSummary.ProtectedTrustAmount ?? 0;

                // Whole-matter cleared balance, assigned as returned; with a bank account chosen
                // it is replaced below by the negated per-account total, or 0 when the account is
                // absent.
                allocation.TargetClearedBalance = update.MatterAccountSummary.ClearedTrustBalance;
                if (_accountID.HasValue && update.MatterAccountSummary.ClearedTrustAccountAmounts != null)
                {
                    allocation.TargetClearedBalance = -(update.MatterAccountSummary.ClearedTrustAccountAmounts.ContainsKey(_accountID.Value) ? update.MatterAccountSummary.ClearedTrustAccountAmounts[_accountID.Value].Total : 0M);
                }
            }
        }
        #endregion
        /// <summary>
        /// A payee that is a supplier, with the journal chosen: the supplier's unpaid disbursements on
        /// matters become the payment's lines, each paid from its matter's trust money at the supplier's
        /// tax code. A payee that is no supplier adds nothing.
        /// </summary>
        public void LoadSupplierLineItems(FormattedEntity entity, long journalId)
        {
            // Stored before the supplier lookup, so it is set even when the payee is no supplier.
            _journalId = journalId;
            // Only the first page of size one is requested, so at most one supplier is matched.
            Supplier supplier = AccountingService.FindSuppliersByCriteria(new SupplierSearchCriteria { EntityID = entity.EntityID }, new PageInfo(0, 1))
                .Select(sa => EntityTranslatorService.Translate<Supplier>(sa)).FirstOrDefault();
            contextSupplierId = supplier?.SupplierID;
            // Returns before any lines are added, with contextSupplierId already cleared to null.
            if (supplier == null) return;
            _supplierTaxCode = supplier.DefaultTaxCode;
            _costCentres = AccountingService.FindCostCentres(new CostCentreCriteria()).Select(cc => new UICostCentre(cc)).ToList();

            // Fetches every unpaid disbursement for the supplier in one page of int.MaxValue.
            var unpaid = AccountingService.FindDisbursementsByCriteria(new WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria
            {
                SupplierID = supplier.SupplierID,
                PaymentStatus = new[] { PaymentStatusType.Unpaid }
            }, new PageInfo(0, int.MaxValue));
            // Disbursements with no matter are skipped.
            foreach (Disbursement disbursement in unpaid.Select(d => d.Disbursement).Where(d => d.MatterID.HasValue))
            {
                FormattedAllocationTarget line = CreateAllocation();
                // Setting Target on a line from CreateAllocation triggers RefreshAllocation, so
                // the matter's trust balances are filled in right away.
                line.Target = ModuleServices.GetMatterByID(disbursement.MatterID.Value);
                line.Description = disbursement.Description;
                // The supplier's default tax code wins over the disbursement's own.
                line.TaxCode = _supplierTaxCode ?? disbursement.TaxCode;
                // Null when the disbursement's cost centre id has no match.
                line.CostCentre = _costCentres.FirstOrDefault(cc => cc.CostCenterID == disbursement.CostCentreID);
                line.EditAmount = disbursement.Amount;
                // Appends to the current list, which CreatePayment or LoadPayment must already
                // have created; calling again adds the same disbursements again.
                allocations.Add(line);
            }
            View.UpdateView(allocations);
        }

        public void BankAccountChanged(long accountID)
        {
            // Goes through the property setter so every line's balances are recomputed for this
            // account.
            this._accountID = accountID;
        }

        private void RefreshAllAllocations()
        {
            // Before CreatePayment or LoadPayment there are no lines, so only the account id is
            // stored.
            if (allocations == null) return;
            foreach (FormattedAllocationTarget allocation in allocations)
                RefreshAllocation(allocation);
        }

        /// <summary>
        /// Builds the payment note report for a saved transaction and opens a print preview titled
        /// with the report title and reference number.
        /// </summary>
        public void PrintPaymentNote(FormattedTransaction transaction)
        {
            //call entity to get person name for user
            FormattedEmployee currentEmployee = GetEmployeeByUserName(transaction.CreatedBy);
            if (transaction.OtherEntity != null)
            {
                FormattedEntity details = new FormattedEntity(transaction.OtherEntity);
            }

            PaymentNoteReportData reportData = new PaymentNoteReportData
            {
                ReportTitle = UIResources.TrustPaymentNote,
                Transaction = transaction
            };

            ReportContext newReportContext = new ReportContext();
            // The division id goes into the report context's state only when the transaction has
            // one.
            if (transaction.DivisionID.HasValue)
            {
                newReportContext.State["DivisionID"] = transaction.DivisionID.Value;
            }

            PaymentNoteReport report = ReportRegistryService.CreateReport<PaymentNoteReport>("report://Accounting/PaymentNoteReport", newReportContext);

            report.SetData(reportData);
            PrintingService.ShowPrintPreview(reportData.ReportTitle + " " + transaction.ReferenceNumber, report);
        }

        /// <summary>
        /// Returns auto texts of the given type, each wrapped for the UI.
        /// </summary>
        public IList<UIAutoText> GetAutoTexts(short type)
        {
            IList<AutoText> autoTexts = AccountingService.FindAutoText(new AutoTextCriteria { Type = type });

            return autoTexts.Select(at => new UIAutoText(at)).ToList() ??
                   new List<UIAutoText>();
        }
    }
}
