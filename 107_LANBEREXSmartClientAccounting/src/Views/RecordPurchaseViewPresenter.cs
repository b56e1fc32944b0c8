/*
 * Drives a screen for recording a supplier purchase or, in credit-note mode, a supplier credit
 * note. It keeps the edited disbursement set and its lines in presenter state and calls accounting
 * services for lookups and saves. A session starts with CreateDisbursements, CreateCreditNote,
 * LoadPurchase or LoadEventData, each of which replaces the set and reloads the view's lookup
 * lists; the line-item, commit and scheduling methods then work on that set. OnViewSet must run
 * first, since it fills the office journal list that LoadPurchase filters. Commit routes by mode,
 * and ScheduleJob serializes the set into a purchase event that LoadEventData can rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Library.Threading;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Module;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Accounting.Library.Expressions;
using SelbeRa.Accounting.Resources;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class RecordPurchaseViewPresenter : BaseAccountingPresenter<IRecordPurchaseView>
    {
        /// <summary>
        /// The set being edited. It is replaced by CreateDisbursements, CreateCreditNote and
        /// LoadPurchase, and most public methods dereference it without a check, so one of those
        /// must run before lines are created, saved or scheduled.
        /// </summary>
        private FormattedDisbursementSet _disbursementSet;
        /// <summary>
        /// Office journals with the default journal first. OnViewSet fills this list, and
        /// LoadPurchase reads it without a null check.
        /// </summary>
        private IList<FormattedJournal> _officeJournals;
        /// <summary>
        /// The matter passed to CreateDisbursements, or null. CreateLineItem assigns it to each new
        /// line.
        /// </summary>
        private FormattedMatter _contextMatter;
        /// <summary>
        /// When this is set and the DefaultBillingTaxCodeToSuppliers option is on, it becomes the
        /// billing tax code of new lines. It always takes precedence for their tax code.
        /// </summary>
        private long? _supplierTaxCode;
        /// <summary>
        /// Only CreateCreditNote sets this true and only CreateDisbursements sets it false. It
        /// picks the commit path and the scheduled job name.
        /// </summary>
        private bool _creditNoteMode;
        /// <summary>
        /// Cost centres cached by the UpdateLookUp methods. LoadEventData and both
        /// GetCostCentreFromId overloads look up lines' cost centres here.
        /// </summary>
        private List<UICostCentre> _costCentres;

        public bool CreditNoteMode
        {
            get { return _creditNoteMode; }
            set { _creditNoteMode = value; }
        }

        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        /// <summary>
        /// Runs when the view is attached and loads the office journals and accounting divisions;
        /// LoadPurchase later reuses the stored journals.
        /// </summary>
        protected override void OnViewSet()
        {
            base.OnViewSet();

            // OrderByDescending on IsDefault puts the default journal (true) ahead of the others,
            // because false sorts before true. The remaining journals keep the service's order,
            // since LINQ ordering is stable.
            _officeJournals = AccountingService
                .FindJournals(JournalType.Office)
                .OrderByDescending(jn => jn.Journal.IsDefault)
                .Select(ja => new FormattedJournal(EntityTranslatorService.Translate<Journal>(ja)))
                .ToList();
            var aggregates = AccountingService.FindAccountingDivisions();
            var accountingDivisions = aggregates
                .Select(dv => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();
            View.UpdateLookUps(accountingDivisions, _officeJournals);
        }

        /// <summary>
        /// Loads the lists a purchase line can choose from and refreshes _costCentres. Allocation
        /// targets here include Account, which the credit-note variant leaves out.
        /// </summary>
        void UpdateLookUpForPurchase()
        {
            // Only Billable and NonBillable are offered from the billing status enum.
            IEnumerable<BillingStatusTypeInfo> billingStatusTypeInfos = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>()
              .Where(status => status.Value == (int)BillingStatusType.Billable || status.Value == (int)BillingStatusType.NonBillable);
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            this._costCentres = AccountingService.FindCostCentres(new CostCentreCriteria())
                .Select(cc => new UICostCentre(cc)).ToList();
            IEnumerable<AllocationTargetTypeInfo> allocationTargetTypeInfos = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>()
              .Where(type => type.Value == (int)AllocationTargetTypes.Account || type.Value == (int)AllocationTargetTypes.MatterDisbursement || type.Value == (int)AllocationTargetTypes.OfficeDisbursement);
            View.UpdateLookUps(billingStatusTypeInfos.ToList(),
                allocationTargetTypeInfos.ToList(),
                taxCodeDefinitions, _costCentres, FindDisbursementCategories());
        }

        /// <summary>
        /// Offers the same lists as for a purchase, except that lines cannot target an account
        /// directly, only matter or office disbursements.
        /// </summary>
        void UpdateLookUpForCreditNote()
        {
            IEnumerable<BillingStatusTypeInfo> billingStatusTypeInfos = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<BillingStatusType, BillingStatusTypeInfo>()
              .Where(status => status.Value == (int)BillingStatusType.Billable || status.Value == (int)BillingStatusType.NonBillable);
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            this._costCentres = AccountingService.FindCostCentres(new CostCentreCriteria())
                .Select(cc => new UICostCentre(cc)).ToList();
            IEnumerable<AllocationTargetTypeInfo> allocationTargetTypeInfos = LANBEREX.Infrastructure.Interface.EnumUtils.ToBindingList<AllocationTargetTypes, AllocationTargetTypeInfo>()
              .Where(type => type.Value == (int)AllocationTargetTypes.MatterDisbursement || type.Value == (int)AllocationTargetTypes.OfficeDisbursement);
            View.UpdateLookUps(billingStatusTypeInfos.ToList(),
                allocationTargetTypeInfos.ToList(),
                taxCodeDefinitions, _costCentres, FindDisbursementCategories());
        }

        public void OnViewClose()
        {
            this.CloseView();
        }

        public void CreateDisbursements()
        {
            CreateDisbursements(null);
        }

        /// <summary>
        /// Starts a new purchase, optionally tied to a matter, and hands the fresh set to the view.
        /// </summary>
        public void CreateDisbursements(FormattedMatter matter)
        {
            this._contextMatter = matter;
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            // Supplier name and address start as empty strings here, while CreateCreditNote leaves
            // them unset. The tax expressions are built from the current tax code definitions, and
            // CreateLineItem copies them onto every new line.
            this._disbursementSet = new FormattedDisbursementSet { EntryDate = DateTime.Now, PaymentStatus = (short)PaymentStatusType.Unpaid, TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions), TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions), SupplierName = string.Empty, SupplierAddress = string.Empty };
            // With a matter, the journal defaults to the office journal of that matter's division.
            if (matter != null)
            {
                AccountingDivision accountingDivision = AccountingClientServices.GetDivisionByID(matter.DivisionID);
                this._disbursementSet.JournalID = accountingDivision.OfficeJournalID;
            }
            // Resetting the mode matters when the presenter is reused after a credit note;
            // otherwise Commit would still take the credit-note path.
            _creditNoteMode = false;
            UpdateLookUpForPurchase();
            this.View.UpdateView(this._disbursementSet);
        }

        public UIMatterBillingStage FindBillingStages(long? matterId, long? currentStageId)
        {
            return AccountingClientServices.FindBillingStages(matterId, currentStageId, BillingPlanActivityType.Disbursements);
        }

        public IList<FormattedDisbursementCategory> FindDisbursementCategories()
        {
            // Sorted by name for display.
            return AccountingClientServices.FindDisbursementCategories().OrderBy(tt => tt.DisbursementCategoryName).ToList();
        }

        /// <summary>
        /// Starts a supplier credit note. It builds a fresh set like CreateDisbursements does, but
        /// takes no journal from a matter, loads the credit-note lookups and switches Commit to
        /// CommitCreditNote.
        /// </summary>
        public void CreateCreditNote()
        {
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            this._disbursementSet = new FormattedDisbursementSet { EntryDate = DateTime.Now, PaymentStatus = (short)PaymentStatusType.Unpaid, TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions), TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions) };
            _creditNoteMode = true;
            UpdateLookUpForCreditNote();
            this.View.UpdateView(this._disbursementSet);
        }

        /// <summary>
        /// Builds a blank line that shares the set's tax expressions and tax-inclusive flag.
        /// </summary>
        public FormattedDisbursement CreateLineItem()
        {
            long taxCode;

            // The billing tax code is the supplier's tax code only when the configuration asks for
            // it and one is known; otherwise it is the configured default taxable code, or 1 when
            // that is unset. For example, with the flag off, supplier code 5 and default 2, the
            // billing code is 2 while TaxCode below is 5.
            if (AccountingConfig.DefaultBillingTaxCodeToSuppliers && _supplierTaxCode != null)
                taxCode = _supplierTaxCode.Value;
            else
                taxCode = this.AccountingConfig.DefaultTaxableCodeID ?? 1;

            FormattedDisbursement fd = new FormattedDisbursement(new Disbursement())
            {
                TaxExpression = _disbursementSet.TaxExpression,
                TaxComponentExpression = _disbursementSet.TaxComponentExpression,
                IsTaxInclusive = _disbursementSet.IsTaxInclusive,
                TaxCode = this._supplierTaxCode ?? this.AccountingConfig.DefaultTaxableCodeID ?? 1,
                BillingTaxCode = taxCode,
            };
            // New lines inherit the matter given to CreateDisbursements.
            if (_contextMatter != null)
                fd.Matter = _contextMatter;
            return fd;
        }

        /// <summary>
        /// Opens a saved purchase for editing.
        /// </summary>
        public void LoadPurchase(long disbursementSetId)
        {
            IList<TaxCodeDefinition> taxCodeDefinitions = AccountingClientServices.FindTaxCodeDefinitions();
            // The service aggregate is translated to the presenter's formatted type, and the tax
            // expressions are then attached from the current tax code definitions.
            this._disbursementSet = this.EntityTranslatorService.Translate<FormattedDisbursementSet>(AccountingService.GetPurchaseByID(disbursementSetId));
            _disbursementSet.TaxExpression = AccountingExpressions.Tax(taxCodeDefinitions);
            _disbursementSet.TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefinitions);

            var aggregates = AccountingService.FindAccountingDivisions();
            List<FormattedAccountingDivision> accountingDivisions = aggregates.Select(dv => new FormattedAccountingDivision(EntityTranslatorService.Translate<AccountingDivision>(dv))).ToList();

            // The journal list is narrowed to the purchase's own journal. This relies on
            // _officeJournals from OnViewSet and yields an empty list if that journal is not among
            // the office journals.
            View.UpdateLookUps(accountingDivisions.ToList(),
                _officeJournals.Where(jn => jn.JournalID == _disbursementSet.JournalID).ToList());
            // Loads the line-level lists as well. Unlike CreateDisbursements, this does not reset
            // _creditNoteMode.
            UpdateLookUpForPurchase();

            // Existing ledger entries are wrapped for display alongside the set.
            List<FormattedLedgerEntry> entries =
                _disbursementSet.LedgerEntries.Select(le => new FormattedLedgerEntry(le)).ToList();

            this.View.UpdateView(this._disbursementSet, entries);
        }

        /// <summary>
        /// Rebuilds a purchase from a PurchaseEvent, such as one whose state ScheduleJob stored.
        /// </summary>
        public void LoadEventData(PurchaseEvent aEvent)
        {
            IList<TaxCodeDefinition> taxCodeDefns = AccountingClientServices.FindTaxCodeDefinitions();
            // Starts from a fresh set with no matter context, purchase mode and purchase lookups,
            // which also fill the _costCentres used below. The fields that follow are written into
            // that same set instance already given to the view.
            this.CreateDisbursements();
            // Dates are taken from the day of loading: entry is today and the due date is 30 days
            // later. The event's own DueDate and EventTime are not read.
            _disbursementSet.EntryDate = DateTime.Today;
            _disbursementSet.DueDate = DateTime.Today.AddDays(30);
            _disbursementSet.JournalID = aEvent.EventInfo.JournalID;
            _disbursementSet.DivisionID = aEvent.EventInfo.DivisionID;
            _disbursementSet.Comment = aEvent.Description;

            _disbursementSet.SupplierName = aEvent.EventInfo.SupplierName;
            _disbursementSet.SupplierAddress = aEvent.EventInfo.SupplierAddress;
            _disbursementSet.SupplierID = aEvent.EventInfo.SupplierID;
            _disbursementSet.SupplierRef = aEvent.EventInfo.InvoiceNumber;

            // The supplier entity is fetched fresh by ID, while the name and address above come
            // from the event.
            _disbursementSet.Supplier = AccountingClientServices.GetSupplierByID(aEvent.EventInfo.SupplierID);
            _disbursementSet.TaxExpression = AccountingExpressions.Tax(taxCodeDefns);
            _disbursementSet.TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns);
            foreach (var li in aEvent.EventInfo.LineItems)
            {
                var disbursement = new Disbursement
                {
                    AccountID = li.AccountID,
                    CostCentreID = li.CostCentreID,
                    Amount = li.Amount,
                    BillingStatus = (short)li.BillingStatus,
                    BillingTaxCode = li.BillingTaxCodeID,
                    ReferenceNumber = li.Reference,
                    Description = li.Description,
                    DisbursementType = (li.MatterID == null) ? (short)(DisbursementType.OfficeExpense) : (short)DisbursementType.Disbursement,
                    EntryDate = _disbursementSet.EntryDate,
                    MatterID = li.MatterID,
                    Tax = li.Tax,
                    TaxCode = li.TaxCodeID,
                };

                var fd = new FormattedDisbursement(disbursement)
                {
                    TaxExpression = AccountingExpressions.Tax(taxCodeDefns),
                    TaxComponentExpression = AccountingExpressions.TaxComponent(taxCodeDefns)
                };
                // A matter takes precedence over an account when a line names both, and only one
                // of them is loaded.
                if (fd.MatterID != null)
                    fd.Matter = ModuleServices.GetMatterByID(fd.MatterID.Value);
                else if (fd.AccountID != null)
                    fd.Account =
                        new FormattedAccount(AccountingService.GetAccount(fd.AccountID.Value).Account);
                else if (fd.DisbursementID != 0)
                {
                    DisbursementAggregate da = this.AccountingService.GetDisbursementByID(fd.DisbursementID);
                    fd.DisbursementType = da.Disbursement.DisbursementType;
                }

                if (_costCentres != null)
                {
                    // If we are working with the disbursementSet, does it have a cost centre we can map the details
                    // to?
                    if (li.CostCentreID != null)
                    {
                        // FirstOrDefault leaves CostCentre null when the ID is not in the cached
                        // list.
                        fd.CostCentre =
                            _costCentres.Where(cc => cc.CostCentreID == li.CostCentreID).FirstOrDefault();
                    }
                }
                this._disbursementSet.Disbursements.Add(fd);
            }
            // The total is recomputed from the event lines as amount plus tax; for example, lines
            // of 100+10 and 50+5 give 165.
            _disbursementSet.TotalAmount = aEvent.EventInfo.LineItems.Sum(li => li.Amount + li.Tax);
        }

        /// <summary>
        /// Stores the current set as a scheduled job whose data is a JSON-serialized accounting
        /// event. The job name marks credit-note mode, but the event type is Purchase in both
        /// modes.
        /// </summary>
        public void ScheduleJob(UIScheduledJob job, FormattedAccountingDivision division, FormattedJournal journal)
        {
            job.JobName = _creditNoteMode ? "SupplierCreditNote" : "Purchase";
            if (_creditNoteMode)
                job.DisplayName = "Supplier Credit Note";

            job.JobCategory = (short)LANBEREX.Infrastructure.Interface.Constants.ScheduledJobCategory.Accounting;
            job.ExecutesOnUI = true; // run on the UI
            PurchaseEvent aEvent = new PurchaseEvent();
            // A missing division or journal is stored as 0, and so is a missing supplier ID below.
            aEvent.EventInfo.DivisionID = division == null ? 0 : division.DivisionID;
            aEvent.EventInfo.JournalID = journal == null ? 0 : journal.JournalID;
            aEvent.EventTime = _disbursementSet.EntryDate;
            aEvent.EventInfo.SupplierID = _disbursementSet.SupplierID ?? 0;
            aEvent.EventInfo.SupplierName = this._disbursementSet.SupplierName;
            // The event's supplier address is taken from SupplierAddress. LoadEventData writes it
            // back into SupplierAddress.
            aEvent.EventInfo.SupplierAddress = this._disbursementSet.SupplierAddress;
            aEvent.Description = this._disbursementSet.Comment;
            aEvent.EventInfo.DueDate = this._disbursementSet.DueDate;
            aEvent.EventInfo.DisbursementSetID = this._disbursementSet.DisbursementSetID;
            aEvent.EventInfo.InvoiceNumber = this._disbursementSet.SupplierRef;
            // Each line becomes a PurchaseLineItem. A null tax is stored as 0, and the billing
            // status is cast to the enum through int.
            aEvent.EventInfo.LineItems = this._disbursementSet.Disbursements.Select(d => new PurchaseLineItem
                {
                    AccountID = d.AccountID,
                    CostCentreID = d.CostCentreID,
                    Amount = d.Amount,
                    BillingStatus = (BillingStatusType)(int)d.BillingStatus,
                    Description = d.Description,
                    DisbursementID = d.DisbursementID,
                    MatterID = d.MatterID,
                    Tax = d.Tax ?? 0,
                    TaxCodeID = d.TaxCode,
                    BillingTaxCodeID = d.BillingTaxCode,
                    Reference = d.ReferenceNumber,
                }).ToList();

            var jobData = new AccountingEventJobData()
            {
                EventType = AccountingEventType.Purchase,
                GroupID = null,
                UserID = BDIdentity.GetCurrent().UserID,
                EventData = aEvent.GetState()
            };

            // The UI job is translated to its service form, and the event payload is attached as
            // JSON before saving.
            var scheduledJob = EntityTranslatorService.Translate<ScheduledJobData>(job.Inner);
            scheduledJob.JobData = SerializationUtils.ToJson(jobData);
            Guid scheduledJobId = JobSchedulerService.CreateOrUpdateJob(scheduledJob, true, false);
            // The returned ID is written back so the caller's job object refers to the saved job.
            job.ScheduledJobID = scheduledJobId;
        }


        /// <summary>
        /// The supplier's anticipated disbursements in the journal join the purchase as lines fixed to
        /// them, as the view adds disbursements picked from its selector; one already in the purchase is not
        /// added again.
        /// </summary>
        public void LoadSupplierAnticipatedDisbursements(FormattedSupplier supplier, long journalId)
        {
            // A page starting at 0 with size int.MaxValue fetches every match in one call.
            var anticipated = AccountingService.FindDisbursementsByCriteria(new WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria
            {
                SupplierID = supplier.SupplierID,
                JournalID = journalId,
                DisbursementType = DisbursementType.AnticipatedDisbursement
            }, new PageInfo(0, int.MaxValue));
            // Skips anticipated disbursements whose ID already appears among the set's lines. The
            // new lines wrap the same inner disbursement, so a second call adds nothing.
            foreach (var d in anticipated.Where(d => !_disbursementSet.Disbursements.Any(ed => ed.DisbursementID == d.Disbursement.DisbursementID)))
            {
                // The picked wrapper carries the invoice balance and becomes the fixed target of
                // the added line.
                var picked = new FormattedDisbursement(EntityTranslatorService.Translate<Disbursement>(d), d.InvoiceBalance);
                _disbursementSet.Disbursements.Add(new FormattedDisbursement(picked.Inner)
                {
                    TaxExpression = _disbursementSet.TaxExpression,
                    TaxComponentExpression = _disbursementSet.TaxComponentExpression,
                    Target = picked,
                    IsTargetFixed = true
                });
            }
        }

        public bool PurchaseMayAlreadyExists(long supplierId, string invoiceNumber)
        {
            var criteria = new WebService.ServiceContracts.DataTypes.DisbursementSearchCriteria
            {
                SupplierID = supplierId,
                SupplierRef = invoiceNumber
            };
            // A page size of 1 is enough, since the only question is whether any purchase matches
            // the supplier and reference.
            PageInfo pageInfo = new PageInfo(0, 1);
            var result = AccountingService.FindPurchasesByCriteria(criteria, pageInfo);
            return result.Any();
        }

        public void ViewTransaction(long transactionId)
        {
            // Delegates to the action catalog under the parent work item, passing this presenter
            // and the transaction ID.
            ActionCatalog.Execute("O:Accounting.ViewTransaction", this.WorkItem.Parent, this, transactionId);
        }

        /// <summary>
        /// Routes by mode, and scheduleList is used only on the purchase path. It returns the saved
        /// set's ID for purchases but the transaction ID for credit notes.
        /// </summary>
        public long Commit(long divisionId, long journalId, string storageId, List<PrepaymentSchedule> scheduleList)
        {
            if (!this._creditNoteMode)
                return CommitPurchase(divisionId, journalId, storageId, scheduleList);
            else
                return CommitCreditNote(divisionId, journalId, storageId);
        }

        private long CommitPurchase(long divisionId, long journalId, string storageId, List<PrepaymentSchedule> scheduleList)
        {
            // Read before saving so the change events below report Created for a set with ID 0 and
            // Modified otherwise.
            bool createNew = this._disbursementSet.DisbursementSetID == 0;
            // Blank or whitespace storage IDs are stored as null.
            this._disbursementSet.StorageID = String.IsNullOrWhiteSpace(storageId) ? null : storageId;
            long aggregateId = AccountingService.SavePurchase(
                divisionId,
                journalId,
                this._disbursementSet.Inner,
                this._disbursementSet.Disbursements.Select(d => d.Inner).ToArray(),
                scheduleList);
            // After saving, the stored purchase is reloaded to show a confirmation and to fire
            // global change events for the set and for each of its disbursements. Any exception
            // inside is caught here and does not reach the caller of Commit.
            ExecuteAsync((ExecutionState es) =>
            {
                try
                {
                    var disbursementSet = EntityTranslatorService.Translate<DisbursementSet>(AccountingService.GetPurchaseByID(aggregateId));
                    MessageBoxService.Show(string.Format("Purchase {0} from {1} recorded", disbursementSet.SupplierRef, disbursementSet.SupplierName), "Purchase Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.WorkItem.EventTopics["event://LANBEREX.Accounting/DisbursementSetChanged"].Fire(View, new ChangedEventArgs<DisbursementSet>(createNew ? ChangedEventType.Created : ChangedEventType.Modified, disbursementSet), null, PublicationScope.Global);
                    foreach (var disbursement in disbursementSet.Disbursements)
                    {
                        this.WorkItem.EventTopics["event://LANBEREX.Accounting/DisbursementChanged"].Fire(View, new ChangedEventArgs<Disbursement>(createNew ? ChangedEventType.Created : ChangedEventType.Modified, disbursement), null, PublicationScope.Global);
                    }
                }
                catch { }
            }, null);
            return aggregateId;
        }

        public long CommitAndNew(long divisionId, long journalId, string storageId, List<PrepaymentSchedule> scheduleList)
        {
            // Performs the same save as Commit; nothing here clears the set for a new entry.
            return Commit(divisionId, journalId, storageId, scheduleList);
        }

        private long CommitCreditNote(long divisionId, long journalId, string storageId)
        {
            // Convert line items to Allocation targets
            AllocationTarget[] allocationTargets = 
                _disbursementSet.Disbursements.Select(d => new AllocationTarget()
                {
                    AllocationTargetType = d.AllocationTargetType,
                    AccountID = d.AccountID,
                    CostCentreID = d.CostCentreID,
                    MatterID = d.MatterID,
                    AmountApplied = d.Amount,
                    TaxCode = d.TaxCode,
                    Tax = d.Tax,
                    DivisionID = d.DivisionID,
                    Description = d.Description,
                }).ToArray();
            // SupplierID.Value throws InvalidOperationException when no supplier is set. The set's
            // entry date and comment go with the debit note.
            return AccountingService.RecordDebitNoteFromSupplier(_disbursementSet.EntryDate, _disbursementSet.SupplierID.Value,
                journalId, divisionId, _disbursementSet.Comment, allocationTargets, storageId).Transaction.TransactionID;
        }

        public void SetTaxInclusive(bool taxInclusive)
        {
            // CreateLineItem copies this flag onto each line it creates after the change.
            this._disbursementSet.IsTaxInclusive = taxInclusive;
        }

        public FormattedSupplier GetSupplierByID(long supplierId)
        {
            return AccountingClientServices.GetSupplierByID(supplierId);
        }

        public void ViewTransaction(FormattedLedgerEntry entry)
        {
            ActionCatalog.Execute("O:Accounting.ViewTransaction", this.WorkItem.Parent, this, entry.JournalEntry.TransactionID);
        }

        /// <summary>
        /// Prepares the set for a journal. It drops account lines tied to other journals and
        /// appends a line on the journal's first discount-taken account, if there is one.
        /// </summary>
        public void EnsureDiscountTakenLineItem(FormattedJournal journal)
        {
            if (journal == null) return;
            if (this._disbursementSet == null) return;

            // Account lines are pruned only when the first line has an account.
            var accountsPayableItem = this._disbursementSet.Disbursements.FirstOrDefault();
            if (accountsPayableItem != null && accountsPayableItem.Account != null)
            {
                // ToArray snapshots the lines so they can be removed while iterating. A line goes
                // if any of its account's journal links names another journal, even if it also
                // links this one.
                this._disbursementSet.Disbursements.ToArray().Where(d => d.Account != null && d.Account.JournalAccounts.Any(ja => ja.JournalID != journal.JournalID)).ForEach(d => _disbursementSet.Disbursements.Remove(d));
            }
            var discountTakenAccount =
                journal.GetAccounts(AccountType.DiscountTaken).FirstOrDefault();
            // With no discount-taken account, no line is added, but lines removed above stay
            // removed.
            if (discountTakenAccount == null) return;
            FormattedDisbursement lineItem = this.CreateLineItem();
            this._disbursementSet.Disbursements.Add(lineItem);
            // The new line is an office disbursement on the discount-taken account, and it takes
            // its tax settings and context matter from CreateLineItem.
            lineItem.AllocationTargetType = AllocationTargetTypes.OfficeDisbursement;
            lineItem.AccountID = discountTakenAccount.AccountID;
            lineItem.Account = new FormattedAccount(discountTakenAccount);
        }

        /// <summary>
        /// Picks the cost centre according to configuration: the line's own ID in Disbursement
        /// mode, the matter's accounting cost centre in Matter mode, and none otherwise. Matter
        /// mode needs a non-null matterId, since .Value is read.
        /// </summary>
        public UICostCentre GetCostCentreFromId(long? costCentreId, long? matterId)
        {
            long? ccId;
            switch (AccountingConfig.CostCentre.MatterCostCentre)
            {
                case MatterCostCentreTarget.Disbursement:
                    ccId = costCentreId;
                    break;
                case MatterCostCentreTarget.Matter:
                    var am = AccountingService.GetAccountingMatter(matterId.Value);
                    ccId = am.CostCentreID;
                    break;
                default:
                    ccId = null;
                    break;
            }

            // Returns null when no ID resolves, and the lookup below also yields null for an ID
            // that is not cached.
            if (!ccId.HasValue) return null;
            // _costCentres must already be loaded by one of the UpdateLookUp methods.
            return this._costCentres.FirstOrDefault(a => a.CostCenterID == ccId);
        }

        public UICostCentre GetCostCentreFromId(long? costCentreId)
        {
            // This is a plain lookup in the cached list: an unknown ID yields null, and the list
            // must already be loaded.
            return this._costCentres.FirstOrDefault(a => a.CostCenterID == costCentreId);
        }
    }
}
