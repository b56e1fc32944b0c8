/*
 * Wraps a stored disbursement so a client screen can edit it, and keeps the inner entity and its
 * IDs in step with formatted wrappers for the matter, account, supplier, cost centre, billing
 * stage and category. The allocation target type decides whether the disbursement points at a
 * matter or an office account. It also sets the disbursement type and billing status, and it
 * limits what the Target setter may change. Edits arrive as one EditAmount, which ApplyEditAmount
 * splits into Amount and Tax. The split uses the tax-inclusive flag and the tax delegates supplied
 * from outside. Every main setter raises changing and changed notifications around its update.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Accounting.Library;
using LANBEREX.Accounting.Library.Extensions;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedDisbursement : DisbursementDecorator, IComparable
    {
        #region Fields

        /// <summary>
        /// Wrapper for the inner matter, replaced together with base.Matter by the Matter setter,
        /// so the wrapper and the entity refer to the same matter.
        /// </summary>
        private FormattedMatter formattedMatter;
        private FormattedDisbursementSet disbursementSet;
        private FormattedAccount account;
        private UICostCentre _costCentre;
        /// <summary>
        /// Decides how ApplyEditAmount reads editAmount: as a total including tax, or as the amount
        /// before tax.
        /// </summary>
        private bool isTaxInclusive;
        /// <summary>
        /// The single figure the user edits; Amount and Tax are both derived from it.
        /// </summary>
        private decimal editAmount;
        /// <summary>
        /// When true, ApplyEditAmount keeps the current Tax instead of recomputing it from a
        /// delegate; TaxCode changes clear it.
        /// </summary>
        private bool customTaxSet;
        /// <summary>
        /// While false, every TaxCode change is copied into BillingTaxCode.
        /// </summary>
        private bool customBillingTaxCodeSet;
        private FormattedSupplier _supplier;

        /// <summary>
        /// Normally the balance is the outstanding balance. If this value is provided it will specifically
        /// fulfil the requirements of the pay disbursements popup
        /// </summary>
        private decimal? _invoiceBalance;

        private UIMatterBillingStage _billingStage;
        private FormattedDisbursementCategory _category;

        /// <summary>
        /// Division used only when neither the inner disbursement nor the linked matter supplies
        /// one.
        /// </summary>
        private long? _divisionID;

        #endregion

        #region Constructors

        public FormattedDisbursement(Disbursement inner)
            : base(inner)
        {

        }

        /// <summary>
        /// Builds an empty disbursement already linked to a set; from then on the Supplier setter
        /// throws, and the getter falls back to the set's supplier.
        /// </summary>
        internal FormattedDisbursement(FormattedDisbursementSet disbursementSet)
            : base(new Disbursement())
        {
            this.disbursementSet = disbursementSet;
        }

        /// <summary>
        /// invoiceBalance is stored as given and is only read back through InvoiceBalance.
        /// </summary>
        public FormattedDisbursement(Disbursement inner, decimal? invoiceBalance)
            : base(inner)
        {
            _invoiceBalance = invoiceBalance;
        }

        #endregion

        #region Overrides and methods

        /// <summary>
        /// Seeds the wrapper state from the inner entity: editing starts tax-inclusive, and a
        /// matter wins over an account when both are present.
        /// </summary>
        protected override void OnDecorate(Disbursement inner)
        {
            base.OnDecorate(inner);
            isTaxInclusive = true;
            // Example: Amount 100 and Tax 10 give editAmount 110, which matches the tax-inclusive
            // mode set just above; a null Tax counts as 0.
            editAmount = Amount + Tax.GetValueOrDefault();

            if (base.Matter != null)
            {
                targetTypeSet = true;
                this.formattedMatter = new FormattedMatter(base.Matter);
            }
            else if (base.Account != null)
            {
                targetTypeSet = true;
                account = new FormattedAccount(base.Account);
            }

            // The supplier is taken from the disbursement itself first and from its set only as a
            // fallback.
            if (base.Supplier != null)
            {
                _supplier = new FormattedSupplier(base.Supplier);
            }
            else if (DisbursementSet != null &&
                     DisbursementSet.Supplier != null)
            {
                _supplier = new FormattedSupplier(DisbursementSet.Supplier);
            }

            if (inner.BillingStage != null)
                _billingStage = new UIMatterBillingStage(inner.BillingStage);

            if (inner.Category != null)
                _category = new FormattedDisbursementCategory(inner.Category);

            // Anything without a matter starts as an office disbursement, even when no account is
            // present either.
            allocationTargetType = base.Matter != null
                ? AllocationTargetTypes.MatterDisbursement
                : AllocationTargetTypes.OfficeDisbursement;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Full object for the Matter
        /// </summary>
        public FormattedMatter Matter
        {
            get
            {
                return formattedMatter;
            }
            set
            {
                // Reference comparison, so assigning the same wrapper again skips the
                // notifications, but MatterID below is still written.
                if (value != formattedMatter)
                {
                    NotifyPropertyChanging("Target");
                    NotifyPropertyChanging("Matter");

                    // Prior to calling base.set, keep reference to the current formatted matter
                    formattedMatter = value;

                    base.Matter = value == null ? null : value.Inner;

                    if (value != null)
                    {
                        // A matter target keeps MatterInvoiced or WorkInProgress if already
                        // chosen; any other type becomes MatterDisbursement.
                        if (allocationTargetType != AllocationTargetTypes.MatterInvoiced &&
                            allocationTargetType != AllocationTargetTypes.MatterDisbursement &&
                            allocationTargetType != AllocationTargetTypes.WorkInProgress)
                        {
                            allocationTargetType =
                                AllocationTargetTypes.MatterDisbursement;
                        }

                        // Explicitly set 
                        targetTypeSet = true;
                        // Clearing the account cannot recurse back here, because the Account
                        // setter only clears Matter when given a non-null value.
                        Account = null;
                        // A billable matter makes the status Billable, except that a
                        // MatterInvoiced disbursement keeps its current status unless that status
                        // is NonBillable. A non-billable matter forces NonBillable.
                        BillingStatus = this.Matter.Inner.IsBillable()
                                            ? (BillingStatus == (short) LANBEREX.Accounting.Interface.Constants.BillingStatusType.NonBillable || allocationTargetType != AllocationTargetTypes.MatterInvoiced ? (short) LANBEREX.Accounting.Interface.Constants.BillingStatusType.Billable : BillingStatus)
                                            : (short) LANBEREX.Accounting.Interface.Constants.BillingStatusType.
                                                          NonBillable;
                    }

                    NotifyPropertyChanged("Target");
                    NotifyPropertyChanged("Matter");
                }

                // do this last for any error handling
                this.MatterID = value == null ? null : value.MatterID;
            }
        }

        public FormattedAccount Account
        {
            get
            {
                return account;
            }
            set
            {
                if (value != account)
                {
                    NotifyPropertyChanging("Target");
                    NotifyPropertyChanging("Account");

                    // Prior to calling base.set, keep reference to the current formatted account
                    account = value;

                    base.Account = value == null ? null : value.Inner;

                    if (value != null)
                    {
                        // Writes the field directly rather than through AllocationTargetType, so
                        // the cost centre and the target are not reset here.
                        allocationTargetType = LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes.OfficeDisbursement;

                        // Explicitly set 
                        targetTypeSet = true;
                        // Dropping the matter is safe from recursion, since the Matter setter only
                        // clears Account for a non-null matter.
                        Matter = null;
                        // Office-account disbursements are always non-billable.
                        BillingStatus = (short) LANBEREX.Accounting.Interface.Constants.BillingStatusType.NonBillable;
                    }

                    NotifyPropertyChanged("Target");
                    NotifyPropertyChanged("Account");
                }

                // do this last for any error handling
                this.AccountID = value == null ? null : value.AccountID;
            }
        }

        public UICostCentre CostCentre
        {
            get { return  this._costCentre; }
            set
            {
                // Updates the wrapper, the inner cost centre and CostCentreID together, so the
                // three never point at different cost centres.
                if (value != this._costCentre)
                {
                    NotifyPropertyChanging("CostCentre");

                    this._costCentre = value;
                    base.CostCentre = (value == null ? null : value.Inner);
                    this.CostCentreID = value == null ? null : value.CostCenterID;

                    NotifyPropertyChanged("CostCentre");
                }
            }
        }

        [DataMember]
        public virtual LANBEREX.Accounting.Interface.DataTypes.AllocationTargetTypes AllocationTargetType
        {
            get { return this.allocationTargetType; }
            set
            {
                // Runs when no type has been chosen explicitly yet, or when the value changes;
                // otherwise assigning the same type does nothing.
                if (!targetTypeSet || this.allocationTargetType != value)
                {
                    if (value == AllocationTargetTypes.OfficeDisbursement ||
                        value == AllocationTargetTypes.MatterDisbursement ||
                        value == AllocationTargetTypes.MatterInvoiced  ||
                        value == AllocationTargetTypes.WorkInProgress)
                    {
                        // Only office disbursements keep a cost centre; every matter-based type
                        // clears it.
                        if (value != AllocationTargetTypes.OfficeDisbursement)
                        {
                            this.CostCentre = null;
                        }
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException(
                            "Only matter and office account allocations are supported.");
                    }

                    NotifyPropertyChanging("AllocationTargetType");
                    this.allocationTargetType = value;
                    // Changing the type drops the current matter and account, unless IsTargetFixed
                    // makes the Target setter ignore this.
                    Target = null;
                    this.targetTypeSet = true;
                    // MatterDisbursement and MatterInvoiced map to Disbursement;
                    // OfficeDisbursement and WorkInProgress map to OfficeExpense, which then
                    // forces NonBillable.
                    this.DisbursementType =
                        value == AllocationTargetTypes.MatterDisbursement || value == AllocationTargetTypes.MatterInvoiced
                        ? (short)LANBEREX.Accounting.Interface.Constants.DisbursementType.Disbursement
                        : (short)LANBEREX.Accounting.Interface.Constants.DisbursementType.OfficeExpense;

                    if (DisbursementType == (short)LANBEREX.Accounting.Interface.Constants.DisbursementType.OfficeExpense)
                        BillingStatus = (short)LANBEREX.Accounting.Interface.Constants.BillingStatusType.NonBillable;

                    NotifyPropertyChanged("AllocationTargetType");
                }
            }
        }

        /// <summary>
        /// Serialized together with allocationTargetType, so the "already chosen" state survives
        /// serialization.
        /// </summary>
        [DataMember]
        private bool targetTypeSet;

        /// <summary>
        /// Defines the targeted object
        /// </summary>
        public virtual object Target
        {
            // WorkInProgress, like both matter types, resolves to the matter; any other type gives
            // null.
            get
            {
                if (this.AllocationTargetType == AllocationTargetTypes.MatterInvoiced ||
                    this.AllocationTargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    return formattedMatter;
                }

                if (AllocationTargetType == AllocationTargetTypes.WorkInProgress)
                {
                    return formattedMatter;
                }

                if (this.AllocationTargetType == AllocationTargetTypes.OfficeDisbursement)
                {
                    return account;
                }

                return null;
            }
            set
            {
                // A fixed target ignores every assignment, including null.
                if (IsTargetFixed)
                    return;

                // Values that are not a matter, an account or a disbursement are ignored without
                // error.
                if (value == null)
                {
                    Matter = null;
                    Account = null;
                }
                else if (value is FormattedMatter)
                {
                    // The type is switched before Matter is assigned, because the
                    // AllocationTargetType setter clears the target.
                    if (this.AllocationTargetType != AllocationTargetTypes.WorkInProgress &&
                        this.AllocationTargetType != AllocationTargetTypes.MatterInvoiced &&
                        this.AllocationTargetType != AllocationTargetTypes.MatterDisbursement)
                    {
                        this.AllocationTargetType = AllocationTargetTypes.MatterDisbursement;
                    }

                    Matter = ((FormattedMatter) value);
                }
                else if (value is FormattedAccount)
                {
                    this.AllocationTargetType = AllocationTargetTypes.OfficeDisbursement;
                    Account = (FormattedAccount) value;
                    // An account with tax code 0 falls back to NotReportable.
                    this.TaxCode = (Account.TaxCode != 0 ? Account.TaxCode : (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable);
                }
                else if (value is FormattedDisbursement)
                {
                    // Copies the details of another disbursement so that this one refers to it.
                    FormattedDisbursement other = ((FormattedDisbursement) value);
                    this.DisbursementID = other.DisbursementID;
                    this.Description = other.Description;
                    this.ReferenceNumber = other.ReferenceNumber;
                    // The amount is converted into this instance's editing mode; for example,
                    // other Amount 100 with Tax 10 gives 110 when tax-inclusive and 100 otherwise.
                    this.EditAmount = IsTaxInclusive ? other.Amount + other.Tax.GetValueOrDefault() : other.Amount;
                    this.Tax = other.Tax;
                    this.TaxCode = other.TaxCode;
                    // Setting the type clears the target, so the other disbursement's matter is
                    // assigned only afterwards.
                    AllocationTargetType = other.DisbursementType == (int)LANBEREX.Accounting.Interface.Constants.DisbursementType.Disbursement ? AllocationTargetTypes.MatterInvoiced : AllocationTargetTypes.MatterDisbursement;
                    this.Matter = other.Matter;
                }
            }
        }

        /// <summary>
        /// The supplier for this disbursement.
        /// </summary>
        /// <remarks>
        /// This is stored on the DisbursementSet in the DB - the local value
        /// is only used if the Disbursement hasn't been added to a set yet
        /// </remarks>
        public FormattedSupplier Supplier
        {
            get
            {
                // The local supplier wins; otherwise the linked set's supplier is used.
                if (_supplier != null)
                    return _supplier;

                if (disbursementSet != null)
                    return disbursementSet.Supplier;

                return null;
            }
            set
            {
                if (disbursementSet == null)
                {
                    _supplier = value;
                    base.Supplier = (value == null ? null : value.Inner);
                }
                else
                {
                    throw new InvalidOperationException(
                        "Disbursement is linked to a DisbursementSet, Supplier should be set on the DisbursementSet.");
                }
            }
        }

        /// <summary>
        /// When <see cref="IsTaxInclusive"/> is true this must be the total inclusive of tax
        /// amount to be split among Amount and Tax; otherwise it must be the total exclusive of
        /// tax amount.
        /// </summary>
        /// <remarks>
        /// This is neccessary because an inctax amount may be split in a different ratio to the inctax
        /// amount because of varying rounding amounts.
        /// </remarks>
        public virtual decimal EditAmount
        {
            get { return editAmount; }
            set {
                // Every real change re-splits the value into Amount and Tax straight away.
                if (editAmount != value)
                {
                    NotifyPropertyChanging("EditAmount");
                    editAmount = value;
                    ApplyEditAmount();
                    NotifyPropertyChanged("EditAmount");
                }
            }
        }

        public virtual decimal? SupplierTotal
        {
            get
            {
                // Prefers the set this wrapper was linked to, then the inner entity's own set;
                // null when neither exists.
                var set = (disbursementSet == null ? null : disbursementSet.Inner) ?? Inner.DisbursementSet;
                if (set == null)
                    return null;

                return set.TotalAmount;
            }
        }

        public virtual decimal? SupplierBalance
        {
            get
            {
                var set = (disbursementSet == null ? null : disbursementSet.Inner) ?? Inner.DisbursementSet;
                if (set == null)
                    return null;

                return set.ReconciledBalance;
            }
        }

        public string MatterDisplayName
        {
            get
            {
                return formattedMatter == null ? null : formattedMatter.ToString();
            }
        }

        /// <summary>
        /// Gets or sets this disbursement's division.
        /// </summary>
        public override long? DivisionID
        {
            get
            {
                // The inner value wins, then the matter's division, then the locally assigned one.
                if (Inner.DivisionID.HasValue)
                    return Inner.DivisionID.Value;

                // if this disbursement is linked to a matter, return its division.
                if (this.formattedMatter != null )
                    return this.formattedMatter.DivisionID;

                return _divisionID;
            }
            set
            {
                // The comparison is made against the local field only, not against the value the
                // getter currently returns.
                if (_divisionID != value)
                {
                    NotifyPropertyChanging("DivisionID");
                    _divisionID = value;
                    base.DivisionID = value.HasValue ? value.Value : null;
                    NotifyPropertyChanged("DivisionID");
                }
            }
        }

        /// <summary>
        /// This is not the outstanding balance. See <see cref="FormattedDisbursement.FormattedDisbursement(Disbursement, decimal?)"/>
        /// </summary>
        public decimal? InvoiceBalance
        {
            get { return _invoiceBalance; }
        }

        public string MatterNumber
        {
            get
            {
                return formattedMatter == null ? null : formattedMatter.MatterNumber;
            }
        }

        public string SupplierDisplayName
        {
            get
            {
                if (Supplier != null)
                    return Supplier.FullName;

                return DisbursementSet == null ? null : DisbursementSet.SupplierName;
            }
        }

        public virtual string SupplierReference
        {
            get { return DisbursementSet == null ? null : DisbursementSet.SupplierRef; }
        }

        public string DisplayName
        {
            get
            {
                return string.Format("{0} {1} {2}", MatterDisplayName, SupplierDisplayName, ReferenceNumber);
            }
        }

        public decimal TotalAmountIncTax
        {
            get { return decimal.Round(Amount + Tax.GetValueOrDefault(), 2); }
        }

        public decimal BillingTotalAmountIncTax
        {
            get { return decimal.Round(Amount + BillingTax.GetValueOrDefault(), 2); }
        }

        /// <summary>
        /// Gets the amount not yet paid on the disbursement.
        /// </summary>
        /// <remarks>This remains in the same tax class as <see cref="Disbursement.Amount"/>.</remarks>
        public decimal? Balance
        {
            get
            {
                return Inner.Balance;
            }
        }

        /// <summary>
        /// Gets the amount not yet paid on the disbursement as a tax-inclusive decimal value.
        /// </summary>
        public decimal? BalanceIncTax
        {
            get
            {
                // When posting includes tax, the stored balance is already tax-inclusive.
                if (IsPostingIncTax)
                    return Inner.Balance;
                
                // Adds the share of billing tax that matches the unpaid fraction, rounded to 2
                // places away from zero. Example: Balance 50, Amount 100, BillingTax 10 gives 50 +
                // 5 = 55.
                return Inner.Balance == null
                           ? null
                           : Inner.Balance + decimal.Round((Inner.Balance.Value/Amount)*(BillingTax ?? 0), 2,
                                                           MidpointRounding.AwayFromZero);
            }
        }

        public override long BillingTaxCode
        {
            get
            {
                return base.BillingTaxCode;
            }
            set
            {
                base.BillingTaxCode = value;
                // The flag becomes true only if the base getter does not return the value that was
                // just assigned.
                customBillingTaxCodeSet = !(base.BillingTaxCode == value);
            }
        }

        public virtual string BillingStatusName
        {
            get { return EnumUtils.GetDisplayName((LANBEREX.Accounting.Interface.Constants.BillingStatusType)BillingStatus); }
        }

        public virtual string PaymentStatusName
        {
            get
            {
                if (DisbursementSet == null)
                {
                    // With no set, only an invoiced disbursement with a zero balance reports a
                    // status, which is Paid; otherwise the result is null.
                    if (BillingStatus == (int) LANBEREX.Accounting.Interface.Constants.BillingStatusType.Billed &&
                        Balance == 0m)
                        return EnumUtils.GetDisplayName(
                            LANBEREX.Accounting.Interface.Constants.PaymentStatusType.Paid);
                }
                else
                {
                    return EnumUtils.GetDisplayName((LANBEREX.Accounting.Interface.Constants.PaymentStatusType) DisbursementSet.PaymentStatus);
                }

                return null;
            }
        }

        /// <summary>
        /// Called with a tax code and an amount before tax; when it is null, exclusive-mode tax is
        /// left unchanged and BillingTax returns null.
        /// </summary>
        public virtual Func<long, decimal, decimal> TaxExpression { get; set; }

        /// <summary>
        /// Called with a tax code and a tax-inclusive total; its result is taken as the tax
        /// contained in that total.
        /// </summary>
        public virtual Func<long, decimal, decimal> TaxComponentExpression { get; set; }

        [DataMember]
        public bool IsTargetFixed { get; set; }

        [DataMember]
        private AllocationTargetTypes allocationTargetType;

        public virtual bool IsTaxInclusive
        {
            get { return isTaxInclusive; }
            set
            {
                // Switching modes re-splits the same editAmount, so the split changes while the
                // edited figure stays the same.
                if (isTaxInclusive != value)
                {
                    NotifyPropertyChanging("TaxInclusive");
                    isTaxInclusive = value;
                    NotifyPropertyChanged("TaxInclusive");
                    ApplyEditAmount();
                }
            }
        }

        public override long TaxCode
        {
            get { return base.TaxCode; }
            set
            {
                // No tax on WIP tax code
                if (this.AllocationTargetType == AllocationTargetTypes.WorkInProgress)
                    value = (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable;

                if (base.TaxCode != value)
                {
                    NotifyPropertyChanging("TaxCode");
                    base.TaxCode = value;
                    NotifyPropertyChanged("TaxCode");

                    // BillingTaxCode follows TaxCode until customBillingTaxCodeSet becomes true.
                    if (!customBillingTaxCodeSet)
                        BillingTaxCode = value;

                    // A new code drops any manual tax, so ApplyEditAmount recomputes it from the
                    // delegates.
                    customTaxSet = false;
                    ApplyEditAmount();
                }
            }
        }

        public override decimal? Tax
        {
            get { return base.Tax; }
            set
            {
                if (Tax != value)
                {
                    NotifyPropertyChanging("Tax");
                    decimal? oldValue = base.Tax;
                    base.Tax = value;
                    // Marked custom during the split, so ApplyEditAmount keeps the supplied tax
                    // and adjusts Amount around it.
                    customTaxSet = value.HasValue;
                    NotifyPropertyChanged("Tax");
                    ApplyEditAmount();
                    // After the split, the flag stays set only for a non-null value that differs
                    // from the previous tax.
                    customTaxSet = !(value == oldValue) && value.HasValue;
                }
            }
        }

        /// <summary>
        /// Derives Amount and Tax from editAmount. NotReportable always gives a null Tax.
        /// </summary>
        private void ApplyEditAmount()
        {
            if (this.TaxCode == (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable)
                base.Tax = null;

            if (!IsTaxInclusive)
            {
                // Exclusive example: editAmount 100 gives Amount 100, and Tax becomes
                // TaxExpression(code, 100) unless the tax is custom or a delegate is missing.
                base.Amount = editAmount;

                if (TaxCode == (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable)
                {
                    base.Tax = null;
                }
                else if (TaxExpression != null && !customTaxSet)
                {
                   base.Tax = TaxExpression(TaxCode, editAmount);
                }
            }
            else
            {
                if (this.TaxCode == (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable)
                {
                    base.Tax = null;
                }
                else if (TaxComponentExpression != null && !customTaxSet)
                {
                   base.Tax = TaxComponentExpression(TaxCode, editAmount);
                }

                // Inclusive example: editAmount 110 with a tax component of 10 gives Amount 100; a
                // null Tax leaves Amount equal to 110.
                base.Amount = editAmount - (Tax ?? 0);
            }
        }

        public virtual decimal? BillingTax
        {
            get
            {
                if (TaxExpression == null)
                    return null;

                // A separate, non-zero billing code makes the tax be recomputed on Amount;
                // otherwise the posted Tax is reused.
                if (BillingTaxCode != 0 && TaxCode != BillingTaxCode)
                    return TaxExpression(BillingTaxCode, Amount);

                return Tax;
            }
        }

        public virtual bool IsReconciled 
        {
            get
            {
                var set = DisbursementSet;
                // No set means not reconciled.
                return set != null && set.ReconciledBalance == 0;
            }
        }

        public UIMatterBillingStage BillingStage
        {
            get { return _billingStage; }
            set
            {
                // Keeps the wrapper, the inner stage and BillingStageID together; no change
                // notification is raised.
                _billingStage = value;
                base.BillingStage = (value == null ? null : value.Inner);
                this.BillingStageID = value == null ? null : value.MatterBillingStageID;
            }
        }

        public FormattedDisbursementCategory Category
        {
            get { return _category; }
            set
            {
                // Keeps the wrapper, the inner category and DisbursementCategoryID together; no
                // change notification is raised.
                _category = value;
                base.Category = (value == null ? null : value.Inner);
                this.DisbursementCategoryID = value == null ? null : value.DisbursementCategoryID;
            }
        }

        public string DisbursementCategoryName
        {
            get { return _category == null ? null : _category.DisbursementCategoryName; }
        }

        #endregion

        #region Object overrides

        public override bool Equals(object obj)
        {
            // Equality needs the exact same runtime type and is decided only by DisbursementID,
            // which GetHashCode also uses.
            if (obj == null || GetType() != obj.GetType())
                return false;

            var other = (FormattedDisbursement)obj;

            return DisbursementID == other.DisbursementID;
        }

        public override int GetHashCode()
        {
            return DisbursementID.GetHashCode();
        }

        public override string ToString()
        {
            return DisplayName;
        }

        #endregion

        #region IComparable

        public int CompareTo(object obj)
        {
            // Null sorts before any disbursement.
            if (obj == null)
                return 1;

            // Other objects are compared by display text, and any exception during that comparison
            // makes this instance sort first.
            if (!(obj is FormattedDisbursement))
            {
                int result;
                try
                {
                    result = DisplayName.CompareTo(obj.ToString());
                }
                catch
                {
                    result = -1;
                }
                return result;
            }

            // Disbursements are ordered by matter number alone; string.Compare puts a null number
            // before any non-null one.
            return string.Compare(MatterNumber, ((FormattedDisbursement)obj).MatterNumber);
        }

        #endregion

        #region Extensions

        public void GetSupplierBalance(out decimal balanceExTax, out decimal balanceTax)
        {
            // Passes both tax delegates through, so the balance split depends on the delegates the
            // caller has assigned.
            Inner.GetSupplierBalance(TaxExpression, TaxComponentExpression, out balanceExTax, out balanceTax);
        }

        #endregion
    }
}
