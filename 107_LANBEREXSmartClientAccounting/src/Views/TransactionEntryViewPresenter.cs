/*
 * Drives a general ledger transaction entry screen. It loads lookup lists into the view, builds a
 * blank transaction, and then either saves it through the accounting service or packages it as a
 * scheduled general journal job. CreateTransaction sets the shared transaction field. Commit and
 * ScheduleJob read that field, and LoadEventData rebuilds it by calling CreateTransaction itself.
 * OnViewSet should run before LoadEventData, because it fills the division and cost centre lists
 * that LoadEventData uses to turn stored IDs back into objects. LoadEventData is the reverse of
 * ScheduleJob: it turns a stored event back into an editable transaction.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using LANBEREX.Accounting.Interface.AccountingEvents;
    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Accounting.Interface.DataTypes;
    using LANBEREX.Accounting.Library.Expressions;
    using LANBEREX.BusinessCore.Library.Expressions;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.DataTypes;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Security;
    using LANBEREX.SmartClient.Accounting.BusinessEntities;
    using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
    using LANBEREX.WebService.ServiceContracts.DataTypes;
    using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
    using Microsoft.Practices.CompositeUI;
    using IxmeVex.Infrastructure.Interface.Services;

    /// <summary>
    /// Presenter for TransactionEntryView
    /// </summary>
    public class TransactionEntryViewPresenter : BaseAccountingPresenter<ITransactionEntryView>
    {
        #region -= Fields =-

        /// <summary>
        /// The transaction being edited. CreateTransaction replaces it completely, and Commit,
        /// ScheduleJob and LoadEventData all work on it.
        /// </summary>
        private FormattedTransaction transaction;
        /// <summary>
        /// Cost centres cached by OnViewSet so that LoadEventData can match a stored cost centre ID
        /// to the same object the view's lookup shows.
        /// </summary>
        private List<UICostCentre> _costCentres;
        /// <summary>
        /// Divisions cached by OnViewSet; LoadEventData matches stored division IDs against this
        /// list.
        /// </summary>
        private List<FormattedAccountingDivision> divisionList;

        #endregion

        #region -= Properties =-

        /// <summary>
        /// Gets or sets the IJobSchedulerService service dependency
        /// </summary>
        [ServiceDependency]
        public IJobSchedulerService JobSchedulerService { get; set; }

        #endregion

        #region -= Methods =-

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Runs the base setup first. It then fetches journals, divisions, cost centres, payment
        /// method and tax report type lists, and tax code definitions, and sends them all to the
        /// view in a single UpdateLookUp call.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();
            IEnumerable<PaymentMethodTypeInfo> paymentMethods =
                EnumUtils.ToBindingList<PaymentMethodType, PaymentMethodTypeInfo>();

            // Service journals are translated into client Journal entities here; they are wrapped
            // as FormattedJournal only when passed to the view.
            IList<Journal> journalList = AccountingService.FindJournals(null)
                .Select(jn => EntityTranslatorService.Translate<Journal>(jn))
                .ToList();

            divisionList = AccountingService.FindAccountingDivisions()
                .Select(dv => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv)))
                .ToList();
            // Unlike divisions, cost centres are wrapped straight from the service results without
            // translation, using an empty criteria object.
            _costCentres = AccountingService.FindCostCentres(new CostCentreCriteria()).Select(cc => new UICostCentre(cc)).ToList();

            View.UpdateLookUp(
                journalList.Select(jn => new FormattedJournal(jn)).ToList(),
                divisionList,
                paymentMethods.ToList(),
                EnumUtils.ToBindingList<TaxReportType, TaxReportTypeInfo>(),
                AccountingClientServices.FindTaxCodeDefinitions(),
                _costCentres);
        }

        /// <summary>
        /// Replaces the current transaction with a new one dated now, with an empty payment and tax
        /// expressions built from the current tax code definitions, then shows it in the view. Any
        /// entries on the previous transaction are dropped.
        /// </summary>
        public void CreateTransaction()
        {
            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();

            this.transaction =
                new FormattedTransaction(new Transaction())
                {
                    TransactionDate = DateTime.Now,
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                    TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns),
                    Payment = new FormattedPayment(new Payment())
                };
            this.View.UpdateData(this.transaction);
        }

        /// <summary>
        /// Saves the current transaction under the given journal, division and tax report type,
        /// then shows the reference number of the saved transaction in a message box.
        /// </summary>
        public void Commit(long divisionId, long journalId, TaxReportType taxReportType)
        {
            // The amount is recomputed as the sum of debit entries only. For example, debits of
            // 100 and 50 with a credit of 150 give 150. With no debit entries the amount becomes
            // zero.
            transaction.Amount = transaction.JournalEntries.Where(je => je.IsDebit == true).Sum(je => je.Amount);

                TransactionAggregate transactionAggregate = this.AccountingService.SaveTransaction(
                    journalId,
                    divisionId,
                    transaction.TransactionDate,
                    transaction.OriginalDate,
                    transaction.Amount,
                    (TransactionType) transaction.TransactionType,
                    taxReportType,
                    transaction.Description,
                    transaction.Memo,

                    //Legal services specific stuff, we provide "Firm" as the identifier
                    transaction.OtherEntity != null ? EntityExpressions.EntityFullName().Invoke(transaction.OtherEntity) : "Firm",
                    transaction.OtherEntityID,
                    EntityTranslatorService.Translate<PaymentData>(transaction.Payment.Inner),

                    (from je in transaction.JournalEntries
                        select new JournalEntryData()
                        {
                            // Each entry is copied field by field into a JournalEntryData, keeping
                            // its debit flag, tax and tax code as entered.
                            AccountID = je.AccountID,
                            CostCentreID = je.CostCentreID,
                            Amount = je.Amount,
                            IsDebit = je.IsDebit,
                            Tax = je.Tax,
                            TaxCode = je.TaxCode,
                            DivisionId = je.DivisionID,
                            Memo = je.Memo
                        }).ToArray()
                );
                // Reached only if SaveTransaction returns normally; the reference number is read
                // from the returned aggregate.
                this.MessageBoxService.Show(string.Format("General ledger transaction saved. Reference: {0}", transactionAggregate.Transaction.ReferenceNumber), "Transaction Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void OnViewClose()
        {
            this.CloseView();
        }

        /// <summary>
        /// Instead of saving now, this wraps the current transaction as a GeneralJournal event,
        /// serializes it into the job's data, and registers the job with the scheduler. Unlike
        /// Commit, it does not recompute Amount from the debit entries, so the amount already on
        /// the transaction is stored.
        /// </summary>
        public void ScheduleJob(UIScheduledJob job, long divisionId, long journalId, TaxReportType taxReportType, bool taxInclusive)
        {
            job.JobName = "GeneralJournal";
            job.JobCategory = 1;
            job.ExecutesOnUI = true;

            // Entries are copied into plain JournalEntryData objects, the same shape Commit sends,
            // so they can be stored inside the event.
            List<JournalEntryData> journalEntryDataList = new List<JournalEntryData>();
            foreach (var je in this.transaction.JournalEntries)
            {
                journalEntryDataList.Add(new JournalEntryData()
                {
                    AccountID = je.AccountID,
                    DivisionId = je.DivisionID,
                    CostCentreID = je.CostCentreID,
                    Amount = je.Amount,
                    IsDebit = je.IsDebit,
                    Tax = je.Tax,
                    TaxCode = je.TaxCode,
                    Memo = je.Memo
                });
            }

            // The transaction's own payment is set to unpaid and unprocessed before it is
            // translated into the event. The stored payment therefore carries these statuses
            // whatever was entered.
            this.transaction.Payment.PaymentStatus = (short) LANBEREX.Accounting.Interface.Constants.PaymentStatusType.Unpaid;
            this.transaction.Payment.ReceiptStatus = (short) LANBEREX.Accounting.Interface.Constants.ReceiptStatusType.Unprocessed;

            GeneralJournalEvent generalJournalEvent = new GeneralJournalEvent()
            {
                EventTime = this.transaction.TransactionDate,
                Description = this.transaction.Description,
                Memo = this.transaction.Memo,
                EventInfo = new GeneralJournalEventData()
                {
                    DivisionID = divisionId,
                    JournalID = journalId,
                    Amount = this.transaction.Amount,
                    OtherEntityName = this.transaction.OtherEntityName,
                    OtherEntityAddress = this.transaction.OtherEntityAddress,
                    OtherEntityID = this.transaction.OtherEntityID,
                    Payment = EntityTranslatorService.Translate<PaymentData>(this.transaction.Payment.Inner),
                    JournalEntries = journalEntryDataList,
                    TaxInclusive = taxInclusive,
                    TaxReportType = taxReportType
                }
            };

            // The event state is embedded as EventData together with the current user's ID, with
            // no group. This whole object is then serialized into a string on the scheduled job.
            AccountingEventJobData jobData = new AccountingEventJobData()
            {
                EventType = AccountingEventType.GeneralJournal,
                GroupID = null,
                EventData = generalJournalEvent.GetState(),
                UserID = BDIdentity.GetCurrent().UserID,
            };

            var modelJob = EntityTranslatorService.Translate<ScheduledJobData>(job.Inner);
            modelJob.JobData = SerializationUtils.GetString(jobData);
            // The ID returned by the scheduler is written back so that the caller's job object
            // identifies the stored job.
            job.ScheduledJobID = JobSchedulerService.CreateOrUpdateJob(modelJob, true, false);
        }

        /// <summary>
        /// Rebuilds an editable transaction from a stored general journal event and shows it in the
        /// view. If OnViewSet has not filled the cost centre and division caches, those links on
        /// each entry stay null.
        /// </summary>
        public void LoadEventData(GeneralJournalEvent aEvent)
        {
            CreateTransaction();
            bool taxInclusive = aEvent.EventInfo.TaxInclusive;
            transaction.IsTaxInclusive = taxInclusive;
            transaction.JournalID = aEvent.EventInfo.JournalID;
            transaction.DivisionID = aEvent.EventInfo.DivisionID;

            // Tax code definitions are fetched again so each rebuilt entry gets its own tax and
            // tax component expressions.
            var taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();

            // The event's payment replaces the blank payment that CreateTransaction created.
            transaction.Payment = new FormattedPayment(EntityTranslatorService.Translate<Payment>(aEvent.EventInfo.Payment));
            aEvent.EventInfo.JournalEntries.ForEach(at =>
            {
                // A missing account ID becomes 0 on the entry; the account object is looked up
                // only for a non-null, nonzero ID.
                var formattedJournalEntry = new FormattedJournalEntry()
                {
                    AccountID = at.AccountID ?? 0,
                    CostCentreID = at.CostCentreID,
                    DivisionID = at.DivisionId,
                    Amount = at.Amount,
                    IsDebit = at.IsDebit,
                    Tax = at.Tax,
                    TaxCode = at.TaxCode,
                    Memo = at.Memo,
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                    TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)
                };

                if (at.AccountID != null && at.AccountID != 0)
                    formattedJournalEntry.Account = new FormattedAccount(this.AccountingService.GetAccount((long)at.AccountID).Account);

                // The cost centre is matched in the cached list by ID; an unmatched ID leaves
                // CostCentre null.
                if (this._costCentres != null && at.CostCentreID != null)
                    formattedJournalEntry.CostCentre =
                        this._costCentres.Where(cc => cc.CostCentreID == at.CostCentreID).FirstOrDefault();
                // An unmatched division ID leaves Division null.
                if (this.divisionList != null && at.DivisionId != null)
                    formattedJournalEntry.Division =
                        this.divisionList.Where(cc => cc.DivisionID == at.DivisionId).Select(cc => cc.Division).FirstOrDefault();
                formattedJournalEntry.TaxCode = at.TaxCode;
                // For tax-inclusive events the editable amount adds the stored tax back on. For
                // example, amount 100 with tax 10 gives EditAmount 110; otherwise it gives 100.
                formattedJournalEntry.EditAmount = taxInclusive ? at.Amount + at.Tax : at.Amount;
                //To set Tax(property and Decorator) also amount will get changed
                if (formattedJournalEntry.Tax != at.Tax)
                    formattedJournalEntry.Tax = at.Tax;
                // Entries are added in the same order they were stored in the event.
                this.transaction.JournalEntries.Add(formattedJournalEntry);
            });
            // Set after all entries are added, so the event's stored amount replaces whatever
            // Amount holds at that point.
            transaction.Amount = aEvent.EventInfo.Amount;
            
            transaction.Description = aEvent.Description;
            transaction.Memo = aEvent.Memo;
            transaction.OtherEntityName = aEvent.EventInfo.OtherEntityName;
            transaction.OtherEntityAddress = aEvent.EventInfo.OtherEntityAddress;
            transaction.OtherEntityID = aEvent.EventInfo.OtherEntityID;
            // The date is reset to today instead of the event time, and the type is always
            // General.
            transaction.TransactionDate = DateTime.Today;
            transaction.TransactionType = (short) TransactionType.General;
            View.UpdateData(transaction);
        }

        /// <summary>
        /// Fetches the scheduled job from the scheduler by ID and wraps the translated entity for
        /// the UI.
        /// </summary>
        public UIScheduledJob GetScheduledJob(Guid scheduledJobId)
        {
            return new UIScheduledJob(EntityTranslatorService.Translate<ScheduledJob>(JobSchedulerService.GetJob(scheduledJobId)));
        }
        #endregion
    }
}
