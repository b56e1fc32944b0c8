/*
 * Drives the trust receipt entry screen: it fills the view's lookups and builds the receipt from a
 * saved TrustReceiptEvent (LoadEventData) or from a journal entry passed in (LoadData). The
 * receipt can then be saved through the accounting service (Commit) or packed into an event
 * without saving (GetAccountingEvent). The journalEntry and transaction fields hold the state
 * shared by these methods, so one of the two loaders must run before Commit, GetAccountingEvent,
 * SetDefaultDates or LoadUnallocatedEntry. Commit also records the journal that PrintReceipt later
 * uses to find a division.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class TrustReceiptViewPresenter : BaseAccountingPresenter<ITrustReceiptView>
    {
        /// <summary>
        /// Receipt being edited; set by LoadEventData or LoadData, then read by Commit and
        /// GetAccountingEvent.
        /// </summary>
        private FormattedJournalEntry journalEntry;
        /// <summary>
        /// Starts as journalEntry's Transaction; Commit replaces it with the saved transaction the
        /// service returns.
        /// </summary>
        private FormattedTransaction transaction;
        /// <summary>
        /// Set only at the end of Commit and stays 0 until then; PrintReceipt uses it when the
        /// transaction has no division.
        /// </summary>
        private long _journalId;

        /// <summary>
        /// Set by LoadUnallocatedEntry and sent with the receipt in Commit; it stays null for
        /// receipts that do not come from an unallocated entry.
        /// </summary>
        public long? UnallocatedEntryID { get; set; }

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Only trust-type journals are offered, translated into client Journal entities and
            // then wrapped for the lookup.
            IList<Journal> journals = AccountingService
                .FindJournals(JournalType.Trust)
                .Select(jn => EntityTranslatorService.Translate<Journal>(jn)).ToList();

            // The display name of the DisbursementRequested event type goes to the view together
            // with the lookups.
            var eventType = EnumUtils.GetDisplayName(AccountingEventType.DisbursementRequested);
            var accountingDivisions =
                AccountingService.FindAccountingDivisions().Select(
                    dv =>
                        new FormattedAccountingDivision(
                            EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();

            View.UpdateLookUps(accountingDivisions, journals.Select(jn => new FormattedJournal(jn)).ToList(),
                eventType);
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Division, journal and account come from the caller; every other receipt field is read
        /// from journalEntry.Transaction, so a loader must have run first.
        /// </summary>
        public FormattedTransaction Commit(FormattedAccountingDivision division, FormattedJournal journal,
            FormattedAccount account, string attachments)
        {
            // The service takes plain AllocationTarget objects, so each view target is unwrapped
            // through Inner.
            List<AllocationTarget> allocationTargets = new List<AllocationTarget>();
            foreach (var target in View.AllocationTargets)
            {
                allocationTargets.Add(target.Inner);
            }

            // A blank or whitespace description is replaced by MemoResources.TrustReceipt
            // formatted with the other party's name, and an empty attachments string is sent as
            // null.
            var result = AccountingService.SaveTrustReceiptWithAttachments(
                new ReceiptUpdate()
                {
                DivisionID = division.DivisionID,
                JournalID = journal.JournalID,
                CashAccountID = account.AccountID,
                ReferenceNumber = this.journalEntry.Transaction.ReferenceNumber,
                TransactionDate = this.journalEntry.Transaction.TransactionDate,
                OriginalDate = this.journalEntry.Transaction.OriginalDate,
                Amount = this.journalEntry.Transaction.Amount,
                OtherEntityName = this.journalEntry.Transaction.OtherEntityName,
                OtherEntityAddress = this.journalEntry.Transaction.OtherEntityAddress,
                OtherEntityID = this.journalEntry.Transaction.OtherEntityID,
                Description =string.IsNullOrWhiteSpace(this.journalEntry.Transaction.Description) ?  string.Format(MemoResources.TrustReceipt, this.journalEntry.Transaction.OtherEntityName) : this.journalEntry.Transaction.Description,
                Memo = this.journalEntry.Transaction.Memo,
                UnallocatedEntryID = UnallocatedEntryID,
                PaymentInfo =
                     EntityTranslatorService.Translate<PaymentData>(
                        journalEntry.Transaction.Payment.Inner),
                Allocations = allocationTargets.ToArray(),
                Attachments =String.IsNullOrEmpty(attachments) ? null : attachments
            });

            transaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(result));

            // The confirmation text reuses the TrustReceipt memo format, this time filled with the
            // saved reference number and other party name.
            MessageBoxService.Show(string.Format(MemoResources.TrustReceipt, transaction.ReferenceNumber, transaction.OtherEntityName),
                string.Format("{0} Receipt Saved", UIResources.TrustAccount),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Takes the first non-null ledger entry across all journal entries of the saved
            // transaction; if there is none, no committed event is fired.
            var ledgerEntry = transaction.JournalEntries.SelectMany(je => je.LedgerEntries).Where(le => le != null).FirstOrDefault();

            if (ledgerEntry != null)
            {
                // Published with global scope, so subscribers outside this work item are also told
                // about the new ledger entry.
                WorkItem.EventTopics["event://LANBEREX.Accounting/LedgerEntryCommitted"].Fire(this, new LedgerEntryCommittedEventArgs(ChangedEventType.Created, ledgerEntry),
                    null, PublicationScope.Global);
            }

            // The view closes before the journal id is stored, and the returned transaction can
            // still be handed to PrintReceipt.
            OnCloseView();

            _journalId = journal.JournalID;

            return transaction;

        }

        /// <summary>
        /// Starts from a fresh receipt created by the view and fills it and the view's allocation
        /// list from the event data; targets are added to the list, not cleared first.
        /// </summary>
        public void LoadEventData(TrustReceiptEvent aEvent)
        {
            journalEntry = View.CreateReceipt();
            bool taxInclusive = aEvent.EventInfo.TaxInclusive;
            transaction = journalEntry.Transaction;
            AccountingClientServices.FindTaxCodeDefinitions();
            transaction.Payment = new FormattedPayment(EntityTranslatorService.Translate<Payment>(aEvent.EventInfo.PaymentInfo));
            aEvent.EventInfo.Allocations.ForEach(at =>
            {
                FormattedAllocationTarget trgt = new FormattedAllocationTarget()
                {
                    AllocationTargetType = at.AllocationTargetType
                };
                // A matter is looked up only for MatterJob or UnappliedUnpaid targets that carry a
                // MatterID; other targets keep no Target.
                if (at.AllocationTargetType == AllocationTargetTypes.MatterJob || at.AllocationTargetType == AllocationTargetTypes.UnappliedUnpaid)
                {
                    if (at.MatterID.HasValue)
                    {
                        trgt.Target = ModuleServices.GetMatterByID(at.MatterID.Value);
                    }
                }
                trgt.ReferenceNumber = at.ReferenceNumber;
                trgt.BillingTaxCode = at.BillingTaxCode;
                trgt.Description = at.Description;
                trgt.TaxCode = at.TaxCode;
                // The stored amount applied becomes the editable amount of the new target.
                trgt.EditAmount = at.AmountApplied;
                trgt.ProtectedTrust = at.ProtectedTrust;
                View.AllocationTargets.Add(trgt);
            });
            journalEntry.AccountID = aEvent.EventInfo.AccountID;
            transaction.JournalID = aEvent.EventInfo.JournalID;
            transaction.DivisionID = aEvent.EventInfo.DivisionID;
            transaction.Amount = aEvent.EventInfo.Amount;
            transaction.Description = aEvent.Description;
            transaction.Memo = aEvent.Memo;

            // DateTime.MinValue counts as no original date, so the date set by CreateReceipt is
            // kept.
            if (aEvent.EventInfo.OriginalDate != DateTime.MinValue)
            {
                transaction.OriginalDate = aEvent.EventInfo.OriginalDate;
            }

            transaction.OtherEntityName = aEvent.EventInfo.OtherParty;
            transaction.OtherEntityAddress = aEvent.EventInfo.OtherEntityAddress;
            transaction.OtherEntityID = aEvent.EventInfo.OtherEntityID;
            transaction.ReferenceNumber = aEvent.EventInfo.ReferenceNumber;
            // The transaction date is always reset to today, whatever the stored event time was.
            transaction.TransactionDate = DateTime.Today;
            transaction.TransactionType = (short)TransactionType.Receipt;
            // A blank or whitespace storage id is stored as null.
            transaction.StorageID = String.IsNullOrWhiteSpace((aEvent.EventInfo.StorageID)) ? null : aEvent.EventInfo.StorageID;
            // Journal and account are preselected only when both ids are non-zero.
            if (aEvent.EventInfo.JournalID != 0 && aEvent.EventInfo.AccountID != 0)
            {
                View.SetJournalAccount(aEvent.EventInfo.DivisionID, aEvent.EventInfo.JournalID, aEvent.EventInfo.AccountID);
            }

            View.UpdateView(journalEntry,transaction);
            View.UpdateView(View.AllocationTargets);
        }

        /// <summary>
        /// Needs transaction to be loaded; it sets both dates to the same value.
        /// </summary>
        public void SetDefaultDates(DateTime date)
        {
            transaction.TransactionDate = date;
            transaction.OriginalDate = date;
        }

        /// <summary>
        /// Builds the event from the same state Commit would save, but saves nothing; the division,
        /// journal and account come from the caller.
        /// </summary>
        public IAccountingEvent GetAccountingEvent(long divisionId, long journalId, Account account)
        {
            List<AllocationTarget> allocationTargets = new List<AllocationTarget>();
            foreach (var target in View.AllocationTargets)
            {
                allocationTargets.Add(target.Inner);
            }

           // Changes the payment on the shared journal entry itself, so a later Commit also sends
           // Unpaid and Unprocessed.
           this.journalEntry.Transaction.Payment.PaymentStatus = (short) PaymentStatusType.Unpaid;
           this.journalEntry.Transaction.Payment.ReceiptStatus = (short) ReceiptStatusType.Unprocessed;

            TrustReceiptEvent trustReceiptEvent = new TrustReceiptEvent();
            // Description and memo are stored on the event rather than in EventInfo, which is
            // where LoadEventData reads them back.
            trustReceiptEvent.EventTime = this.journalEntry.Transaction.TransactionDate;
            trustReceiptEvent.Description = this.journalEntry.Transaction.Description;
            trustReceiptEvent.Memo = this.journalEntry.Transaction.Memo;
            trustReceiptEvent.EventInfo = new ReceiptEventData()
            {
                OriginalDate = journalEntry.Transaction.OriginalDate,
                DivisionID = divisionId,
                JournalID = journalId,
                AccountID = account.AccountID,
                ReferenceNumber = journalEntry.Transaction.ReferenceNumber,
                Amount = journalEntry.Transaction.Amount,
                OtherParty = journalEntry.Transaction.OtherEntityName,
                OtherEntityAddress = journalEntry.Transaction.OtherEntityAddress,
                OtherEntityID = journalEntry.Transaction.OtherEntityID,
                PaymentInfo = EntityTranslatorService.Translate<PaymentData>(journalEntry.Transaction.Payment.Inner),
                Allocations = allocationTargets,
                StorageID = journalEntry.Transaction.StorageID
            };

        

            return trustReceiptEvent;
        }

        /// <summary>
        /// Gives the remaining amount to the first target whose AmountApplied is zero; e.g. with
        /// remaining 150 and targets applied 100 and 0, the second gets EditAmount 150 and true is
        /// returned. A remaining amount of zero or less changes nothing and returns false.
        /// </summary>
        public bool TryUpdateZeroAmount(decimal amountRemaining)
        {
            FormattedAllocationTarget alloc =
                View.AllocationTargets.FirstOrDefault(a => a.AmountApplied == decimal.Zero);
            if (alloc != null && (amountRemaining > decimal.Zero)) {
                alloc.EditAmount = amountRemaining > decimal.Zero ? amountRemaining : decimal.Zero;
                return true;
            }

            return false;
        }

        /// <summary>
        /// An empty description is ignored; otherwise only the first target with a null or empty
        /// description is filled.
        /// </summary>
        public void TryUpdateEmptyDescription(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return;
            }
            FormattedAllocationTarget alloc =
                View.AllocationTargets.FirstOrDefault(a => string.IsNullOrEmpty(a.Description));
            if (alloc != null)
            {
                alloc.Description = description;
            }
        }

        /// <summary>
        /// Adopts the caller's entry as the shared state and returns that same object.
        /// </summary>
        public FormattedJournalEntry LoadData(FormattedJournalEntry journalEntry)
        {
            this.journalEntry = journalEntry;
            transaction = journalEntry.Transaction;
            View.UpdateView(journalEntry, transaction);

            return journalEntry;
        }

        /// <summary>
        /// Requires a loaded transaction; the division is passed as null, so only journal and cash
        /// account are chosen.
        /// </summary>
        public void LoadUnallocatedEntry(UnallocatedEntry unallocatedEntry)
        {
            UnallocatedEntryID = unallocatedEntry.UnallocatedEntryID;
            View.SetJournalAccount(null, unallocatedEntry.JournalID, unallocatedEntry.CashAccountID);
            transaction.Amount = unallocatedEntry.Amount;
            transaction.OriginalDate = unallocatedEntry.OriginalDate; 
            // Uses the current time of day, unlike LoadEventData, which uses today's date only.
            transaction.TransactionDate = DateTime.Now; 
        }

        /// <summary>
        /// The parameter hides the transaction field; printing uses only the transaction passed in.
        /// </summary>
        public void PrintReceipt(FormattedTransaction transaction)
        {
            FormattedEmployee employee = new FormattedEmployee(Identity.Employee);
            FormattedEntity entity = null;

            // ReceivedFrom stays null when the transaction has no other entity.
            if (transaction.OtherEntity != null)
            {
                entity = new FormattedEntity(transaction.OtherEntity);
            }

            ReceiptReportData data = new ReceiptReportData()
            {
                ReportTitle = UIResources.TrustReceiptNote,
                Transaction = transaction,
                ReceivedFrom = entity,
                Employee = employee
            };

            ReportContext context = new ReportContext();
            // Without a division on the transaction, the first division whose office or trust
            // journal matches _journalId is used; if none match, FirstOrDefault yields the default
            // value.
            if (transaction.DivisionID.HasValue)
            {
                context.State["DivisionID"] = transaction.DivisionID.Value;
            }
            else
            {
                context.State["DivisionID"] = AccountingService.FindAccountingDivisions().Where(
                            ad => ad.AccountingDivision.OfficeJournalID == _journalId || ad.AccountingDivision.TrustJournalID == _journalId)
                    .Select(ad => ad.Division.DivisionID)
                    .FirstOrDefault();
            }

            // The report registered at this key is created with the division in its context and
            // then given the receipt data.
            var report=ReportRegistryService.CreateReport<ReceiptReport>("report://LANBEREX.SmartClient.Accounting/OfficeReceiptReport", context);
            report.SetData(data);

            PrintingService.ShowPrintPreview(
                string.Format("{0} {1}", UIResources.TrustReceiptNote, transaction.ReferenceNumber), report);
        }

        /// <summary>
        /// Asks the service for auto-texts of the given type and wraps each one for the UI.
        /// </summary>
        public IList<UIAutoText> GetAutoTexts(short type)
        {
            var autoTextList = AccountingService.FindAutoText(new AutoTextCriteria
            {
                Type = type
            });

            return autoTextList.Select(at => new UIAutoText(at)).ToList() ?? new List<UIAutoText>();
        }

        /// <summary>
        /// Delegates the duplicate check for the number within the given journal and sequence to
        /// the accounting service.
        /// </summary>
        public bool IsDuplicateRecieptNumber(string number, long journalId, string sequenceName)
        {
            return AccountingService.IsDuplicateNumber(number, 1, journalId, sequenceName);
        }

        /// <summary>
        /// Reads the configuration flag that says whether duplicate numbers are allowed in a number
        /// sequence.
        /// </summary>
        public bool AllowDuplicates()
        {
            return AccountingConfig.AllowDuplciateNumbersInNumberSequence;
        }
    }
}
