/*
 * Drives an office receipt form: it fills the view's lookups, loads receipt data and allocation
 * targets into the view, then saves the receipt or packages it as an accounting event. OnViewSet
 * runs first and caches the cost centres and the net-only disbursement setting that later methods
 * read. LoadData or LoadEventData then set the shared journalEntry and transaction fields, which
 * LoadUnallocatedEntry, SetDefaultDates, Commit, GetAccountingEvent and the matter overload of
 * LoadInvoices all dereference. The other load methods only append to View.AllocationTargets.
 * Commit records the journal used, and PrintReceipt falls back on it when the transaction has no
 * division.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities.Reports;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.Accounting.Resources;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using AccountingExpressions = LANBEREX.Accounting.Library.Expressions.AccountingExpressions;
using LedgerEntryCommittedEventArgs = LANBEREX.Accounting.Interface.EventArgs.LedgerEntryCommittedEventArgs;
using UIResources = SelbeRa.Accounting.Resources.UIResources;
using LANBEREX.Infrastructure.Interface.EventArgs;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class OfficeReceiptViewPresenter : BaseAccountingPresenter<IOfficeReceiptView>
    {
        /// <summary>
        /// Set by LoadUnallocatedEntry and passed unchanged into the ReceiptUpdate in Commit, so
        /// the saved receipt refers back to that unallocated entry.
        /// </summary>
        public long? UnallocatedEntryID { get; set; }

        /// <summary>
        /// The entry being edited; its Transaction is the same object held in transaction once
        /// LoadData or LoadEventData has run.
        /// </summary>
        private FormattedJournalEntry journalEntry;
        private FormattedTransaction transaction;
        /// <summary>
        /// Filled in OnViewSet and searched by ID in LoadDisbursement and GetCostCentreFromId, so
        /// both need OnViewSet to have run first.
        /// </summary>
        private IList<UICostCentre> _costCentres;
        /// <summary>
        /// Zero until Commit succeeds; PrintReceipt uses it to find a division when the printed
        /// transaction has none.
        /// </summary>
        private long _journalId;
        /// <summary>
        /// Read from the accounting config in OnViewSet; it decides whether disbursements are
        /// receipted at their balance alone and is also sent as ReceiptAtNet on save.
        /// </summary>
        private bool _receiptDisbursementsAtNet = false;

        protected override void OnViewSet()
        {
            base.OnViewSet();

            // Refund is removed from the allocation target types offered to the view.
            List<AllocationTargetTypeInfo> targetTypes = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>().Where(at => at.Value != (short)AllocationTargetTypes.Refund).ToList();

            string defaultPaymentMethod = EnumUtils.GetDisplayName(AccountingEventType.OfficeReceipt);

            // OrderByDescending on the IsDefault flag puts default journals (true) ahead of the
            // rest, so the default office journal comes first in the list.
            IList<Journal> allJournals = AccountingService.FindJournals(LANBEREX.Accounting.Interface.Constants.JournalType.Office).OrderByDescending(jn => jn.Journal.IsDefault).Select(ja => EntityTranslatorService.Translate<Journal>(ja)).ToList();

            var divisions = AccountingService.FindAccountingDivisions().Select(dv => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();
            var costCentres = AccountingService.FindCostCentres(new CostCentreCriteria());

            _costCentres = costCentres.Select(cc => new UICostCentre(cc)).ToList();

            var config = AccountingService.GetAccountingConfig();
            // Stored both here and on the view, so the presenter's balance calculations and the
            // form show the same mode.
            _receiptDisbursementsAtNet = config.ReceiptDisbursementsAtNetOnly;

            View.ReceiptDisbursementsAtNet = _receiptDisbursementsAtNet;

            View.UpdateLookUps(divisions, allJournals.Select(jn => new FormattedJournal(jn)).ToList(), defaultPaymentMethod, targetTypes, AccountingClientServices.FindTaxCodeDefinitions(), _costCentres);
        }

        public override void OnCloseView()
        {
            CloseView();
        }

        /// <summary>
        /// Stores the entry and its transaction in the shared fields before updating the view, so
        /// the other methods have something to work on; the same entry is returned.
        /// </summary>
        public FormattedJournalEntry LoadData(FormattedJournalEntry journalEntry)
        {
            this.journalEntry = journalEntry;
            this.transaction = journalEntry.Transaction;
            View.UpdateView(journalEntry, transaction);

            return journalEntry;
        }

        public FormattedTransaction Commit(FormattedAccountingDivision division, FormattedJournal journal, FormattedAccount account, string attachments)
        {
            var allocationTargets = new List<AllocationTarget>();
            // Targets with a zero applied amount are left out of the saved receipt, whereas
            // GetAccountingEvent keeps every target.
            foreach (var formattedAllocationTarget in View.AllocationTargets.Where(at => at.AmountApplied != 0))
            {
                allocationTargets.Add(formattedAllocationTarget.Inner);
            }

            // Most values come from the loaded journalEntry's transaction. A blank description is
            // replaced by the OfficeReceipt memo text formatted with the other party's name, and
            // an empty attachments string is sent as null.
            TransactionAggregate ta = AccountingService.SaveOfficeReceiptWithAttachments(new ReceiptUpdate()
            {
                DivisionID = division.DivisionID,
                JournalID = journal.JournalID,
                CashAccountID = account.AccountID,
                ReferenceNumber = journalEntry.Transaction.ReferenceNumber,
                TransactionDate = journalEntry.Transaction.TransactionDate,
                OriginalDate = journalEntry.Transaction.OriginalDate,
                Amount = journalEntry.Transaction.Amount,
                OtherEntityName = journalEntry.Transaction.OtherEntityName,
                OtherEntityAddress = journalEntry.Transaction.OtherEntityAddress,
                OtherEntityID = journalEntry.Transaction.OtherEntityID,
                Description = string.IsNullOrWhiteSpace(journalEntry.Transaction.Description) ? string.Format(MemoResources.OfficeReceipt, journalEntry.Transaction.OtherEntityName) : journalEntry.Transaction.Description,
                Memo = journalEntry.Transaction.Memo,
                UnallocatedEntryID = UnallocatedEntryID,
                PaymentInfo = EntityTranslatorService.Translate<PaymentData>(journalEntry.Transaction.Payment.Inner),
                Allocations = allocationTargets.ToArray(),
                Attachments = string.IsNullOrEmpty(attachments) ? null : attachments,
                ReceiptAtNet = _receiptDisbursementsAtNet
            });

            // The saved aggregate is translated back so that its reference number and ledger
            // entries can be read below.
            var formattedTransaction = new FormattedTransaction(EntityTranslatorService.Translate<Transaction>(ta));

            MessageBoxService.Show(
                            "Receipt " + formattedTransaction.ReferenceNumber + " from " +
                            formattedTransaction.OtherEntityName + " recorded", "Office Receipt Saved",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Asterisk);

            // Takes the first non-null ledger entry across all journal entries; the
            // LedgerEntryCommitted topic is fired globally only when such an entry exists.
            var ledgerEntry = formattedTransaction.JournalEntries.SelectMany(je => je.LedgerEntries)
                                .Where(le => le != null).FirstOrDefault();
            if (ledgerEntry != null)
            {
                WorkItem.EventTopics["event://LANBEREX.Accounting/LedgerEntryCommitted"]
                    .Fire(this, new LedgerEntryCommittedEventArgs(ChangedEventType.Added, ledgerEntry), null, Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global);
            }

            // The view is closed before the journal ID is recorded and the saved transaction is
            // returned to the caller.
            OnCloseView();

            this._journalId = journal.JournalID;

            return formattedTransaction;
        }

        /// <summary>
        /// Searches for clients of the given entity and always assigns the out list. Only when at
        /// least one client is found are their Issued or PartiallyPaid invoices fetched and turned
        /// into allocation targets.
        /// </summary>
        public void LoadInvoices(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedEntity formattedEntity, out List<FormattedClient> clients)
        {
            IBusinessCoreService svs = BusinessCoreService;

            LANBEREX.WebService.ServiceContracts.DataTypes.ClientSearchCriteria criteria = new LANBEREX.WebService.ServiceContracts.DataTypes.ClientSearchCriteria();
            criteria.EntityID = formattedEntity.EntityID;

            clients =
                svs.FindClientsByCriteria(criteria, new PageInfo(0, 10)).Select(ca => new FormattedClient(EntityTranslatorService.Translate<Client>(ca))).ToList();

            if (clients != null && clients.Count > 0)
            {
                // One search covers the IDs of every client found, restricted to invoices still
                // owed: Issued or PartiallyPaid.
                var invoices = AccountingService.FindInvoicesByCriteria(new WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria() { ClientIDs = clients.Select(cl => cl.ClientID).ToArray(), InvoiceStatus = new InvoiceStatusType[] { InvoiceStatusType.Issued, InvoiceStatusType.PartiallyPaid } }, new PageInfo()).ToArray();
                CreateAllocationTarget(invoices);
            }
        }

        /// <summary>
        /// Requires transaction to be loaded already. It copies the amount and original date from
        /// the unallocated entry and remembers its ID for Commit.
        /// </summary>
        public void LoadUnallocatedEntry(UnallocatedEntry unallocatedEntry)
        {
            UnallocatedEntryID = unallocatedEntry.UnallocatedEntryID;
            // No division is passed, only the journal and cash account of the unallocated entry.
            View.SetJournalAccount(null, unallocatedEntry.JournalID, unallocatedEntry.CashAccountID);

            transaction.Amount = unallocatedEntry.Amount;
            transaction.OriginalDate = unallocatedEntry.OriginalDate;
            // DateTime.Now keeps the current time of day, unlike LoadEventData, which uses
            // DateTime.Today.
            transaction.TransactionDate = DateTime.Now;
            // A blank or missing storage ID is stored as null rather than as an empty string.
            transaction.StorageID = string.IsNullOrWhiteSpace(unallocatedEntry.Transaction?.StorageID) ? null : unallocatedEntry.Transaction?.StorageID;
        }

        /// <summary>
        /// Returns the number of open invoices found for the matter. When there are none, it adds a
        /// single UnbilledFees target for the matter with tax code 1 and returns 0. That branch
        /// reads journalEntry.IsTaxInclusive, so an entry must be loaded first.
        /// </summary>
        public int LoadInvoices(LANBEREX.SmartClient.BusinessCore.BusinessEntities.FormattedMatter matter)
        {
            IAccountingService svs = AccountingService;

            var pagedInvoices = svs.FindInvoicesByCriteria(new WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria { MatterID = matter.MatterID, InvoiceStatus = new InvoiceStatusType[] { InvoiceStatusType.Issued, InvoiceStatusType.PartiallyPaid } }, new PageInfo());
            if (pagedInvoices.Count > 0)
            {
                CreateAllocationTarget(pagedInvoices);
            }
            else
            {
                var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
                View.AllocationTargets.Add(new FormattedAllocationTarget { AllocationTargetType = AllocationTargetTypes.UnbilledFees, Target = matter, TaxCode = 1, TaxExpression = AccountingExpressions.Tax(taxCodeDefns), TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns), TaxExclusive = !journalEntry.IsTaxInclusive });
            }

            // The matter's client name and billing address become the other party on the receipt,
            // but only when both the transaction and the client exist.
            if (transaction != null && matter.Client != null)
            {
                transaction.OtherEntityName = matter.Client.FullName;
                transaction.OtherEntityAddress = matter.Client.BillingAddress;
            }

            return pagedInvoices.Count;
        }

        /// <summary>
        /// Each invoice is fetched again by ID. An invoice with child invoices is replaced by one
        /// target per child, each prefilled with that child's balance; otherwise the invoice itself
        /// is added with its own balance.
        /// </summary>
        public void LoadInvoices(IList<FormattedInvoice> invoices)
        {
            foreach (var iv in invoices)
            {
                var formattedInvoice = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID(iv.InvoiceID));

                if (formattedInvoice.ChildInvoices.Count > 0)
                {
                    foreach (var childInvoice in formattedInvoice.ChildInvoices)
                    {
                        View.AllocationTargets.Add(new FormattedAllocationTarget { AllocationTargetType = AllocationTargetTypes.Invoice, Target = childInvoice, EditAmount = childInvoice.Balance });
                    }
                }
                else
                {
                    View.AllocationTargets.Add(new FormattedAllocationTarget { AllocationTargetType = AllocationTargetTypes.Invoice, Target = formattedInvoice, EditAmount = formattedInvoice.Balance });
                }
            }
        }

        public void LoadDisbursement(FormattedDisbursement disbursement)
        {
            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            var taxExpression = AccountingExpressions.Tax(taxCodeDefns);
            // The starting value of 0 is overwritten in both branches below.
            decimal? balanceWithTax = 0;
            if (_receiptDisbursementsAtNet)
            {
                // In net mode the outstanding balance is receipted as is, with no tax added.
                balanceWithTax = disbursement.Balance;
            }
            else
            {
                // Receipting at gross adds tax to the outstanding balance. Nothing is added when
                // the disbursement was posted tax-inclusive. A stored Tax value is scaled to the
                // balance's share of the amount (none on a zero amount), rounded to 2 places with
                // midpoints away from zero. With no stored tax, the tax code's expression is
                // applied to the balance. For example, a balance of 100.00 on an amount of 100.00
                // with a stored Tax of 12.345 gives 112.35.
                balanceWithTax = disbursement.Balance + (disbursement.Inner.IsPostingIncTax ? 0 : disbursement.Tax != null ? disbursement.Amount == 0 ? 0 : decimal.Round(((disbursement.Tax ?? 0) / disbursement.Amount * disbursement.Balance).GetValueOrDefault(), 2, MidpointRounding.AwayFromZero) : taxExpression(disbursement.TaxCode, disbursement.Balance ?? 0));
            }
            // The cost centre is matched by ID against the cached list and is null when no match
            // exists. The division is copied from the disbursement.
            View.AllocationTargets.Add(new FormattedAllocationTarget { AllocationTargetType = AllocationTargetTypes.MatterDisbursement, TaxExpression = taxExpression, TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns), Target = disbursement, EditAmount = balanceWithTax, CostCentre = _costCentres.FirstOrDefault(a => a.CostCenterID == disbursement.CostCentreID), DivisionID = disbursement.DivisionID });
        }

        /// <summary>
        /// Builds receipt report data for the given transaction and opens a print preview titled
        /// with the receipt note text and the reference number. Received-from is left null when the
        /// transaction has no other entity.
        /// </summary>
        public void PrintReceipt(FormattedTransaction transaction)
        {
            var employee = new FormattedEmployee(Identity.Employee);

            FormattedEntity receivedFrom = null;
            if (transaction.OtherEntity != null)
            {
                receivedFrom = new FormattedEntity(transaction.OtherEntity);
            }

            var data = new ReceiptReportData { ReportTitle = UIResources.OfficeReceiptNote, Transaction = transaction, ReceivedFrom = receivedFrom, Employee = employee };
            ReportContext context = new ReportContext();
            if (transaction.DivisionID != null)
            {
                context.State["DivisionID"] = transaction.DivisionID.Value;
            }
            else
            {
                // Without a division on the transaction, it uses the first division whose office
                // or trust journal matches the journal recorded by Commit. The result is the
                // default value when no division matches, which includes the case where Commit has
                // not run.
                context.State["DivisionID"] = AccountingService.FindAccountingDivisions().Where(ad => ad.AccountingDivision.OfficeJournalID == _journalId || ad.AccountingDivision.TrustJournalID == _journalId).Select(ad => ad.Division.DivisionID).FirstOrDefault();
            }
            var report = ReportRegistryService.CreateReport<ReceiptReport>("report://LANBEREX.SmartClient.Accounting/OfficeReceiptReport", context);
            report.SetData(data);

            PrintingService.ShowPrintPreview($"{UIResources.OfficeReceiptNote} {transaction.ReferenceNumber}", report);
        }

        /// <summary>
        /// Turns invoice summaries into Invoice targets with tax code 1, the tax expressions and a
        /// ReceiptForInvoice description using the invoice number. Any invoice whose InvoiceID
        /// already appears on an Invoice target in the view is skipped, so repeated loads do not
        /// add duplicates.
        /// </summary>
        private void CreateAllocationTarget(IList<InvoiceSummary> invoices)
        {
            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();

            // The duplicate check casts each existing Invoice target's Target to FormattedInvoice,
            // so Invoice targets must always hold a FormattedInvoice.
            foreach (var iv in invoices.Select(ivs => new FormattedAllocationTarget { AllocationTargetType = AllocationTargetTypes.Invoice, TaxExpression = AccountingExpressions.Tax(taxCodeDefns), TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns), TaxCode = 1, Target = EntityTranslatorService.Translate<FormattedInvoice>(ivs), Description = string.Format(MemoResources.ReceiptForInvoice, ivs.Invoice.InvoiceNumber) }).ToList().Where(iv => !View.AllocationTargets.Any(existing => existing.AllocationTargetType == AllocationTargetTypes.Invoice && ((FormattedInvoice)existing.Target).InvoiceID == ((FormattedInvoice)iv.Target).InvoiceID)))
            {
                View.AllocationTargets.Add(iv);
            }
        }

        /// <summary>
        /// Returns the auto texts of the given type wrapped for the UI.
        /// </summary>
        public IList<UIAutoText> GetAutoTexts(short type)
        {
            var autotexts = AccountingService.FindAutoText(new AutoTextCriteria() { Type = type });
            return autotexts.Select(at => new UIAutoText(at)).ToList() ?? new List<UIAutoText>();
        }

        /// <summary>
        /// Rebuilds the form from a stored office receipt event. It starts from a new receipt
        /// created by the view, which replaces the shared journalEntry and transaction fields. Each
        /// allocation is then turned back into a target whose Target is fetched by the ID that
        /// matches its type. An allocation without that ID keeps a null Target.
        /// </summary>
        public void LoadEventData(LANBEREX.Accounting.Interface.AccountingEvents.OfficeReceiptEvent aEvent)
        {
            journalEntry = View.CreateReceipt();

            bool withTax = aEvent.EventInfo.TaxInclusive;

            journalEntry.IsTaxInclusive = withTax;
            transaction = journalEntry.Transaction;

            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();

            transaction.Payment = new FormattedPayment(EntityTranslatorService.Translate<Payment>(aEvent.EventInfo.PaymentInfo));
            aEvent.EventInfo.Allocations.ToList().ForEach(at =>
            {
                var target = new FormattedAllocationTarget()
                {
                    TaxExclusive = !withTax,
                    AllocationTargetType = at.AllocationTargetType,
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                    TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)
                };

                if (at.AllocationTargetType == AllocationTargetTypes.Account)
                {
                    if (at.AccountID != null)
                    {
                        target.Target = new FormattedAccount(AccountingService.GetAccount(at.AccountID.Value).Account);
                    }
                }
                else if (at.AllocationTargetType == AllocationTargetTypes.Invoice)
                {
                    if (at.InvoiceID != null)
                    {
                        target.Target = EntityTranslatorService.Translate<FormattedInvoice>(AccountingService.GetInvoiceByID(at.InvoiceID.Value));
                    }
                }
                else if (at.AllocationTargetType == AllocationTargetTypes.UnbilledFees || at.AllocationTargetType == AllocationTargetTypes.MatterCredits)
                {
                    if (at.MatterID != null)
                    {
                        target.Target = ModuleServices.GetMatterByID(at.MatterID.Value);
                    }
                }
                else if (at.AllocationTargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    if (at.DisbursementID != null)
                    {
                        target.Target = new FormattedDisbursement(EntityTranslatorService.Translate<Disbursement>(AccountingService.GetDisbursementByID(at.DisbursementID.Value)));
                    }
                }

                target.ReferenceNumber = at.ReferenceNumber;
                target.BillingTaxCode = at.BillingTaxCode;
                target.Description = at.Description;
                target.TaxCode = at.TaxCode;
                // In tax-inclusive mode the editable amount includes tax. For example,
                // AmountApplied 100 with Tax 10 gives 110 when inclusive and 100 when exclusive.
                target.EditAmount = !withTax ? at.AmountApplied : at.AmountApplied + at.Tax;
                // Tax is written after EditAmount, and only when it differs from the value the
                // target reports at that point.
                if (target.Tax != at.Tax)
                {
                    target.Tax = at.Tax;
                }

                View.AllocationTargets.Add(target);
            });

            journalEntry.AccountID = aEvent.EventInfo.AccountID;
            transaction.JournalID = aEvent.EventInfo.JournalID;
            transaction.DivisionID = aEvent.EventInfo.DivisionID;
            transaction.Amount = aEvent.EventInfo.Amount;
            transaction.Description = aEvent.Description;
            transaction.Memo = aEvent.Memo;
            // DateTime.MinValue means the event carries no original date, so the receipt's own
            // original date is kept.
            if (aEvent.EventInfo.OriginalDate != DateTime.MinValue)
            {
                transaction.OriginalDate = aEvent.EventInfo.OriginalDate;
            }

            transaction.OtherEntityName = aEvent.EventInfo.OtherParty;
            transaction.OtherEntityAddress = aEvent.EventInfo.OtherEntityAddress;
            transaction.OtherEntityID = aEvent.EventInfo.OtherEntityID;
            transaction.ReferenceNumber = aEvent.EventInfo.ReferenceNumber;
            // The transaction date is set to today rather than to the event time, and the type is
            // fixed to OfficeReceipt.
            transaction.TransactionDate = DateTime.Today;
            transaction.TransactionType = (short)AccountingEventType.OfficeReceipt;
            transaction.StorageID = string.IsNullOrWhiteSpace(aEvent.EventInfo.StorageID) ? null : aEvent.EventInfo.StorageID;

            // The journal and account are pushed to the view only when both IDs are non-zero.
            if (aEvent.EventInfo.JournalID != 0 && aEvent.EventInfo.AccountID != 0)
            {
                View.SetJournalAccount(aEvent.EventInfo.DivisionID, aEvent.EventInfo.JournalID, aEvent.EventInfo.AccountID);
            }

            View.UpdateView(journalEntry, transaction);
            // The view is refreshed first with the entry and transaction, then with the targets
            // added above. Attachments are loaded last, from the event's storage ID.
            View.UpdateView(View.AllocationTargets);

            View.LoadAttachments(aEvent.EventInfo.StorageID);
        }

        /// <summary>
        /// Sets both the transaction date and the original date to the given date; transaction must
        /// already be loaded.
        /// </summary>
        public void SetDefaultDates(DateTime date)
        {
            transaction.TransactionDate = date;
            transaction.OriginalDate = date;
        }

        /// <summary>
        /// Packages the current form as an OfficeReceiptEvent that LoadEventData can later restore.
        /// Unlike Commit, it includes every allocation target, even those with a zero applied
        /// amount.
        /// </summary>
        public LANBEREX.Accounting.Interface.AccountingEvents.IAccountingEvent GetAccountingEvent(long divisionId, long journalId, Account account, bool taxInclusive)
        {
            var allocations = new List<AllocationTarget>();
            foreach (var formattedAllocationTarget in View.AllocationTargets)
            {
                allocations.Add(formattedAllocationTarget.Inner);
            }

            // These statuses are written onto the loaded transaction's own payment before it is
            // translated into PaymentInfo, so they stay changed on the form's data as well.
            journalEntry.Transaction.Payment.PaymentStatus = (short)PaymentStatusType.Paid;
            journalEntry.Transaction.Payment.ReceiptStatus = (short)ReceiptStatusType.Unprocessed;

            var receiptEvent = new LANBEREX.Accounting.Interface.AccountingEvents.OfficeReceiptEvent();
            // The event time is taken from the transaction date; the division, journal, account
            // and tax-inclusive flag come from the arguments rather than from the transaction.
            receiptEvent.EventTime = journalEntry.Transaction.TransactionDate;
            receiptEvent.Description = journalEntry.Transaction.Description;
            receiptEvent.Memo = journalEntry.Transaction.Memo;
            receiptEvent.EventInfo = new LANBEREX.Accounting.Interface.AccountingEvents.ReceiptEventData()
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
                Allocations = allocations,
                TaxInclusive = taxInclusive,
                StorageID = journalEntry.Transaction.StorageID
            };

            return receiptEvent;
        }

        /// <summary>
        /// The configured cost centre target decides the source. For Client, the given costCentreId
        /// is used. For Matter, the matter's accounting record is fetched, so matterId must then
        /// have a value. Any other setting yields null.
        /// </summary>
        public UICostCentre GetCostCentreFromId(long? costCentreId, long? matterId)
        {
            long? ccId;
            switch (AccountingConfig.CostCentre.MatterCostCentre)
            {
                default:
                    ccId = null;
                    break;
                case MatterCostCentreTarget.Client:
                    ccId = costCentreId;
                    break;
                case MatterCostCentreTarget.Matter:
                    var matterData = AccountingService.GetAccountingMatter(matterId.Value);
                    ccId = matterData.CostCentreID;
                    break;
            }

            if (ccId == null)
            {
                return null;
            }

            // The ID is looked up in the list cached by OnViewSet; the result is null when no cost
            // centre has that ID.
            return _costCentres.FirstOrDefault(a => a.CostCenterID == (long)ccId);
        }
    }
}
