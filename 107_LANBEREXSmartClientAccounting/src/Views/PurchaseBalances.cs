/*
 * Defines an empty PurchaseBalances class and two editable row types for entering balances.
 * UIDisbursementEntry turns an entered figure into a net Amount and a Tax. When the figure
 * excludes tax, it takes tax from the TaxExpression delegate. When the figure includes tax, it
 * takes tax from TaxComponentExpression, unless the user has typed the tax by hand.
 * UITransactionEntry groups allocation rows, sums their amounts and tax, posts change
 * notifications through the SynchronizationContext captured at construction, and reports
 * validation failures through IDataErrorInfo. The tax delegates are supplied from outside, and
 * transaction entries hand them to each allocation row they create.
 */
using LANBEREX.Accounting.Interface;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class PurchaseBalances
    {
        public PurchaseBalances()
        {
        }
    }

    /// <summary>
    /// Disbursement row whose TaxExclusive, EditAmount, Tax and TaxCode setters each rerun
    /// ApplyEditAmount, so Amount, Tax and Total stay derived from the entered figure.
    /// </summary>
    public class UIDisbursementEntry : UIBindingEntity
    {
        bool taxExclusive;
        /// <summary>
        /// True while Tax holds a value the user supplied; while set, ApplyEditAmount keeps the
        /// existing Tax instead of recalculating it from a delegate.
        /// </summary>
        bool customTaxSet;
        /// <summary>
        /// The figure the user typed; TaxExclusive decides whether it is net or gross.
        /// </summary>
        decimal? editAmount;
        decimal? _tax;
        long? _taxCode;
        ProcessingStatus _status;

        #region Properties

        public long JournalID { get; set; }
        public long DisbursementID { get; set; }
        public long MatterID { get; set; }
        public DateTime EntryDate { get; set; }
        public string OtherEntityName { get; set; }
        public string Reference { get; set; }
        public string Description { get; set; }

        public Func<long, decimal, decimal> TaxExpression { get; set; }
        public Func<long, decimal, decimal> TaxComponentExpression { get; set; }
        public virtual bool TaxExclusive
        {
            get { return taxExclusive; }
            set
            {
                if (taxExclusive != value)
                {
                    NotifyPropertyChanging("TaxExclusive");
                    taxExclusive = value;
                    NotifyPropertyChanged("TaxExclusive");
                    // Switching mode recomputes from the same entered figure: exclusive makes
                    // Amount equal the figure, inclusive subtracts the tax from it.
                    ApplyEditAmount();
                }
            }
        }
        public virtual decimal? EditAmount
        {
            get { return editAmount; }
            set
            {
                if (editAmount != value)
                {
                    NotifyPropertyChanging("EditAmount");
                    editAmount = value;
                    // ApplyEditAmount runs before the change notification, so listeners reading
                    // Amount or Tax already see the recomputed values.
                    ApplyEditAmount();
                    NotifyPropertyChanged("EditAmount");
                }
            }
        }
        public virtual decimal? Tax
        {
            get { return _tax; }
            set
            {
                if (_tax != value)
                {
                    NotifyPropertyChanging("Tax");
                    var previous = _tax;
                    _tax = value;
                    // Marks the tax as custom before recomputing, so ApplyEditAmount keeps it
                    // instead of overwriting it from a delegate; assigning null clears the flag.
                    customTaxSet = value.HasValue;
                    NotifyPropertyChanged("Tax");
                    ApplyEditAmount();
                    // ApplyEditAmount may assign Tax again and change the flag, so it is set once
                    // more afterwards: on for a non-null value, off for null.
                    customTaxSet = value != previous && value.HasValue;
                }
            }
        }
        public virtual long? TaxCode
        {
            get { return _taxCode; }
            set
            {
                if (_taxCode != value)
                {
                    NotifyPropertyChanging("TaxCode");
                    _taxCode = value;
                    NotifyPropertyChanged("TaxCode");
                    // A new tax code discards any custom tax, so the delegate recalculates tax for
                    // the new code.
                    customTaxSet = false;
                    ApplyEditAmount();
                }
            }
        }

        void ApplyEditAmount()
        {
            if (!TaxCode.HasValue) _taxCode = null;

            if (TaxExclusive)
            {
                //Amount entered is excluding tax.
                Amount = editAmount.GetValueOrDefault();
                // With no amount or no tax code there is nothing to tax: Tax is cleared and Amount
                // holds the entered figure, or 0 when none was entered.
                if (editAmount == null || TaxCode == null)
                {
                    Tax = null;
                    return;
                }

                // For example, code c with 100 entered gives Tax = TaxExpression(c, 100) and Total
                // = 100 plus that tax; with no delegate or a custom tax, the existing Tax stays.
                if (TaxExpression != null && !customTaxSet)
                {
                    Tax = TaxExpression(TaxCode.Value, editAmount.Value);
                    customTaxSet = false;
                }
            }
            else
            {
                //Amount entered is including tax.

                //Note: Not all tax calculations can be converted to net calculations correctly in databases under the binary precesion.
                //		therefore it is more reliable to calculate tax service side on the edited amount than the resultant amount net.
                if (editAmount == null || TaxCode == null)
                {
                    // Amount below then equals the entered figure, or 0 when none was entered.
                    Tax = null;
                }
                else if (TaxComponentExpression != null && !customTaxSet)
                {
                    // The component delegate extracts the tax contained in the gross figure for
                    // this code.
                    Tax = TaxComponentExpression(TaxCode.Value, editAmount.Value);
                    customTaxSet = false;
                }

                // Net is entered minus tax: 110 entered with Tax 10 gives Amount 100, so Total
                // returns to 110.
                Amount = editAmount.GetValueOrDefault() - Tax.GetValueOrDefault();
            }
        }
        
        /// <summary>
        /// Set by ApplyEditAmount to the net figure; its setter raises no change notification.
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Gross figure; a null Tax counts as zero.
        /// </summary>
        public decimal Total { get { return Amount + Tax.GetValueOrDefault(); } }
        public ProcessingStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                // Status raises only PropertyChanged, with no PropertyChanging beforehand.
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        #endregion .

        public bool Validate()
        {
            return true;
        }
    }

    /// <summary>
    /// A sale or credit-note entry whose value is the sum of its allocation rows; it implements
    /// change notification and error reporting itself rather than deriving from UIBindingEntity.
    /// </summary>
    public class UITransactionEntry : INotifyPropertyChanged, INotifyPropertyChanging, IDataErrorInfo
    {
        BindingList<FormattedAllocationTarget> _allocation;
        TransactionType _transactionType;
        SynchronizationContext _syncContext;
        object _allocationTarget;
        ProcessingStatus _status;

        #region Constructor

        string _entityError;
        IDictionary<string, string> _propertyErrors = new Dictionary<string, string>();


        public UITransactionEntry(TransactionType transactionType)
        {
            // Captures the creating thread's context so later PropertyChanged events are posted
            // back to it; this is null on a thread without a context.
            _syncContext = SynchronizationContext.Current;

            TransactionType = transactionType;
            _allocation = new ItemTrackingList<FormattedAllocationTarget>();
            _allocation.AddingNew += (s, e) =>
                {
                    // The target type is chosen when the row is added: sales get invoice-journal
                    // targets, and every other transaction type gets credit-note targets.
                    var allocationTargetType = TransactionType == TransactionType.Sale ?
                        AllocationTargetTypes.InvoiceJournal : AllocationTargetTypes.CreditNote;

                    e.NewObject = new FormattedAllocationTarget() { TaxExpression = TaxExpression, TaxComponentExpression = TaxComponentExpression, AllocationTargetType = allocationTargetType};
                };
            // The totals are computed on read, so any change the list reports raises all three as
            // changed.
            _allocation.ListChanged += (s, e) =>
            {
                NotifyPropertyChanged("TotalAmount");
                NotifyPropertyChanged("TotalAmountExTax");
                NotifyPropertyChanged("TotalTax");
            };
        }

        #endregion .

        #region IUpdatableEntity

        /// <summary>
        /// Reference to allocation journal created
        /// </summary>
        public long JournalID { get; set; }
        public long DivisionID { get; set; }

        #endregion .

        #region Properties

        public Func<long, decimal, decimal> TaxExpression { get; set; }
        public Func<long, decimal, decimal> TaxComponentExpression { get; set; }
        public TransactionType TransactionType
        {
            get { return _transactionType; }
            set
            {
                if (_transactionType != value)
                {
                    // Changing the type clears the target and every allocation row, since rows
                    // were created for the old type. The null check matters because the
                    // constructor sets TransactionType before _allocation exists.
                    AllocationTarget = null;
                    _transactionType = value;
                    NotifyPropertyChanged("TransactionType");


                    if (Allocation != null)
                    {
                        Allocation.Clear();
                    }
                }
            }
        }
        public DateTime TransactionDate { get; set; }
        /// <summary>
        /// The issuer of any invoice as internal reference.
        /// </summary>
        public string ReferenceNumber { get; set; }
        public object AllocationTarget
        {
            get { return _allocationTarget; }
            set
            {
                // Reference comparison: assigning the same object again raises nothing.
                if (_allocationTarget != value)
                {
                    _allocationTarget = value;
                    NotifyPropertyChanged("AllocationTarget");
                }
            }
        }
        /// <summary>
        /// Matter and Supplier view the same target by type, so at most one of them is non-null.
        /// </summary>
        public FormattedMatter Matter { get { return AllocationTarget as FormattedMatter; } }
        public FormattedSupplier Supplier { get { return AllocationTarget as FormattedSupplier; } }
        public decimal Balance { get; set; }
        public BindingList<FormattedAllocationTarget> Allocation { get { return _allocation; } }
        public string StorageID { get; set; }
        /// <summary>
        /// For example, rows applying 100 and 50 with tax 10 and 5 give TotalAmountExTax 150,
        /// TotalTax 15 and TotalAmount 165; rows with null tax add zero.
        /// </summary>
        public decimal TotalAmount { get { return TotalAmountExTax + TotalTax; } }
        public decimal TotalAmountExTax
        {
            get
            {
                return Allocation.Sum(a => a.AmountApplied);
            }
        }
        public decimal TotalTax
        {
            get
            {
                return Allocation.Sum(a => a.Tax.GetValueOrDefault());
            }
        }

        public ProcessingStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status != value)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        #endregion

        #region INotify Implementation

        public event PropertyChangedEventHandler PropertyChanged = null;
        /// <summary>
        /// With a captured context, the event is posted, so handlers run later on that context and
        /// the handler is read again then; otherwise it is raised inline on the caller's thread.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                if (_syncContext != null)
                {
                    _syncContext.Post((s) =>
                    {
                        var handler = PropertyChanged;
                        if (handler != null)
                            handler(this, new PropertyChangedEventArgs(propertyName));
                    }, null);

                }
                else
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging = null;
        /// <summary>
        /// Unlike PropertyChanged, PropertyChanging is always raised directly on the caller's
        /// thread.
        /// </summary>
        protected void NotifyPropertyChanging(string propertyName)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
            }
        }

        #endregion .

        #region IDataErrorInfo Implementation

        string IDataErrorInfo.Error
        {
            get { return _entityError; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Columns with no recorded error return null, which binding treats as valid.
                if (!_propertyErrors.ContainsKey(columnName))
                    return null;

                return _propertyErrors[columnName];
            }
        }

        public void ClearAllErrors()
        {
            _entityError = null;
            _propertyErrors.Clear();
            // A null property name signals that every property changed, so bound controls requery
            // all of their errors.
            NotifyPropertyChanged(null);
        }

        public void SetEntityError(string message)
        {
            _entityError = message;
            NotifyPropertyChanged(null);
        }

        public void SetPropertyError(string propertyName, string message)
        {
            // Setting an error again replaces the earlier message for that property; Validate
            // never removes old errors, and ClearAllErrors does.
            _propertyErrors[propertyName] = message;
            NotifyPropertyChanged(propertyName);
        }

        #endregion .

        /// <summary>
        /// Each failing rule records an error, and a later Balance rule overwrites an earlier
        /// Balance message. For example, Balance 0 with no allocations passes the first rule (0
        /// &gt; 0 is false), then gets the zero-balance error and the allocation error, and returns
        /// false.
        /// </summary>
        public bool Validate()
        {
            bool result = true;

            // Balance must not exceed TotalAmount, the allocation total including tax; a Balance
            // of 200 against rows totalling 165 fails here.
            if (Balance > TotalAmount)
            {
                result = false;
                SetPropertyError("Balance", "Balance cannot be greater than total amount.");
            }

            if (Balance == 0.0m)
            {
                result = false;
                SetPropertyError("Balance", "Balance cannot be zero. Do not enter zero balance invoices in setting up opening balances.");
            }

            if (Balance < 0.0m)
            {
                result = false;
                SetPropertyError("Balance", "Balance cannot be lesser than zero.");
            }

            if (Allocation.Count == 0)
            {
                result = false;
                SetPropertyError("Allocation", "There must at least be 1 allocation");
            }

            return result;
        }
    }
}
