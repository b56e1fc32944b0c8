/*
 * Drives an office payment screen. It builds a payment journal entry plus a list of allocation
 * lines, then either saves them through the accounting service or packs them into an event for a
 * scheduled job. The entry and the line list are shared state: each CreatePayment overload,
 * LoadPayment or LoadEventData replaces them, so one of these must run before CreateAllocation,
 * the TryUpdate helpers, Commit or GetAccountingEvent, which all read them. LoadSupplierLineItems
 * sets a supplier context whose default tax code seeds new lines. Commit saves, reloads the stored
 * transaction, announces it, publishes a ledger-entry event and closes the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AutoMapper;
using SelbeRa.Accounting.Resources;
using SelbeRa.SmartClient.Accounting.Interface;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.EventArgs;
using LANBEREX.Accounting.Library.Expressions;
using LANBEREX.Accounting.Library.Extensions;
using LANBEREX.Accounting.Library.Utils;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Entities = LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Presenter over an IOfficePaymentView; each view call here pushes the presenter's current
    /// entry and lines back to the screen.
    /// </summary>
    public class OfficePaymentViewPresenter : BaseAccountingPresenter<IOfficePaymentView>
    {
        /// <summary>
        /// Set only by the UnallocatedEntry overload of CreatePayment and sent with the save in
        /// Commit; the other overloads do not clear it.
        /// </summary>
        public long? UnallocatedEntryID { get; set; }
        /// <summary>
        /// The entry being edited; replaced by every CreatePayment overload and by LoadPayment.
        /// </summary>
        private FormattedJournalEntry journalEntry;
        /// <summary>
        /// Allocation lines for the entry; CreatePayment() and LoadPayment start a fresh empty
        /// list, and the other builders append to it.
        /// </summary>
        private ItemTrackingList<FormattedAllocationTarget> allocations;

        /// <summary>
        /// Set to the committed journal after Commit has saved and closed the view.
        /// </summary>
        private long _journalId;
        /// <summary>
        /// Default tax code of the payee's supplier, taken by CreateAllocation;
        /// LoadSupplierLineItems sets it to null when the payee is not a supplier.
        /// </summary>
        private long? _supplierTaxCode;

        /// <summary>
        /// Supplier of the current payee, or null; set by LoadSupplierLineItems.
        /// </summary>
        public long? contextSupplierId;

        /// <summary>
        /// Cost centres cached by OnViewSet; null until then, which LoadEventData guards against.
        /// </summary>
        private IList<UICostCentre> _costCentres;

        /// <summary>
        /// True only when the global config entry exists and its text parses as a boolean true; it
        /// is re-read on every access, and bool.Parse throws on text that is not a boolean.
        /// </summary>
        public bool allowDisbursementUsingClient =>
            ConfigurationService.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "config://SelbeRa/Accounting/DisbursementUsingClientConfig") is
                { } disbursementUsingClientConfig && bool.Parse(disbursementUsingClientConfig.ConfigData);

        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// The view's lookups: the divisions, the office journals (defaults first), the kinds of
        /// line its grid has a picker for and an allocation line takes (a matter, an existing
        /// disbursement, a purchase, an account), the payment methods but the trust ones, tax
        /// codes, cost centres and disbursement categories.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();
            var kinds = new[] { AllocationTargetTypes.MatterCredits, AllocationTargetTypes.ExistingDisbursement, AllocationTargetTypes.DisbursementSet, AllocationTargetTypes.Account };
            // Cached in the field so later lookups by id do not call the service again.
            _costCentres = AccountingService.FindCostCentres(new CostCentreCriteria()).Select(cc => new UICostCentre(cc)).ToList();
            View.UpdateLookUps(AccountingService.FindAccountingDivisions().Select(FromDivision).ToList(),
                AccountingService.FindJournals(JournalType.Office).Select(jn => new FormattedJournal(FromJournal(jn))).OrderByDescending(jn => jn.IsDefault).ToList(),
                LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>().Where(at => kinds.Contains((AllocationTargetTypes)at.InternalValue)).ToList(),
                Enum.GetValues(typeof(PaymentMethodType)).Cast<PaymentMethodType>().Except(new[] { PaymentMethodType.PaymentInTrust, PaymentMethodType.Refund }).ToList(),
                AccountingClientServices.FindTaxCodeDefinitions(), _costCentres, FindDisbursementCategories());
        }

        /// <summary>
        /// Starts a fresh payment: a prototype entry dated now with zero amount, then a payment
        /// object when the prototype lacks a usable one. The other overloads call this first and
        /// then fill the entry in.
        /// </summary>
        public FormattedJournalEntry CreatePayment(Payment payment = null)
        {
            JournalEntry prototype = TransactionUtils.MakePrototypePayment(null, DateTime.Now, 0m, null, null);
            journalEntry = new FormattedJournalEntry(prototype);
            // The given payment is used only when the prototype has no payment or its method id is
            // 0; otherwise the argument is ignored for the payment object.
            if (journalEntry.Transaction.Payment == null || journalEntry.Transaction.Payment.PaymentMethodID == 0)
            {
                journalEntry.Transaction.Payment = new FormattedPayment(payment ?? new Payment());
            }

            journalEntry.BillingStatusType = BillingStatusType.Billable;

            // A new list, so lines from an earlier payment never carry over.
            allocations = new ItemTrackingList<FormattedAllocationTarget>();

            if (payment?.Transactions != null)
            {
                // Attachments come from the first transaction of Payment type that has a storage
                // id; without one the view's attachments are left as they were.
                if (payment.Transactions.FirstOrDefault(t => t.TransactionType == (short)TransactionType.Payment)?.StorageID is { } attachments)
                {
                    View.SetAttachments(payment.Transactions.FirstOrDefault(t => t.TransactionType == (short)TransactionType.Payment)?.StorageID);
                }
            }

            View.UpdateView(journalEntry, allocations);
            return journalEntry;
        }

        public bool TryUpdateZeroAmount(decimal amountRemaining)
        {
            var chosen = allocations.FirstOrDefault(a => a.AmountApplied == 0.0m);
            if (chosen != null && amountRemaining > 0)
            {
                chosen.EditAmount = amountRemaining > decimal.Zero ? amountRemaining : 0.0m;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the first line that has no description; null or empty input, or no such line, is a
        /// no-op.
        /// </summary>
        public void TryUpdateEmptyDescription(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return;
            }

            var chosen = allocations.FirstOrDefault(a => string.IsNullOrEmpty(a.Description));

            if (chosen != null)
            {
                chosen.Description = description;
            }
        }


        /// <summary>
        /// Builds a payment that settles one disbursement: the payee is its supplier, and one
        /// ExistingDisbursement line carries the outstanding balance.
        /// </summary>
        public FormattedJournalEntry CreatePayment(FormattedDisbursement disbursement)
        {
            FormattedJournalEntry journalEntry = CreatePayment();

            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            Func<long, decimal, decimal> taxExpression = AccountingExpressions.Tax(taxCodeDefns);
            Func<long, decimal, decimal> taxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns);

            long? supplierId = null;
            // A standing disbursement names its own supplier; otherwise the supplier comes from
            // its purchase set, and with neither the payee stays empty.
            if (disbursement.DisbursementType == (short)DisbursementType.Standing)
            {
                supplierId = disbursement.SupplierID;
            }
            else if (disbursement.DisbursementSet != null)
            {
                supplierId = disbursement.DisbursementSet.SupplierID;
            }

            journalEntry.Transaction.Description = "Third Party Payment";

            // Adds a payment for the Balance amount
            disbursement.Inner.GetSupplierBalance(taxExpression, taxComponentExpression, out var balance, out var tax);
            // Balance and tax are the supplier's unpaid figures; for example balance 100 and tax
            // 10 give a total of 110.
            decimal total = balance + tax;
            // Resolve supplier to add to payment
            if (supplierId != null)
            {
                var supplier = AccountingClientServices.GetSupplierByID(supplierId.Value);
                journalEntry.Transaction.OtherEntityID = supplier.EntityID;
                journalEntry.Transaction.OtherEntityName = supplier.FullName;
                journalEntry.Transaction.OtherEntityAddress = supplier.BillingAddress;
                journalEntry.Transaction.Amount = total;
            }

            // Built through CreateAllocation so the line gets the Target change handler and
            // default tax settings before its fields are set.
            FormattedAllocationTarget allocation = CreateAllocation();
            allocations.Add(allocation);
            allocation.AllocationTargetType = AllocationTargetTypes.ExistingDisbursement;
            allocation.Target = disbursement;
            allocation.TaxExpression = taxExpression;
            allocation.TaxComponentExpression = taxComponentExpression;
            // The disbursement's own tax code replaces the supplier or configured default chosen
            // by CreateAllocation.
            allocation.TaxCode = disbursement.TaxCode;
            // With the example above, a tax-exclusive line gets 100 and a tax-inclusive line gets
            // 110.
            allocation.EditAmount = allocation.TaxExclusive ? balance : total;

            return journalEntry;
        }

        /// <summary>
        /// Adds one MatterCredits line for the matter's summary. The line is built directly rather
        /// than through CreateAllocation, so it has no Target handler and takes no tax code or
        /// tax-exclusive setting here.
        /// </summary>
        public FormattedJournalEntry CreatePayment(FormattedMatter matter)
        {
            journalEntry = CreatePayment();
            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            allocations.Add(new FormattedAllocationTarget
            {
                AllocationTargetType = AllocationTargetTypes.MatterCredits,
                Target = GetMatterSummary(matter),
                TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)
            });

            return journalEntry;
        }

        /// <summary>
        /// The payee's supplier, if it is one: the disbursement picker's context, the tax code of
        /// new lines, and its unpaid purchases in the journal as lines to pay.
        /// </summary>
        public void LoadSupplierLineItems(FormattedEntity entity, long journalId)
        {
            // Asks for one page of one result by the payee's entity id; SingleOrDefault yields
            // null when no supplier matches.
            var supplier = AccountingService.FindSuppliersByCriteria(new SupplierSearchCriteria { EntityID = entity.EntityID }, new PageInfo(0, 1))
                .Select(sa => EntityTranslatorService.Translate<Supplier>(sa)).SingleOrDefault();
            contextSupplierId = supplier?.SupplierID;
            _supplierTaxCode = supplier?.DefaultTaxCode;
            // When the payee is not a supplier, the context is already cleared above, and no lines
            // are added and the view is not refreshed.
            if (supplier == null) return;

            var purchases = AccountingService.FindPurchasesByCriteria(new LANBEREX.WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria { SupplierID = supplier.SupplierID, JournalID = journalId, PaymentStatus = new[] { PaymentStatusType.Unpaid } }, new PageInfo(0, int.MaxValue));
            // Purchases already present as lines, matched by DisbursementSetID, are skipped, so
            // reloading the same payee does not duplicate lines.
            foreach (var purchase in purchases.Select(ds => EntityTranslatorService.Translate<FormattedDisbursementSet>(ds)).Where(ds => !allocations.Any(at => at.Target is FormattedDisbursementSet set && set.DisbursementSetID == ds.DisbursementSetID)))
            {
                var allocation = CreateAllocation();
                allocation.AllocationTargetType = AllocationTargetTypes.DisbursementSet;
                allocation.Target = purchase;
                allocation.Description = "Payment for " + purchase.DisplayName;
                allocations.Add(allocation);
            }
            View.UpdateView(allocations);
        }

        /// <summary>
        /// Adopts an existing entry for display, giving it an empty payment if it has none, and
        /// starts an empty line list.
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
        /// Rebuilds a payment from a stored event, the form GetAccountingEvent produces. Each
        /// line's target is fetched again by the id stored for its type; lines of any other type
        /// keep a null target. The id for the line's type must be present, since .Value throws on a
        /// null.
        /// </summary>
        public void LoadEventData(OfficePaymentEvent aEvent)
        {
            FormattedJournalEntry journalEntry = CreatePayment();
            bool taxInclusive = aEvent.EventInfo.TaxInclusive;
            journalEntry.IsTaxInclusive = taxInclusive;
            var formattedTransaction = journalEntry.Transaction;
            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            formattedTransaction.Payment =
                new FormattedPayment(EntityTranslatorService.Translate<Payment>(aEvent.EventInfo.PaymentInfo));
            aEvent.EventInfo.Allocations.ForEach(at =>
            {
                // Built directly, so these lines have no Target handler; tax-exclusive follows the
                // event's flag.
                var al = new FormattedAllocationTarget
                {
                    TaxExclusive = !taxInclusive,
                    AllocationTargetType = at.AllocationTargetType,
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                    TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)
                };
                if (at.AllocationTargetType == AllocationTargetTypes.Account)
                {
                    al.Target = new FormattedAccount(AccountingService.GetAccount(at.AccountID.Value).Account);
                }

                if (at.AllocationTargetType == AllocationTargetTypes.Invoice)
                {
                    al.Target = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID(at.InvoiceID.Value));
                }

                if (at.AllocationTargetType == AllocationTargetTypes.MatterCredits ||
                    at.AllocationTargetType == AllocationTargetTypes.BillingMatter)
                {
                    al.Target = ModuleServices.GetMatterByID(at.MatterID.Value);
                }

                if (at.AllocationTargetType == AllocationTargetTypes.ExistingDisbursement)
                {
                    al.Target = new FormattedDisbursement(
                        EntityTranslatorService.Translate<Disbursement>(
                            AccountingService.GetDisbursementByID(at.DisbursementID.Value)));
                }

                if (at.AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                {
                    al.Target = new FormattedDisbursementSet(
                        EntityTranslatorService.Translate<DisbursementSet>(
                            AccountingService.GetPurchaseByID(at.DisbursementSetID.Value)));
                }

                // Cost Centre
                if (_costCentres != null)
                {
                    // Matches by id against the cached list; no match leaves the cost centre null.
                    al.CostCentre = _costCentres.Where(cc => cc.CostCentreID == at.CostCentreID)?.FirstOrDefault();
                }

                al.ReferenceNumber = at.ReferenceNumber;
                al.BillingTaxCode = at.BillingTaxCode;
                al.Description = at.Description;
                al.TaxCode = at.TaxCode;
                al.DivisionID = at.DivisionID;
                // The stored amount excludes tax, so tax-inclusive lines add it back: applied 100
                // with tax 10 edits as 110 when inclusive, 100 when exclusive.
                al.EditAmount = !taxInclusive ? at.AmountApplied : (at.AmountApplied + at.Tax);
                // The stored tax figure is written back whenever it differs from what the line
                // holds after its amount is set.
                if (al.Tax != at.Tax)
                {
                    al.Tax = at.Tax;
                }

                allocations.Add(al);
            });

            // Payment
            journalEntry.AccountID = aEvent.EventInfo.AccountID;
            formattedTransaction.JournalID = aEvent.EventInfo.JournalID;
            formattedTransaction.DivisionID = aEvent.EventInfo.DivisionID;
            formattedTransaction.Amount = aEvent.EventInfo.Amount;
            formattedTransaction.Description = aEvent.Description;
            formattedTransaction.Memo = aEvent.Memo;
            formattedTransaction.OtherEntityName = aEvent.EventInfo.OtherParty;
            formattedTransaction.OtherEntityAddress = aEvent.EventInfo.OtherEntityAddress;
            formattedTransaction.OtherEntityID = aEvent.EventInfo.EntityID;
            formattedTransaction.ReferenceNumber = aEvent.EventInfo.ReferenceNumber;
            // The restored payment is dated today, not at the event's time.
            formattedTransaction.TransactionDate = DateTime.Today;
            formattedTransaction.TransactionType = (short)TransactionType.Payment;
            // The view's journal and account are set only when both stored ids are non-zero.
            if (aEvent.EventInfo.JournalID != 0 && aEvent.EventInfo.AccountID != 0)
            {
                View.SetJournalAccount(aEvent.EventInfo.DivisionID, aEvent.EventInfo.JournalID, aEvent.EventInfo.AccountID);
            }

            // Whitespace-only storage ids are treated as no attachments.
            if (!string.IsNullOrWhiteSpace(aEvent.EventInfo.StorageID))
            {
                View.SetAttachments(aEvent.EventInfo.StorageID);
            }

            View.UpdateView(journalEntry, allocations);
        }

        /// <summary>
        /// Saves the current entry and lines as one office payment. Each line's inner object goes
        /// in, and a null description falls back to the office-payment memo text formatted with the
        /// payee's name. The stored transaction is then read back by its new id, announced in a
        /// message box and published, after which the view is closed.
        /// </summary>
        public FormattedTransaction Commit(FormattedAccountingDivision division, FormattedJournal journal, Account account, string attachments, List<PrepaymentSchedule> prepaymentSchedules)
        {
            List<AllocationTarget> allocationsToCommit = new List<AllocationTarget>();
            // Copies to a separate list before reading the lines, so the view can change the
            // tracked list without affecting this loop.
            foreach (FormattedAllocationTarget fat in allocations.ToList())
            {
                allocationsToCommit.Add(fat.Inner);
            }

            // The payment is marked paid with receipt status irrelevant; GetAccountingEvent sets
            // the same statuses.
            journalEntry.Transaction.Payment.PaymentStatus = (short)PaymentStatusType.Paid;
            journalEntry.Transaction.Payment.ReceiptStatus = (short)ReceiptStatusType.Irrelevant;

            long transactionID = AccountingService.SaveOfficePaymentWithAttachments(new LANBEREX.Accounting.Interface.DataTypes.PaymentUpdate
            {
                DivisionID = division.DivisionID,
                JournalID = journal.JournalID,
                CashAccountID = account.AccountID,
                ReferenceNumber = journalEntry.Transaction.ReferenceNumber,
                TransactionDate = journalEntry.Transaction.TransactionDate,
                Amount = journalEntry.Transaction.Amount,
                OtherEntityName = journalEntry.Transaction.OtherEntityName,
                OtherEntityAddress = journalEntry.Transaction.OtherEntityAddress,
                OtherEntityID = journalEntry.Transaction.OtherEntityID,
                Description = journalEntry.Transaction.Description ?? string.Format(MemoResources.OfficePayment, journalEntry.Transaction.OtherEntityName),
                Memo = journalEntry.Transaction.Memo,
                UnallocatedEntryID = UnallocatedEntryID,
                PaymentInfo = EntityTranslatorService.Translate<LANBEREX.Accounting.Interface.DataTypes.PaymentData>(journalEntry.Transaction.Payment.Inner),
                Allocations = allocationsToCommit.ToArray(),
                Attachments = string.IsNullOrEmpty(attachments) ? null : attachments,
                PrepaymentSchedule = prepaymentSchedules
            });

            TransactionAggregate transactionAggregate = AccountingService.GetTransactionDetails(transactionID);

            FormattedTransaction transaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(transactionAggregate));
            MessageBoxService.Show($"Payment {transaction.ReferenceNumber} to {transaction.OtherEntityName} recorded", "Office Payment Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Only the first non-null ledger entry across all journal entries is published; with
            // none, no event fires.
            var entry = transaction.JournalEntries.SelectMany(je => je.LedgerEntries).Where(le => le != null).FirstOrDefault();
            if (entry != null)
            {
                WorkItem.EventTopics["event://LANBEREX.Accounting/LedgerEntryCommitted"]
                                .Fire(this, new LedgerEntryCommittedEventArgs(LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventType.Created, entry), null, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }

            OnCloseView();
            _journalId = journal.JournalID;
            return transaction;
        }

        /// <summary>
        /// Shows a print preview of a payment note for the transaction, titled with its reference
        /// number; the division id goes into the report context only when the transaction has one.
        /// </summary>
        public void Print(FormattedTransaction transaction)
        {
            var employee = new FormattedEmployee(Identity.Employee);

            if (transaction.OtherEntity != null)
            {
                var otherEntity = new FormattedEntity(transaction.OtherEntity);
            }

            ReportContext ctx = new ReportContext();
            if (transaction.DivisionID.HasValue)
            {
                ctx.State["DivisionID"] = transaction.DivisionID.Value;
            }

            PaymentNoteReport report = ReportRegistryService.CreateReport<PaymentNoteReport>("report://Accounting/PaymentNoteReport", ctx);

            report.SetData(new PaymentNoteReportData
            {
                ReportTitle = UIResources.OfficePaymentNote,
                Transaction = transaction
            });

            PrintingService.ShowPrintPreview($"{UIResources.OfficePaymentNote} {transaction.ReferenceNumber}", report);
        }

        /// <summary>
        /// Builds a payment that allocates an unallocated entry: its amount, memo as description
        /// and original date fill the entry, its journal and cash account are preset with no
        /// division, and its id is kept for Commit.
        /// </summary>
        public FormattedJournalEntry CreatePayment(UnallocatedEntry unallocatedEntry)
        {
            CreatePayment();
            UnallocatedEntryID = unallocatedEntry.UnallocatedEntryID;
            var tx = journalEntry.Transaction;

            tx.Amount = unallocatedEntry.Amount;
            tx.Description = unallocatedEntry.Memo;
            tx.OriginalDate = unallocatedEntry.OriginalDate;
            tx.TransactionDate = unallocatedEntry.OriginalDate;

            View.SetJournalAccount(null, unallocatedEntry.JournalID, unallocatedEntry.CashAccountID);
            return journalEntry;
        }

        /// <summary>
        /// Billing stages are limited to the disbursements activity.
        /// </summary>
        public UIMatterBillingStage FindBillingStages(long? matterId, long? currentStageId)
        {
            return AccountingClientServices.FindBillingStages(matterId, currentStageId, BillingPlanActivityType.Disbursements);
        }

        /// <summary>
        /// True only when the line's target is a matter with mandatory stages; a null line or a
        /// non-matter target gives false.
        /// </summary>
        public bool BillingPlanIsMandatory(FormattedAllocationTarget selectedEntry)
        {
            return selectedEntry?.Target is FormattedMatter fm && fm.MandatoryStages;
        }
        /// <summary>
        /// Categories sorted by name for the view's picker.
        /// </summary>
        public IList<FormattedDisbursementCategory> FindDisbursementCategories()
        {
            return AccountingClientServices.FindDisbursementCategories().OrderBy(tt => tt.DisbursementCategoryName).ToList();
        }

        /// <summary>
        /// Makes a new line of MatterCredits type whose tax-exclusive flag follows the current
        /// entry, so journalEntry must already be set. The tax code is the supplier's default, else
        /// the configured default taxable code, else 1.
        /// </summary>
        public FormattedAllocationTarget CreateAllocation()
        {
            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            var allocation = new FormattedAllocationTarget
            {
                AllocationTargetType = AllocationTargetTypes.MatterCredits,
                TaxExclusive = !journalEntry.IsTaxInclusive,
                TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns),
                TaxCode = (_supplierTaxCode != null) ? _supplierTaxCode : (AccountingConfig.DefaultTaxableCodeID ?? 1L)
            };

            // Hooks the handler that sets the target balance whenever the line's Target changes.
            allocation.PropertyChanged += allocation_PropertyChanged;

            return allocation;
        }

        /// <summary>
        /// Reacts only to Target changes. A matter target gets its office balance negated, so an
        /// office balance of -250 shows as 250 and a null balance stays null; any other target
        /// clears the balance.
        /// </summary>
        void allocation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Target")
            {
                return;
            }
            FormattedAllocationTarget allocation = (FormattedAllocationTarget)sender;
            if (allocation.Target is FormattedMatter)
            {
                SummarisedFormattedMatter matterSummary = GetMatterSummary((FormattedMatter)allocation.Target);
                allocation.TargetAccountBalance = matterSummary.MatterAccountSummary.OfficeBalance == null ? null : -(matterSummary.MatterAccountSummary.OfficeBalance);
            }
            else
            {
                allocation.TargetAccountBalance = null;
            }
        }

        /// <summary>
        /// Auto texts of the given type, wrapped for the view.
        /// </summary>
        public IList<UIAutoText> GetAutoTexts(short type)
        {
            IList<AutoText> autoTexts = AccountingService.FindAutoText(new AutoTextCriteria { Type = type });
            return autoTexts.Select(at => new UIAutoText(at)).ToList() ?? new List<UIAutoText>();
        }

        /// <summary>
        /// Saves the current payment as a scheduled accounting job. The job is named and
        /// categorised, marked to run on the UI, and gets as its data the serialised event state
        /// with the current user's id. The id returned by the scheduler is stored back on the job.
        /// </summary>
        public void ScheduleJob(UIScheduledJob job, long divisionId, long journalId, Account account, bool taxInclusive)
        {
            job.JobName = "OfficePayment";
            job.JobCategory = (short)LANBEREX.Infrastructure.Interface.Constants.ScheduledJobCategory.Accounting;
            job.ExecutesOnUI = true;

            var aEvent = GetAccountingEvent(divisionId, journalId, account, taxInclusive);

            AccountingEventJobData jobData = new AccountingEventJobData
            {
                EventType = AccountingEventType.OfficePayment,
                GroupID = null,
                UserID = BDIdentity.GetCurrent().UserID,
                EventData = aEvent.GetState()
            };

            ScheduledJobData data = EntityTranslatorService.Translate<ScheduledJobData>(job.Inner);
            data.JobData = SerializationUtils.GetString(jobData);

            var jobID = JobSchedulerService.CreateOrUpdateJob(data, true, false);
            job.ScheduledJobID = jobID;
        }

        /// <summary>
        /// Snapshots the current entry and lines as an office payment event that LoadEventData can
        /// read back. Like Commit, it marks the live payment paid as a side effect.
        /// </summary>
        public OfficePaymentEvent GetAccountingEvent(long divisionId, long journalId, Account account, bool taxInclusive)
        {
            List<AllocationTarget> formattedAllocations = new List<AllocationTarget>();
            foreach (FormattedAllocationTarget fat in allocations)
            {
                formattedAllocations.Add(fat.Inner);
            }

            journalEntry.Transaction.Payment.PaymentStatus = (short)PaymentStatusType.Paid;
            journalEntry.Transaction.Payment.ReceiptStatus = (short)ReceiptStatusType.Irrelevant;

            OfficePaymentEvent aEvent = new OfficePaymentEvent
            {
                EventTime = journalEntry.Transaction.TransactionDate,
                Description = journalEntry.Transaction.Description,
                Memo = journalEntry.Transaction.Memo,
                EventInfo = new PaymentEventData
                {
                    DivisionID = divisionId,
                    JournalID = journalId,
                    AccountID = account.AccountID,
                    ReferenceNumber = journalEntry.Transaction.ReferenceNumber,
                    Amount = journalEntry.Transaction.Amount,
                    OtherParty = journalEntry.Transaction.OtherEntityName,
                    OtherEntityAddress = journalEntry.Transaction.OtherEntityAddress,
                    EntityID = journalEntry.Transaction.OtherEntityID,
                    PaymentInfo = EntityTranslatorService.Translate<PaymentData>(journalEntry.Transaction.Payment.Inner),
                    Allocations = formattedAllocations,
                    TaxInclusive = taxInclusive
                }
            };

            return aEvent;
        }
        /// <summary>
        /// Picks the cost centre by the configured rule: Matter uses the given id, BillingMatter
        /// loads the matter's own cost centre (matterId must then be non-null), and any other
        /// setting yields none. A missing id or no match in the cached list returns null.
        /// </summary>
        public UICostCentre GetCostCentreFromId(long? costCentreId, long? matterId)
        {
            long? ccId;
            if (AccountingConfig.CostCentre.MatterCostCentre == MatterCostCentreTarget.Matter)
            {
                ccId = costCentreId;
            }
            else if (AccountingConfig.CostCentre.MatterCostCentre == MatterCostCentreTarget.BillingMatter)
            {
                var mt = this.AccountingService.GetAccountingMatter(matterId.Value);
                ccId = mt.CostCentreID;
            }
            else
            {
                ccId = null;
            }

            if (!ccId.HasValue)
            {
                return null;
            }

            return this._costCentres.FirstOrDefault(a => a.CostCenterID == ccId);
        }
        /// <summary>
        /// Direct lookup in the list cached by OnViewSet; null when nothing matches.
        /// </summary>
        public UICostCentre GetCostCentreFromId(long? costCentreId)
        {
            return this._costCentres.FirstOrDefault(a => a.CostCenterID == costCentreId);
        }

        private Journal FromJournal1(JournalAggregate jn) => EntityTranslatorService.Translate<Journal>(jn);

        /// <summary>
        /// Translates a journal aggregate for the journal lookup in OnViewSet.
        /// </summary>
        private Journal FromJournal(JournalAggregate jn) => EntityTranslatorService.Translate<Journal>(jn);

        /// <summary>
        /// Translates a division aggregate and wraps it for the division lookup.
        /// </summary>
        private FormattedAccountingDivision FromDivision(AccountingDivisionAggregate dv) => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv));
        
    }
}
