/*
 * Represents an invoice as an Entity Framework entity that is also serialised as a data contract,
 * with its items, ledger entries, child invoices and other related sets held in observable sets.
 * Totals come from root invoice items: UpdateTotalAmount groups them by item type, tax code and
 * source invoice, rounds each group to two places and writes the backing fields directly. Validate
 * calls UpdateTotalAmount and then UpdateStatus whenever the entry is added or modified. Balance
 * and AmountPaid come from ledger entries, or from child invoices when there are any, unless a
 * value has been set explicitly. UpdateStatus reads Balance to choose between Paid and Sent, then
 * repeats the check on the parent invoice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;


using SelbeRa.BusinessCore.Resources;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// The Validate override hooks into the base class's entity validation, which runs when the
    /// context saves.
    /// </summary>
    [DataContract]
    public class Invoice : EntityBase
    {
        /// <summary>
        /// These totals are written in two ways: through the property setters, which raise change
        /// notifications, and directly by UpdateTotalAmount, which raises none.
        /// </summary>
        private decimal _totalAmount;
        private decimal? _feesAmount;
        private decimal? _disbursementsAmount;
        private decimal? _costRecoveriesAmount;

        private decimal? _feesChangedAmount;
        private decimal? _feesChangedPercentage;
        /// <summary>
        /// A null value means "not yet computed"; the AmountPaid getter fills it on first read, and
        /// the ledger-entry handler set up in OnCreated recomputes it.
        /// </summary>
        private decimal? amountPaid;
        /// <summary>
        /// A null value means Balance is derived from GetBalance on every read; once a value is
        /// set, it overrides the derived one.
        /// </summary>
        private decimal? balance;
        private ObservableSet<InvoiceItem> _invoiceItems;
        private ObservableSet<LedgerEntry> _ledgerEntries;

        [DataMember]
        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set
            {
                // Notifies only on a real change, and also notifies TotalAmountExTax, which is
                // derived from this value.
                if (_totalAmount != value)
                {
                    SendPropertyChanging("TotalAmount");
                    _totalAmount = value;
                    SendPropertyChanged("TotalAmount");                    
                    SendPropertyChanged("TotalAmountExTax");
                    SendPropertyChanged("TotalTax");
                }
            }
        }

        [DataMember]
        public decimal? FeesTotal
        {
            get { return _feesAmount; }
            set
            {
                if (_feesAmount != value)
                {
                    SendPropertyChanging("FeesTotal");
                    _feesAmount = value;
                    SendPropertyChanged("FeesTotal");
                    SendPropertyChanged("FeesAmount");
                }
            }
        }

        [DataMember]
        public decimal? DisbursementsTotal
        {
            get { return _disbursementsAmount; }
            set
            {
                if (_disbursementsAmount != value)
                {
                    SendPropertyChanging("DisbursementsTotal");
                    _disbursementsAmount = value;
                    SendPropertyChanged("DisbursementsTotal");
                    SendPropertyChanged("DisbursementsAmount");
                }
            }
        }

        [DataMember]
        public decimal? CostRecoveriesTotal
        {
            get { return _costRecoveriesAmount; }
            set
            {
                if (_costRecoveriesAmount != value)
                {
                    SendPropertyChanging("CostRecoveriesTotal");
                    _costRecoveriesAmount = value;
                    SendPropertyChanged("CostRecoveriesTotal");
                    SendPropertyChanged("CostRecoveriesAmount");
                }
            }
        }

        [DataMember]
        public decimal? FeesChangedAmount
        {
            get
            {
                return _feesChangedAmount;
            }

            set
            {
                if (_feesChangedAmount != value)
                {
                    SendPropertyChanging("FeesChangedAmount");
                    _feesChangedAmount = value;
                    SendPropertyChanged("FeesChangedAmount");
                    SendPropertyChanged("FeesChangedAmount");
                }
            }
        }

        [DataMember]
        public decimal? FeesChangedPercentage
        {
            get
            {
                return _feesChangedPercentage;
            }

            set
            {
                if (_feesChangedPercentage != value)
                {
                    SendPropertyChanging("FeesChangedPercentage");
                    _feesChangedPercentage = value;
                    SendPropertyChanged("FeesChangedPercentage");
                    SendPropertyChanged("FeesChangedPercentage");
                }
            }
        }
        
        [DataMember]
        public decimal DisbursementsPaid { get; set; }

        [NotMapped]
        public virtual IList<InvoiceItem> RootInvoiceItems
        {
            // An item is a root only when it has neither a parent ID nor a loaded parent
            // reference. Checking both covers items linked in memory before an ID exists. The
            // filter is rebuilt as a fresh read-only list on each access.
            get { return InvoiceItems.Where(ii => !ii.ParentInvoiceItemID.HasValue && ii.ParentInvoiceItem == null).ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Gets the total of all primary and secondary invoice items (excluding any tax).
        /// </summary>
        public virtual decimal? TotalAmountExTax
        {
            get
            {
                var tax = this.TotalTax;
                return (tax.HasValue) ? this.TotalAmount - tax.Value : null;
            }
        }

        /// <summary>
        /// Gets the total tax of all primary and secondary invoice items.
        /// </summary>
        public virtual decimal? TotalTax
        {
            get 
            { 
                // Tax is rounded once per item type and tax code group, not per item. For example,
                // two items in one group, each with tax 0.124, sum to 0.248, which rounds to 0.25.
                // Rounding each item first would give 0.24.
                return this.RootInvoiceItems
                    .GroupBy(ii => new { ii.ItemType, ii.TaxCode }, (k, iis) => new { k.ItemType, k.TaxCode, Tax = Math.Round(iis.Sum(ii => ii.Tax), 2, MidpointRounding.AwayFromZero) })
                    .Sum(ii => ii.Tax);
            }
        }

        [NotMapped]
        [DataMember]
        public virtual decimal? AmountPaid
        {
            get
            {
                // Computed lazily on first read and cached in the field after that, so later reads
                // do not rescan the ledger.
                if(!amountPaid.HasValue)
                    UpdateAmountPaid();

                return amountPaid;
                
            }
            set
            {
                if (amountPaid != value)
                {
                    SendPropertyChanging("AmountPaid");
                    amountPaid = value;
                    SendPropertyChanged("AmountPaid");
                }
            }
        }

        public bool IsBalanceSet
        {
            get { return balance.HasValue; }
        }

        [NotMapped]
        [DataMember]
        public virtual decimal? Balance
        {
            get
            {
                // A value set explicitly wins. Otherwise the balance is recomputed on each read
                // and is not cached.
                if (balance.HasValue)
                {
                    return balance;                                       
                }

                return GetBalance();
            }
            set
            {
                if (balance != value)
                {
                    SendPropertyChanging("Balance");
                    balance = value;
                    SendPropertyChanged("Balance");
                }
            }
        }

        [NotMapped]
        [DataMember]
        public virtual DateTime? LastReceiptDate { get; set; }

        [NotMapped]
        [DataMember]
        public virtual bool HasInvoiceInstalmentPlan { get; set; }

        [NotMapped]
        [DataMember]
        public virtual decimal InstalmentOverdueAmount { get; set; }

        public virtual decimal? GetBalanceBefore(DateTime? pointInTime)
        {
            // Uses a strict comparison, so entries dated exactly at pointInTime are left out.
            // GetBalanceAfter uses <= and includes them. With a null pointInTime, no entry matches
            // and the result is null.
            return this.GetBalanceWhen(le => (pointInTime.HasValue) ? le.EntryDate < pointInTime.Value : false);
        }

        public virtual decimal? GetBalanceAfter(DateTime? pointInTime)
        {
            return this.GetBalanceWhen(le => (pointInTime.HasValue) ? le.EntryDate <= pointInTime.Value : false);
        }

        public virtual decimal? GetBalanceWhen(Func<LedgerEntry, bool> preAllocFilter)
        {
            // A null filter skips the ledger entirely and reports the invoice's TotalAmount.
            if (preAllocFilter == null)
                return this.TotalAmount;

            var pointInTimeLES = this.LedgerEntries.Where(le => preAllocFilter(le)).ToArray();

            // Returns null rather than zero when no entry passes the filter, so callers can tell
            // "no ledger activity" apart from a zero balance.
            if (pointInTimeLES.Length == 0)
                return null;

            // Debits add and credits subtract. For example, a debit of 100 and a credit of 40 give
            // 60.
            return pointInTimeLES.Sum(le => (le.IsDebit ? 1 : -1) * le.Amount);
        }

        [DataMember]
        [NotMapped]
        public decimal? UnpaidDisbursements { get; set; }

        [DataMember]
        [NotMapped]
        public decimal? UnpaidAnticipatedDisbursements { get; set; }

        /// <summary>
        /// Never reports an error, so it never blocks a save. It is used as a hook that recomputes
        /// totals and status before added or modified invoices are stored.
        /// </summary>
        public override DbEntityValidationResult Validate(DbEntityEntry entry)
        {
            var errors = new List<DbValidationError>();

            if (entry.State == EntityState.Added || entry.State == EntityState.Modified)
            {
                UpdateTotalAmount();
                UpdateStatus();
            }

            return new DbEntityValidationResult(entry, errors);
        }

        public void UpdateStatus()
        {
            // Draft, Voided and SplitVoided invoices keep their status, and nothing changes while
            // Balance is null. When ParentInvoiceID is set, Parent must be loaded, because its
            // status is updated in turn.
            if (Balance.HasValue && Status != (short)InvoiceStatuses.Draft && Status != (short)InvoiceStatuses.Voided && Status != (short)InvoiceStatuses.SplitVoided)
            {
                // The balance is rounded to two places, so a residue of 0.004 counts as paid, and
                // an overpaid, negative balance is also marked Paid.
                if (Math.Round(Balance.Value, 2) <= 0)
                    Status = (short)InvoiceStatuses.Paid;
                else
                    Status = (short)InvoiceStatuses.Sent;

                // in this case, make sure that the parent invoice also updates its status
                if (ParentInvoiceID.HasValue)
                    this.Parent.UpdateStatus();
            }
        }

        public void UpdateTotalAmount()
        {
            // By default, every root item is counted.
            var items = this.RootInvoiceItems;

            // When group headers and ordinary items both exist, both totals are non-zero, and the
            // two totals are equal, the headers are taken to repeat the items' amounts and are
            // dropped. For example, headers of 500 with items of 300 and 200 give a total of 500,
            // not 1000. If the totals differ, the headers are counted.
            if (this.RootInvoiceItems.Any(ri => ri.IsGroupHeader)
                && this.RootInvoiceItems.Any(ri => !ri.IsGroupHeader)
                && this.RootInvoiceItems.Where(ri => ri.IsGroupHeader).Sum(ii => ii.LineTotal) != 0
                && this.RootInvoiceItems.Where(ri => !ri.IsGroupHeader).Sum(ii => ii.LineTotal) != 0
                && this.RootInvoiceItems.Where(ri => ri.IsGroupHeader).Sum(ii => ii.LineTotal) == this.RootInvoiceItems.Where(ri => !ri.IsGroupHeader).Sum(ii => ii.LineTotal)
            )
                items = this.RootInvoiceItems.Where(ri => !ri.IsGroupHeader).ToList();


            // Each group's amount, original amount and tax are rounded to two places, with
            // midpoints rounded away from zero, before any of the totals below add them up.
            var groupedItems = items
                .GroupBy(ii => new { ii.ItemType, ii.TaxCode, ii.SourceInvoiceID }, (k, iis) => new { k.ItemType, k.TaxCode, k.SourceInvoiceID, Amount = Math.Round(iis.Sum(ii => ii.LineTotal), 2, MidpointRounding.AwayFromZero), OriginalAmount = Math.Round(iis.Sum(ii => ii.OriginalLineTotal), 2, MidpointRounding.AwayFromZero), Tax = Math.Round(iis.Sum(ii => ii.Tax), 2, MidpointRounding.AwayFromZero) })
                .ToArray();

            // Assigns the fields directly, so no property-change notifications are raised here.
            _totalAmount = groupedItems.Sum(ii => ii.Amount + ii.Tax);
            // Each category total includes tax. Disbursements cover both actual and anticipated
            // disbursement items.
            _feesAmount = groupedItems
                .Where(gs => gs.ItemType == (short)InvoiceItemType.Fee)
                .Sum(ii => ii.Amount + ii.Tax);

            _disbursementsAmount = groupedItems
                .Where(gs => gs.ItemType == (short)InvoiceItemType.Disbursement || gs.ItemType == (short)InvoiceItemType.AnticipatedDisbursement)
                .Sum(ii => ii.Amount + ii.Tax);

            _costRecoveriesAmount = groupedItems
                .Where(gs => gs.ItemType == (short)InvoiceItemType.CostRecovery)
                .Sum(ii => ii.Amount + ii.Tax);

            // Sums the absolute difference of each fee group. A rise of 10 in one group and a fall
            // of 10 in another give 20, not 0.
            _feesChangedAmount = groupedItems.Where(gs => gs.ItemType == (short)InvoiceItemType.Fee).Sum(ii => Math.Abs(ii.Amount - ii.OriginalAmount));

            // Each fee group adds 1 minus the ratio of its current amount to its original amount,
            // and a group with an original amount of zero adds 1. For example, an original of 200
            // now at 150 adds 0.25. Groups are summed, not averaged.
            _feesChangedPercentage = groupedItems.Where(gs => gs.ItemType == (short)InvoiceItemType.Fee).Sum(ii => 1 - (ii.OriginalAmount == 0 ? 0 : Math.Abs(ii.Amount / ii.OriginalAmount)));
        }

        private decimal? GetBalance()
        {
            // The result stays null only when there are no child invoices and no ledger entries. A
            // child with a null balance counts as zero.
            decimal? result = null;

            if (ChildInvoices.Count > 0) // This is a normal (not split) invoice with children (split invoices)
            {
                result = ChildInvoices.Select(iv => iv.Balance.GetValueOrDefault()).Sum();
            }               
            else if(LedgerEntries == null || LedgerEntries.Count == 0)
                result = null;
            else
                result = LedgerEntries.Sum(le => (le.IsDebit ? 1 : -1) * le.Amount);

            return result;
        }

        public void UpdateAmountPaid()
        {
            // Adds up only credit entries, then adds each child's AmountPaid, which itself is
            // computed lazily. For example, credits of 40 and 60 plus a child that has paid 25
            // give 125.
            this.amountPaid = LedgerEntries.Where(le => !le.IsDebit).Sum(le => (decimal?)le.Amount) + ChildInvoices.Sum(civ => civ.AmountPaid);
        }
        
        public Invoice()
		{
			// Initialise must run first, because OnCreated attaches a handler to the LedgerEntries
			// set that Initialise creates.
			Initialise();

			OnCreated();
		}

        /// <summary>
        /// Data contract deserialisation does not run the constructor, so the collections are
        /// created here instead. OnCreated is not called on this path, so the ledger-entry handler
        /// exists only on instances built by the constructor.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            this.Initialise();
        }
        
        private void Initialise()
		{
			ChildInvoices = new ObservableSet<Invoice>();
            _invoiceItems = new ObservableSet<InvoiceItem>();
            _ledgerEntries = new ObservableSet<LedgerEntry>();
			Allocations = new ObservableSet<InvoiceAllocation>();
			
			MatterBillingStages = new ObservableSet<MatterBillingStage>();
            InvoiceNotes = new ObservableSet<InvoiceNote>();
            InvoiceInstalmentPlans = new ObservableSet<InvoiceInstalmentPlan>();
            CreditNotes = new ObservableSet<CreditNote>();
        }

        private void OnCreated()
        {
            // Any add or remove on the ledger-entry set raises a Balance change and recomputes the
            // cached amount paid straight away.
            this.LedgerEntries.CollectionChanged += (s, e) =>
            {
                SendPropertyChanged("Balance");
                UpdateAmountPaid();
            };
        }

        [DataMember]
        public long InvoiceID { get; set; }
        
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        
        [DataMember]
        public DateTime? DueDate { get; set; }
        
        [DataMember]
        public string InvoiceNumber { get; set; }
        
        [DataMember]
        public string BillingEntityContact { get; set; }
        
        [DataMember]
        public string BillingEntityName { get; set; }
        
        [DataMember]
        public string BillingEntityAddress { get; set; }
        
        [DataMember]
        public long MatterID { get; set; }
        
        /// <summary>
        /// Holds an InvoiceStatuses value stored as a short; UpdateStatus sets it from the balance.
        /// </summary>
        [DataMember]
        public short Status { get; set; }
        
        [DataMember]
        public Guid? TemplateID { get; set; }
        
        [DataMember]
        public byte[] Timestamp { get; set; }
        
        [DataMember]
        public DateTime CreatedOn { get; set; }
        
        [DataMember]
        public string CreatedBy { get; set; }
        
        [DataMember]
        public DateTime LastUpdatedOn { get; set; }
        
        [DataMember]
        public string LastUpdatedBy { get; set; }
		
        [DataMember]
        public DateTime? BillingPeriodStart { get; set; }

        [DataMember]
        public DateTime? BillingPeriodEnd { get; set; }

        [DataMember]
        public string Comments { get; set; }
        
        [DataMember]
        public string InternalComments { get; set; }
        
        [DataMember]
        public long? TransactionID { get; set; }
        
        [DataMember]
        public Guid? EventGuid { get; set; }
        
        [DataMember]
        public DateTime? DisplayDate { get; set; }
        
        [DataMember]
        public DateTime? SentDate { get; set; }
        
        [DataMember]
        public DateTime? DraftApprovedDate { get; set; }
        
        [DataMember]
        public long? DraftApproverID { get; set; }
        
        [DataMember]
        public DateTime? FinalApprovedDate { get; set; }
        
        [DataMember]
        public long? FinalApproverID { get; set; }
        
        [DataMember]
        public decimal? RetainedAmount { get; set; }
        
        [DataMember]
        public string Note { get; set; }
        
        [DataMember]
        public long? DebtorPlanID { get; set; }
        
        [DataMember]
        public int? DebtorStageDays { get; set; }
        
        [DataMember]
        public DateTime? DebtorNoticeSentOn { get; set; }
        
        /// <summary>
        /// When this is set, UpdateStatus also updates Parent, whose balance is the sum of its
        /// child invoices.
        /// </summary>
        [DataMember]
        public long? ParentInvoiceID { get; set; }
        
        [DataMember]
        public Guid UniqueID { get; set; }
        
        [DataMember]
        public DateTime? CancelDate { get; set; }
        
        [DataMember]
        public Guid? SplitInvoiceSetID { get; set; }
		
        [DataMember]
        public long? BillingEntityID { get; set; }
		
		[DataMember]
        public string InvoiceTitle { get; set; }
		
		[DataMember]
        public virtual ObservableSet<InvoiceLabel> InvoiceLabels { get; set; }

        public virtual Entity BillingEntity { get; set; }
        
        /// <summary>
        /// When this set is not empty, GetBalance uses the children's balances instead of this
        /// invoice's own ledger entries, and AmountPaid adds the children's payments.
        /// </summary>
        public virtual ObservableSet<Invoice> ChildInvoices { get; set; }
        
        public virtual DebtorPlan DebtorPlan { get; set; }
        
        public virtual ObservableSet<MatterBillingStage> MatterBillingStages { get; set; }
        
        /// <summary>
        /// Source of RootInvoiceItems, and therefore of every total and of the tax figures.
        /// </summary>
        public virtual ObservableSet<InvoiceItem> InvoiceItems 
		{ 
			get 
			{ 				
				return _invoiceItems; 
			}

			set
			{
				_invoiceItems = value;
			}
		}
        
        /// <summary>
        /// Source of Balance, AmountPaid and GetBalanceWhen. A set assigned here does not carry the
        /// CollectionChanged handler attached in OnCreated.
        /// </summary>
        public virtual ObservableSet<LedgerEntry> LedgerEntries
        {
            get
            {
                return _ledgerEntries;
            }

            set
            {
                _ledgerEntries = value;
            }
        }
        
        public virtual ObservableSet<InvoiceAllocation> Allocations { get; set; }
        
        public virtual ObservableSet<InvoiceNote> InvoiceNotes { get; set; }
        
        public virtual Matter Matter { get; set; }
        
        public virtual Invoice Parent { get; set; }
        
        public virtual Transaction Transaction { get; set; }
        
        public virtual Employee DraftApprover { get; set; }
        
        public virtual Employee FinalApprover { get; set; }
        
        public virtual ObservableSet<InvoiceInstalmentPlan> InvoiceInstalmentPlans { get; set; }
        
        public virtual ObservableSet<CreditNote> CreditNotes { get; set; }
        
        [DataMember]
        public long? AutoBillingScheduleID { get; set; }
        
        [DataMember]
        public bool IncludesTax { set; get; }
	}
}
