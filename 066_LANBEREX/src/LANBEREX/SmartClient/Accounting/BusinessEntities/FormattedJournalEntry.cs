/*
 * Wraps a JournalEntry for editing in a bound view. The user enters an amount as EditAmount, or
 * through Debit or Credit, and ApplyEditAmount turns it into the inner Amount and Tax using the
 * tax-inclusive flag, the TaxCode and two tax delegates supplied by the caller. Decoration creates
 * wrappers for the account, the cost centre and the transaction. Their setters write the unwrapped
 * object back to the inner entry and raise notifications for the display properties that depend on
 * them. The many read-only properties project transaction, payment and reconciliation details and
 * return null when the source object is missing. The journal, division and cost-centre names, the
 * matter numbers and the transaction account codes are only stored here and must be filled in by
 * callers.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedJournalEntry : JournalEntryDecorator
	{
		private FormattedTransaction _transaction;
        
        /// <summary>
        /// Delegates to the wrapping constructor with a fresh JournalEntry.
        /// </summary>
        public FormattedJournalEntry() : this(new JournalEntry())
        {
        }

        public FormattedJournalEntry(JournalEntry entry) : base(entry)
        {
            // New wrappers start tax-inclusive, so EditAmount is treated as a gross amount that
            // includes tax.
            isTaxInclusive = true;
            if (entry.Transaction != null)
            {
                // Without a transaction on the entry, Transaction stays null until it is assigned.
                _transaction = new FormattedTransaction(entry.Transaction, true);   
            }
        }
        
        /// <summary>
        /// Builds another wrapper over the source's inner entry. It takes the source's
        /// FormattedTransaction instance, its tax-inclusive flag and its matter numbers.
        /// </summary>
        public FormattedJournalEntry(FormattedJournalEntry entry) : base(entry.Inner)
        {
            isTaxInclusive = entry.IsTaxInclusive;
            MatterNumbers = entry.MatterNumbers;
            _transaction = entry.Transaction;
        }

        private decimal editAmount;
		private bool isTaxInclusive;
		private bool isReconciled;
		private string accountCode;
		private FormattedAccount _formattedAccount;
		private UICostCentre _costCentre;
		private string _costCentreName;
    	private string _journalName;
    	private string _taxCodeName;
    	private string _matterNumbers;
    	private string _divisionName;
    	private string _transactionAccountCodes;
    	/// <summary>
    	/// While true, ApplyEditAmount keeps the current Tax instead of recalculating it with a tax
    	/// delegate. The Tax setter sets it; a TaxCode change clears it.
    	/// </summary>
    	private bool customTaxSet;

        protected override void OnDecorate(JournalEntry inner)
        {
            base.OnDecorate(inner);
            // EditAmount is seeded from the stored Amount. No tax recalculation happens during
            // decoration.
            editAmount = inner.Amount;
            if (inner.Account != null)
            {
                _formattedAccount = new FormattedAccount(inner.Account);
            }
            // Any ReconciliationID marks the entry as reconciled, and from then on the
            // IsReconciled setter ignores changes.
            isReconciled = inner.ReconciliationID != null;
			if (inner.CostCentre != null)
			{
				_costCentre = new UICostCentre(inner.CostCentre);
			}
        }

        public override long AccountID
        {
            get { return base.AccountID; }
            set
            {
                base.AccountID = value; 
                // Only AccountName is re-notified here. The FormattedAccount wrapper is not
                // replaced by an ID change.
                NotifyPropertyChanged("AccountName");
            }
        }
        
        public FormattedAccount Account
        {
            get { return _formattedAccount; }
            set
            {
                if (_formattedAccount != value)
                {
                    NotifyPropertyChanging("Account");
                    // The inner Account is updated before the wrapper field, and the dependent ID,
                    // name and code notifications follow.
                    base.Account = value == null ? null : value.Inner;
                    _formattedAccount = value;
                    
                    NotifyPropertyChanged("Account");
                    NotifyPropertyChanged("AccountID");
                    NotifyPropertyChanged("AccountName");
                    NotifyPropertyChanged("AccountCode");
                }
            }
        }

		public UICostCentre CostCentre
		{
			get { return _costCentre; }
			set
			{
				if (_costCentre != value)
				{
					NotifyPropertyChanging("CostCentre");
					// Writes the unwrapped cost centre into the base before storing the wrapper.
					// Null clears both.
					base.CostCentre = value == null ? null : value.Inner;
					_costCentre = value;

					NotifyPropertyChanged("CostCentre");
					NotifyPropertyChanged("CostCentreID");
				}
			}
		}

    	public string CostCentreName
    	{
			// The wrapper's Name takes priority. The stored _costCentreName is only returned when
			// no cost centre object is set.
			get { return _costCentre == null ? _costCentreName : _costCentre.Name; }
			set
			{
				if (_costCentreName != value)
				{
					_costCentreName = value;
				}
			}
    	}

		public string TransactionAccountCodes
		{
			get { return _transactionAccountCodes; }
			set
			{
				if (_transactionAccountCodes != value)
				{
					_transactionAccountCodes = value;
				}
			}
		}

    	public string JournalName
    	{
    		get { return _journalName; }
    		set
    		{
    			if (_journalName != value)
    			{
    				_journalName = value;
    			}
    		}
    	}

		public string DivisionName
		{
			get { return _divisionName; }
			set
			{
				if (_divisionName != value)
				{
					_divisionName = value;
				}
			}
		}

        [DataMember]
        public BillingStatusType BillingStatusType { get; set; }
        
		public bool IsOpening
		{
		    // Opening-balance rows are recognised by a UniqueID equal to
		    // JournalEntrySimpleAggregate.OpeningBalanceKey.
		    get { return UniqueID == JournalEntrySimpleAggregate.OpeningBalanceKey; }
		}

        /// <summary>
        /// For convenience during live binding, Debit can return null if this is a credit entry.
        /// Similarly, we throw an exception if it is set to null
        /// </summary>
        public decimal? Debit
        {
            // Opening-balance rows show neither a debit nor a credit, so both columns read null
            // for them.
            get { return (IsDebit && !IsOpening) ? EditAmount : null; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                // EditAmount is set first and the side second. For example, entering 50 in Debit
                // on a credit entry recalculates with 50 and then sets IsDebit to true.
                EditAmount = value.Value;
                IsDebit = true;
            }
        }
        /// <summary>
        /// For convenience during live binding, Credit can return null if this is a debit entry.
        /// Similarly, we throw an exception if it is set to null
        /// </summary>
        public decimal? Credit
        {
            get { return (!IsDebit && !IsOpening) ? EditAmount : null;}
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                // Entering 50 in Credit sets EditAmount to 50 and then IsDebit to false, which
                // moves the value into the Credit column.
                EditAmount = value.Value;
                IsDebit = false;
            }
        }

        public virtual decimal EditAmount
        {
			get { return editAmount; }
			set
			{
				// An unchanged value raises no notifications and triggers no recalculation.
				if (editAmount != value)
				{
					NotifyPropertyChanging("EditAmount");
					editAmount = value;
					// Amount and Tax are recalculated before the EditAmount notification, so
					// listeners see consistent values.
					ApplyEditAmount();
					NotifyPropertyChanged("EditAmount");
				}
			}
	    }

        public decimal? RunningBalance { get; set; }
        
        public DateTime? EntryDate
        {
            get
            {
                if (Transaction == null) return null;
                return Transaction.TransactionDate;
            }
        }

        public DateTime? OriginalDate
        {
            get
            {
                if (Transaction == null) return null;
                return Transaction.OriginalDate;
            }
        }

        public string AccountName
        {
            get
            {
                if (Account == null) return null;
                return Account.AccountName;
            }
        }

        public string AccountCode
        {
            get
            {
                if (Account == null) return null;
                return Account.AccountCode;
            }
        }

        public virtual string OtherEntityName
        {
            get
            {
                if (Transaction == null) return null;
                return Transaction.OtherEntityName;
            }
        }

        public virtual string Description
        {
            get
            {
                if (!string.IsNullOrEmpty(Memo))
                {
                    // For example, Memo "Fee" with transaction description "Invoice 12" gives "Fee
                    // (Invoice 12)". A memo with no transaction is returned on its own.
                    return Memo + (Transaction == null ? "" : " (" + Transaction.Description + ")");
                }
                if (Transaction == null) return null;
                return Transaction.Description;
            }
        }
        
        public virtual bool IsReconciled
        {
            get
            {
                return isReconciled;
            }
            set
            {
                // Once the inner entry has a ReconciliationID, the flag is fixed and assignments
                // are ignored silently.
                if (ReconciliationID != null) return;
                isReconciled = value;
                NotifyPropertyChanged("IsReconciled");
            }
        }
        
        public DateTime? ReconciliationDate
        {
            get
            {
                if (Reconciliation == null) return null;
                return Reconciliation.ReconciliationDate;
            }
        }
        
        public virtual string PaymentTypeName
        {
            get
            {
                // Returns null unless the entry has both a transaction and a payment.
                if (Transaction == null || Transaction.Payment == null) return null;
                return Transaction.Payment.PaymentTypeDisplayName;
            }
        }

        public virtual string PaymentDisplayName
        {
            get
            {
                if (Transaction == null || Transaction.Payment == null) return null;
                return Transaction.Payment.LongSummary;
            }
        }

        public virtual string PaymentReference
        {
            get
            {
                if (Transaction == null || Transaction.Payment == null) return null;
                string reference = Transaction.Payment.Reference;
                // An empty or null payment reference falls back to the transaction's reference
                // number. With no payment at all the result is null, even if the transaction has a
                // reference.
                if (string.IsNullOrEmpty(reference))
                {
                    reference = Transaction.ReferenceNumber;
                }
                return reference;
            }
        }
  
        public FormattedTransaction Transaction
        {
            get { return _transaction; }
            set
            {
                NotifyPropertyChanging("Transaction");
                _transaction = value;
                
                // Keeps Inner.Transaction in step with the wrapper. Null clears it.
                Inner.Transaction = value?.Inner;
                // Notifies without a property name, since every transaction-derived property may
                // have changed.
                NotifyPropertyChanged(null);
            }
        }

        void transaction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Tax change on the transaction matters, and it refreshes the amount columns.
            if (e.PropertyName == "Tax")
            {
                NotifyPropertyChanged("Amount");
                NotifyPropertyChanged("Debit");
                NotifyPropertyChanged("Credit");
            }
        }

		public string TransactionReference
		{
			get
			{
				if (Transaction == null) return null;
				return Transaction.ReferenceNumber;
			}
		}

		public short? TransactionType
		{
			get
			{
				if (Transaction == null) return null;
				return Transaction.TransactionType;
			}
		}

	    /// <summary>
	    /// ApplyEditAmount calls TaxExpression with the tax code and a tax-exclusive amount to get
	    /// the tax to add. TaxComponentExpression receives a tax-inclusive amount and returns the
	    /// tax contained in it.
	    /// </summary>
	    public virtual Func<long, decimal, decimal> TaxExpression { get; set; }
        public virtual Func<long, decimal, decimal> TaxComponentExpression { get; set; }

		public virtual bool IsTaxInclusive
		{
            get { return isTaxInclusive; }
	        set
	        {
	            if (isTaxInclusive != value)
	            {
	                NotifyPropertyChanging("TaxInclusive");
	                isTaxInclusive = value;
	                NotifyPropertyChanged("TaxInclusive");
                    // The same EditAmount splits differently into Amount and Tax once the flag
                    // changes, so a recalculation follows.
                    ApplyEditAmount();
	            }
	        }
	    }

        public override long TaxCode
        {
            get { return base.TaxCode; }
	        set
	        {
	            if (Inner.TaxCode != value)
	            {
	                NotifyPropertyChanging("TaxCode");
	                Inner.TaxCode = value;
	                NotifyPropertyChanged("TaxCode");

                    // A new tax code discards any tax entered by hand, so the recalculation uses
                    // the tax delegate.
                    customTaxSet = false;
                    ApplyEditAmount();
	            }
	        }
        }

	    public string TaxCodeName
	    {
            get { return _taxCodeName; }
	        set { _taxCodeName = value; }
	    }
        
        public override decimal Tax
        {
            get { return Inner.Tax; }
            set
            {
                if (Inner.Tax != value)
                {
                    NotifyPropertyChanging("Tax");
                    decimal oldTax = Inner.Tax;
                    Inner.Tax = value;
                    // Marks the tax as custom before recalculating, so ApplyEditAmount keeps the
                    // new value and only adjusts Amount. For example, inclusive EditAmount 110
                    // with Tax set to 8 gives Amount 102.
                    customTaxSet = true;  
                    NotifyPropertyChanged("Tax");
                    ApplyEditAmount();
                    // Within this branch value differs from oldTax, so the flag stays set and
                    // later amount edits keep this tax.
                    customTaxSet = value != oldTax;
                }
            }
        }

        /// <summary>
        /// Turns editAmount into the inner Amount and Tax without raising notifications for them. A
        /// zero TaxCode forces Tax to 0 first, even over a custom tax. Exclusive mode stores
        /// editAmount as Amount and, unless the tax is custom, asks TaxExpression for the tax. For
        /// example, 100 with a 10% delegate gives Amount 100 and Tax 10. Inclusive mode asks
        /// TaxComponentExpression for the contained tax and subtracts it. For example, 110 gives
        /// Tax 10 and Amount 100. With TaxCode 0, Amount equals editAmount.
        /// </summary>
        void ApplyEditAmount()
		{
            if (TaxCode == 0)
            {
                Inner.Tax = 0;
            }
			if (!isTaxInclusive)
			{
				Inner.Amount = editAmount;
                if (TaxExpression != null && !customTaxSet)
                {
                    Inner.Tax = TaxExpression(TaxCode, editAmount);
                }
                // In exclusive mode Amount does not depend on Tax, so the method stops here.
                return;
            }
            if (TaxComponentExpression != null && !customTaxSet)
            {
                Inner.Tax = TaxComponentExpression(TaxCode, editAmount);
            }
            Inner.Amount = editAmount - Tax;
        }

        public string MatterNumbers
        {
            get { return _matterNumbers; }
            set { _matterNumbers = value; }
        }
    }
}
