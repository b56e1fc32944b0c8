/*
 * Wraps an AllocationTarget for editing in the UI. Its setters raise changing and changed
 * notifications and write through to the wrapped record. The object assigned as Target is cast
 * according to AllocationTargetType, and its IDs, description, tax code and amounts are copied
 * onto Inner. The amount the user edits, EditAmount, is kept apart from the stored AmountApplied
 * and Tax. ApplyEditAmount splits it using TaxExclusive, TaxCode and the two tax delegates, and it
 * runs again whenever any of those change. AllocationTargetType should be set before Target,
 * because the type chooses the cast and changing the type tries to clear Target.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using System.Collections.Generic;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class FormattedAllocationTarget : Decorator<AllocationTarget>, INotifyPropertyChanged
    {
        /// <summary>
        /// Wraps a new, empty AllocationTarget.
        /// </summary>
        public FormattedAllocationTarget()
            : this(new AllocationTarget())
        {
        }

        public FormattedAllocationTarget(AllocationTarget inner)
            : base(inner)
        {
        }

        /// <summary>
        /// When true, EditAmount is the net amount and tax is added on top of it. When false,
        /// EditAmount is gross and the tax is taken out of it.
        /// </summary>
        [DataMember] private bool taxExclusive;

        /// <summary>
        /// The amount as the user entered it. It is held here because Inner stores only the split
        /// AmountApplied and Tax.
        /// </summary>
        [DataMember] private decimal? editAmount;

        /// <summary>
        /// Lets the first AllocationTargetType assignment run its side effects even when the value
        /// equals the inner record's current type.
        /// </summary>
        [DataMember] private bool targetTypeSet;

        /// <summary>
        /// The selected object. Its runtime type depends on AllocationTargetType, and each Target*
        /// getter casts it on that basis.
        /// </summary>
        [DataMember] private object target;

        /// <summary>
        /// When set, the Target setter ignores every assignment, including the null written when
        /// AllocationTargetType changes.
        /// </summary>
        [DataMember] private bool isTargetFixed;

        /// <summary>
        /// Fallback value for TargetAccountBalance when the target type doesn't supply a balance of
        /// its own.
        /// </summary>
        [DataMember] private decimal? _targetAccountBalance;

        [DataMember] private decimal? _targetClearedBalance;

        [DataMember] public UICostCentre _costCentre;

        [DataMember] public UIMatterBillingStage billingStage;

        [DataMember] public long? disbursementCategoryID;

        [DataMember] public long? _divisionID;
        /// <summary>
        /// Rebuilds editAmount from the wrapped record. When tax-exclusive it is the net
        /// AmountApplied; otherwise it is AmountApplied plus Tax, with a null tax counted as 0. For
        /// example, applied 100 and tax 10 give 100 exclusive or 110 inclusive. It reads the
        /// current taxExclusive flag, so that flag must already hold the intended value.
        /// </summary>
        protected override void OnDecorate(AllocationTarget inner)
        {
            if (TaxExclusive)
            {
                editAmount = inner.AmountApplied;
            }
            else editAmount = inner.AmountApplied + inner.Tax.GetValueOrDefault();
        }

        [DataMember]
        public bool ProtectedTrust
        {
            get { return Inner.ProtectedTrust; }
            set
            {
                // Notifications are raised only when the value actually changes.
                if (Inner.ProtectedTrust != value)
                {
                    NotifyPropertyChanging("ProtectedTrust");
                    Inner.ProtectedTrust = value;
                    NotifyPropertyChanged("ProtectedTrust");
                }
            }
        }

        [DataMember]
        public decimal? ProtectedTrustAmount { get; set; }

        [DataMember]
        public string ReferenceNumber
        {
            get { return Inner.ReferenceNumber; }
            set
            {
                // Unlike ProtectedTrust, this raises notifications on every assignment, even when
                // the value is unchanged.
                NotifyPropertyChanging("ReferenceNumber");
                Inner.ReferenceNumber = value;
                NotifyPropertyChanged("ReferenceNumber");
            }
        }

        /// <summary>
        /// Copies the picked object's keys onto Inner according to AllocationTargetType. The value
        /// must be of the matching Formatted type, or an InvoiceItemType for Miscellaneous, or the
        /// cast throws. A null value skips all copying and only clears the stored target.
        /// </summary>
        public virtual object Target
        {
            get { return target; }
            set
            {
                // A fixed target can't be replaced: the assignment is dropped with no
                // notification.
                if (IsTargetFixed) return;
                // This is a reference comparison on object, so a distinct instance that holds
                // equal data still counts as a change.
                if (target != value)
                {
                    NotifyPropertyChanging("Target");
                    if (value != null)
                    {
                        if (AllocationTargetType == AllocationTargetTypes.MatterJob || AllocationTargetType == AllocationTargetTypes.UnbilledFees)
                        {
                            // Only MatterJob forces tax-exclusive here. UnbilledFees keeps its
                            // current setting but still records the matter.
                            if (AllocationTargetType != AllocationTargetTypes.UnbilledFees)
                            {
                                // Changing TaxExclusive at this point already runs
                                // ApplyEditAmount, using the existing amount.
                                TaxExclusive = true;
                            }

                            Inner.MatterID = ((FormattedMatter) value).MatterID;
                        }
                        else if (AllocationTargetType == AllocationTargetTypes.Invoice)
                        {
                            TaxExclusive = true;
                            Inner.InvoiceID = ((FormattedInvoice) value).InvoiceID;
                        }
                        else if (AllocationTargetType == AllocationTargetTypes.MatterCredits || AllocationTargetType == AllocationTargetTypes.MatterTrust)
                        {
                            // a matter's office or trust side (MatterAllocationTarget: the matter transfers)
                            Inner.MatterID = ((FormattedMatter) value).MatterID;
                        }
                        else if (AllocationTargetType == AllocationTargetTypes.Miscellaneous)
                        {
                            // For Miscellaneous, the value itself is the item type and is unboxed
                            // directly.
                            Inner.InvoiceItemType = (InvoiceItemType)value;
                        }
                        else if (AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                        {
                            Inner.DisbursementSetID =
                                ((FormattedDisbursementSet) value).DisbursementSetID;
                        } 
                        else if (AllocationTargetType == AllocationTargetTypes.UnbilledDisbursement)
                        {
                            // This local shadows the target field. The field is written only after
                            // the branch ends.
                            var target = (FormattedDisbursement) value;
                            // Gives the disbursement this entity's tax delegates when it has none;
                            // delegates it already has are kept.
                            target.TaxExpression = target.TaxExpression ?? this.TaxExpression;
                            target.TaxComponentExpression = target.TaxComponentExpression ?? this.TaxComponentExpression;

                            Inner.DisbursementID = target.DisbursementID;
                            Inner.BillingStageID = target.BillingStageID;
                            Inner.DisbursementCategoryID = target.DisbursementCategoryID;
                            Inner.StorageID = target.StorageID;
                            // These go through the public setters, so each raises notifications.
                            // The TaxCode setter also clears customTaxSet and recalculates.
                            Description = target.Description;
                            ReferenceNumber = target.ReferenceNumber;
                            TaxCode = target.TaxCode;
                            decimal net, tax;
                            // Net and tax come back separately. EditAmount is net when
                            // tax-exclusive and net plus tax otherwise; for example, net 200 and
                            // tax 20 give 200 or 220.
                            target.GetSupplierBalance(out net, out tax);

                            var gross = net + tax;

                            EditAmount = TaxExclusive ? net : gross; 
                            // Assigned after EditAmount, so the supplier's tax replaces whatever
                            // the delegates computed. Any non-null value is then treated as custom
                            // tax.
                            Tax = tax;
                        }
                        else if (AllocationTargetType == AllocationTargetTypes.ExistingDisbursement)
                        {
                            var disbursementTarget = (FormattedDisbursement) value;
                            disbursementTarget.TaxExpression = disbursementTarget.TaxExpression ?? this.TaxExpression;
                            disbursementTarget.TaxComponentExpression = disbursementTarget.TaxComponentExpression ?? this.TaxComponentExpression;

                            Inner.BillingStageID = disbursementTarget.BillingStageID;
                            Inner.DisbursementCategoryID = disbursementTarget.DisbursementCategoryID;
                            Inner.DisbursementID = disbursementTarget.DisbursementID;
                            Description = disbursementTarget.Description;
                            ReferenceNumber = disbursementTarget.ReferenceNumber;
                            TaxCode = disbursementTarget.TaxCode;
                            // With a balance present, the negated balance becomes the net amount
                            // and TaxExpression computes its tax. For example, a balance of -500
                            // gives net 500; if the tax comes to 50, EditAmount is 500 exclusive
                            // or 550 inclusive. TaxExpression must be non-null here, or invoking
                            // it throws.
                            if (disbursementTarget.Balance != null)
                            {
                                var taxValue = TaxExpression(disbursementTarget.TaxCode,
                                    -disbursementTarget.Balance.Value);
                                EditAmount = -disbursementTarget.Balance.Value + (TaxExclusive ? 0 : taxValue);
                                Tax = taxValue;
                            }
                            else
                            {
                                // Without a balance, the disbursement's own amount and tax are
                                // used.
                                EditAmount = disbursementTarget.Amount + (TaxExclusive ? 0 : disbursementTarget.Tax);
                                Tax = disbursementTarget.Tax;
                            }

                        }
                        else if (AllocationTargetType == AllocationTargetTypes.Account)
                        {
                            var account = (FormattedAccount) value;
                            Inner.AccountID = account.AccountID;
                            // An account tax code of 0 is replaced by 1. This writes Inner
                            // directly, so no TaxCode notification is raised, though
                            // ApplyEditAmount still runs below.
                            Inner.TaxCode = (account.TaxCode != 0) ? account.TaxCode : 1;
                        }
                        else if (AllocationTargetType == AllocationTargetTypes.UnbilledDisbursementSet)
                        {
                            Inner.SupplierID =
                                ((FormattedSupplier)value).SupplierID;
                        }
                        else
                        {
                            // Throws after the Changing notification but before the stored target
                            // changes.
                            throw new NotSupportedException("The allocation target type is not of a supported type");
                        }

                        // Recalculates AmountApplied and Tax once the type-specific tax code and
                        // exclusivity are in place.
                        ApplyEditAmount();
                    }

                    // Stored even when null, and listeners are then told of the change.
                    this.target = value;
                    NotifyPropertyChanged("Target");
                }
            }
        }

        /// <summary>
        /// Only the backing field is a data member. The flag governs the Target setter alone.
        /// </summary>
        public bool IsTargetFixed
        {
            get { return isTargetFixed; }
            set { isTargetFixed = value; }
        }

        public UIMatterBillingStage BillingStage
        {
            get { return billingStage; }
            set
            {
                // Compared by reference. The stage's ID is mirrored onto Inner, and null clears
                // it.
                if(!ReferenceEquals(billingStage, value))
                {
                    NotifyPropertyChanging("BillingStage");
                    billingStage = value;
                    Inner.BillingStageID = billingStage?.MatterBillingStageID;
                    NotifyPropertyChanged("BillingStage");
                }
            }
        }

        public long? DisbursementCategoryID
        {
            get { return disbursementCategoryID; }
            set
            {
                // Equals on the boxed nullable values compares them by value, so two nulls count
                // as equal.
                if (!Equals(disbursementCategoryID, value))
                {
                    NotifyPropertyChanging("DisbursementCategoryID");
                    disbursementCategoryID = value;
                    Inner.DisbursementCategoryID = disbursementCategoryID;
                    NotifyPropertyChanged("DisbursementCategoryID");
                }
            }
        }

        public UICostCentre CostCentre
        {
            get { return _costCentre; }
            set
            {
                if (!ReferenceEquals(_costCentre, value))
                {
                    NotifyPropertyChanging("CostCentre");
                    _costCentre = value;
                    // A null cost centre clears the inner ID.
                    Inner.CostCentreID = _costCentre?.CostCenterID;
                    NotifyPropertyChanged("CostCentre");
                }
            }
        }

        public long? DivisionID
        {
            get { return _divisionID; }
            set
            {
                if (!Equals(_divisionID, value))
                {
                    NotifyPropertyChanging("DivisionID");
                    _divisionID = value;
                    // Copies the nullable ID unchanged, with null staying null.
                    Inner.DivisionID = _divisionID != null ? _divisionID.Value : default(long?);
                    NotifyPropertyChanged("DivisionID");
                }
            }
        }

        /// <summary>
        /// When true, the EditAmount setter ignores assignments. OnDecorate and the Target setter
        /// can still change editAmount, either directly or through EditAmount.
        /// </summary>
        [DataMember]
        public bool IsAmountFixed { get; set; }

        /// <summary>
        /// Relies on the target's own ToString for its display text.
        /// </summary>
        public virtual string TargetDisplayName
        {
            get
            {
                if (Target != null)
                    return Target.ToString();
                return null;
            }
        }

        /// <summary>
        /// Only Invoice, DisbursementSet and UnbilledDisbursement report another party; every other
        /// type gives null.
        /// </summary>
        public virtual string TargetOtherParty
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).BillingEntityName;
                if (AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                        return ((FormattedDisbursementSet) this.target).SupplierDisplayName;
                if (AllocationTargetType == AllocationTargetTypes.UnbilledDisbursement)
                        return ((FormattedDisbursement)this.target).SupplierDisplayName;

                return null;
            }
        }

        /// <summary>
        /// Same type coverage as TargetOtherParty: Invoice, DisbursementSet and
        /// UnbilledDisbursement, and null otherwise.
        /// </summary>
        public virtual DateTime? TargetDateTime
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).InvoiceDate;
                if (AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                        return ((FormattedDisbursementSet) this.target).EntryDate;
                if (AllocationTargetType == AllocationTargetTypes.UnbilledDisbursement)
                        return ((FormattedDisbursement) this.target).EntryDate;
                return null;
            }
        }

        /// <summary>
        /// Invoice number, supplier reference or disbursement reference, depending on the type;
        /// null for all other types.
        /// </summary>
        public virtual string TargetReference
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).InvoiceNumber;
                if(AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                    return ((FormattedDisbursementSet) this.target).SupplierRef;
                if(AllocationTargetType == AllocationTargetTypes.UnbilledDisbursement)
                    return ((FormattedDisbursement) this.target).ReferenceNumber;

                return null;
            }
        }

        /// <summary>
        /// Reads the division through the target's matter for disbursements and invoices, and
        /// directly for matter-based types.
        /// </summary>
        public virtual long? TargetDivisionID
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.ExistingDisbursement ||
                    AllocationTargetType == AllocationTargetTypes.UnbilledDisbursement)
                    return ((FormattedDisbursement) this.target).Matter.DivisionID;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).Matter.DivisionID;
                if(AllocationTargetType == AllocationTargetTypes.MatterJob ||
                    AllocationTargetType == AllocationTargetTypes.UnbilledFees)
                    return ((FormattedMatter) this.target).DivisionID;

                return null;
            }
        }

        /// <summary>
        /// For Invoice, DisbursementSet and ExistingDisbursement, the balance is read live from the
        /// target and the stored value is ignored. Other types return the last value set, but only
        /// while a target is present.
        /// </summary>
        public virtual decimal? TargetAccountBalance
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).Balance;

                if (AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                    return ((FormattedDisbursementSet)this.target).Balance;
                if (AllocationTargetType == AllocationTargetTypes.ExistingDisbursement)
                {
                    // An existing disbursement's balance keeps its sign only when its type is
                    // Disbursement and is negated otherwise; for example, a balance of 80 on
                    // another type reads as -80.
                    var sign = ((FormattedDisbursement) this.target).DisbursementType ==
                               (short)DisbursementType.Disbursement
                        ? 1
                        : -1;
                    var balance = ((FormattedDisbursement) this.target).Balance;

                    return balance.HasValue ? sign * balance.Value : default(decimal?);
                }

                return _targetAccountBalance;
            }
            set
            {
                NotifyPropertyChanging("TargetAccountBalance");
                _targetAccountBalance = value;
                NotifyPropertyChanged("TargetAccountBalance");
            }
        }

        /// <summary>
        /// Uses the same live-versus-stored rules as TargetAccountBalance, backed by its own
        /// separate field.
        /// </summary>
        public virtual decimal? TargetBalance
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).Balance;

                else if (AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                    return ((FormattedDisbursementSet)this.target).Balance;
                else if (AllocationTargetType == AllocationTargetTypes.ExistingDisbursement)
                {
                    var sign = ((FormattedDisbursement) this.target).DisbursementType ==
                               (short)DisbursementType.Disbursement
                        ? 1
                        : -1;
                    var balance = ((FormattedDisbursement) this.target).Balance;

                    return balance.HasValue ? sign * balance.Value : default(decimal?);
                }

                return _targetBalance;
            }
            set
            {
                NotifyPropertyChanging("TargetBalance");
                this._targetBalance = value;
                NotifyPropertyChanged("TargetBalance");
            }
        }

        /// <summary>
        /// Settable only for UnbilledFees targets.
        /// </summary>
        [DataMember] private BillingStatusType? _billingStatus;
        [DataMember] private decimal? _targetBalance;

        /// <summary>
        /// Always the stored value; it is never derived from the target.
        /// </summary>
        public virtual decimal? TargetClearedBalance
        {
            get { return _targetClearedBalance; }
            set
            {
                NotifyPropertyChanging("TargetClearedBalance");
                this._targetClearedBalance = value;
                NotifyPropertyChanged("TargetClearedBalance");
            }
        }

        /// <summary>
        /// The total basis differs by type: the invoice's total excluding tax, the set's total
        /// amount, or the disbursement's total including tax.
        /// </summary>
        public virtual decimal? TargetTotal
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).TotalAmountExTax;

                else if (AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                    return ((FormattedDisbursementSet)this.target).TotalAmount;
                else if (AllocationTargetType == AllocationTargetTypes.ExistingDisbursement)
                    return ((FormattedDisbursement) this.target).TotalAmountIncTax;

                return null;
            }
        }

        /// <summary>
        /// Only invoices and disbursement sets report tax; every other type gives null.
        /// </summary>
        public virtual decimal? TargetTax
        {
            get
            {
                if (this.target == null) return null;

                if (AllocationTargetType == AllocationTargetTypes.Invoice)
                    return ((FormattedInvoice) this.target).TotalTax;

                else if (AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                    return ((FormattedDisbursementSet)this.target).TotalTax;
                
                return null;
            }
        }

        [DataMember]
        public virtual string Description
        {
            get { return Inner.Description; }
            set
            {
                NotifyPropertyChanging("Description");
                Inner.Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Read-only here. It changes only through ApplyEditAmount, which derives it from
        /// EditAmount.
        /// </summary>
        [DataMember]
        public virtual decimal AmountApplied
        {
            get { return Inner.AmountApplied; }
        }

        /// <summary>
        /// Ignored while IsAmountFixed is set. A change is split into AmountApplied and Tax before
        /// the Changed notification, so listeners read the updated values.
        /// </summary>
        public virtual decimal? EditAmount
        {
            get { return this.editAmount; }
            set
            {
                if (IsAmountFixed) return;

                if (this.editAmount != value)
                {
                    NotifyPropertyChanging("EditAmount");
                    this.editAmount = value;

                    ApplyEditAmount();

                    NotifyPropertyChanged("EditAmount");
                }
            }
        }

        public virtual decimal? Discount
        {
            get { return Inner.Discount; }
            set
            {
                if (Inner.Discount != value)
                {
                    NotifyPropertyChanging("Discount");
                    Inner.Discount = value;
                    NotifyPropertyChanged("Discount");
                }
            }
        }

        public virtual BillingStatusType? BillingStatus
        {
            get { return this._billingStatus; }
            set
            {
                // Assignments are ignored unless the target type is UnbilledFees.
                if (AllocationTargetType != AllocationTargetTypes.UnbilledFees) return;

                if (this._billingStatus != value)
                {
                    NotifyPropertyChanging("BillingStatus");
                    this._billingStatus = value;
                    NotifyPropertyChanged("BillingStatus");
                }
            }
        }

        [DataMember]
        public virtual long? BillingTaxCode
        {
            get { return Inner.BillingTaxCode; }
            set
            {
                // Also ignored for other types, so the TaxCode setter's forwarding to this
                // property has no effect on them.
                if (AllocationTargetType != AllocationTargetTypes.UnbilledFees) return;

                if (Inner.BillingTaxCode != value)
                {
                    NotifyPropertyChanging("BillingTaxCode");
                    Inner.BillingTaxCode = value;
                    NotifyPropertyChanged("BillingTaxCode");
                }
            }
        }


        /// <summary>
        /// Called with a tax code and a net amount, and its result is stored as Tax. It is used
        /// when tax-exclusive.
        /// </summary>
        public Func<long, decimal, decimal> TaxExpression { get; set; }

        /// <summary>
        /// Called with a tax code and a gross amount, and its result is stored as the tax portion,
        /// which AmountApplied then excludes. It is used when tax-inclusive.
        /// </summary>
        public Func<long, decimal, decimal> TaxComponentExpression { get; set; }

        [DataMember]
        public virtual bool TaxExclusive
        {
            get { return this.taxExclusive; }
            set
            {
                if (this.taxExclusive != value)
                {
                    NotifyPropertyChanging("TaxExclusive");
                    this.taxExclusive = value;
                    NotifyPropertyChanged("TaxExclusive");
                    // Re-splits the same editAmount under the new mode. For example, with 110
                    // entered and tax 10, exclusive gives applied 110, and inclusive gives applied
                    // 100.
                    ApplyEditAmount();
                }
            }
        }

        /// <summary>
        /// True after an explicit Tax assignment, and it keeps ApplyEditAmount's delegates from
        /// overwriting that tax. It is not a data member, so it is not carried through
        /// serialization.
        /// </summary>
        bool customTaxSet = false;
        [DataMember]
        public virtual decimal? Tax
        {
            get { return Inner.Tax; }
            set
            {
                if (Inner.Tax != value)
                {
                    NotifyPropertyChanging("Tax");
                    var oldTax = this.Inner.Tax;
                    Inner.Tax = value;
                    // Set before the recalculation so ApplyEditAmount keeps the assigned tax
                    // instead of recomputing it.
                    customTaxSet = value.HasValue;
                    NotifyPropertyChanged("Tax");
                    ApplyEditAmount();
                    // Recomputed afterwards; within this branch it ends true for any non-null
                    // value and false for null.
                    customTaxSet = ((oldTax.GetValueOrDefault() != value.GetValueOrDefault() || oldTax.HasValue != value.HasValue) && value.HasValue);
                }
            }
        }

        [DataMember]
        public virtual long? TaxCode
        {
            get { return Inner.TaxCode; }
            set
            {
                if (Inner.TaxCode != value)
                {
                    NotifyPropertyChanging("TaxCode");
                    Inner.TaxCode = value;
                    NotifyPropertyChanged("TaxCode");
                    // Mirrors the code into BillingTaxCode, which accepts it only for
                    // UnbilledFees.
                    BillingTaxCode = value;
                    // A new tax code drops any custom tax, so the delegates recompute it.
                    customTaxSet = false;
                    ApplyEditAmount();
                }
            }
        }

        /// <summary>
        /// Splits editAmount into Inner.AmountApplied and Inner.Tax. For example, with inclusive
        /// 110 and a TaxComponentExpression result of 10, Tax is 10 and applied is 100. With
        /// exclusive 110 and a TaxExpression result of 11, applied is 110 and Tax is 11.
        /// </summary>
        private void ApplyEditAmount()
        {
            // Tax codes null and 1 clear any tax up front. With code 1, a delegate may still set
            // tax again below.
            if (TaxCode == null || TaxCode == 1)
                Inner.Tax = null;

            if (TaxExclusive)
            {
                // A null editAmount is applied as 0.
                Inner.AmountApplied = this.editAmount ?? 0;
                if (this.editAmount == null || TaxCode == null)
                    Inner.Tax = null;
                else if (TaxExpression != null && !customTaxSet)
                    Inner.Tax = TaxExpression(TaxCode.Value, this.editAmount.Value);
            }
            else
            {
                if (this.editAmount == null || TaxCode == null)
                    Inner.Tax = null;
                else if (TaxComponentExpression != null && !customTaxSet)
                    Inner.Tax = TaxComponentExpression(TaxCode.Value, this.editAmount.Value);
                    
                // Net is gross minus whatever Tax ends up as. With no delegate and no custom tax,
                // Tax keeps its previous value.
                Inner.AmountApplied = (this.editAmount ?? 0) - (Tax ?? 0);
            }
        }

        /// <summary>
        /// Changing the type clears Target unless it is fixed, and sets tax code 1 for Invoice,
        /// MatterJob and DisbursementSet. It also drops the cost centre for every type except
        /// Account.
        /// </summary>
        [DataMember]
        public virtual AllocationTargetTypes AllocationTargetType
        {
            get { return Inner.AllocationTargetType; }
            set
            {
                if (!this.targetTypeSet || Inner.AllocationTargetType != value)
                {
                    NotifyPropertyChanging("AllocationTargetType");
                    Inner.AllocationTargetType = value;
                    // The Target* getters cast by type, so clearing here stops them from seeing an
                    // object of the previous type; a fixed target stays in place.
                    Target = null;
                    targetTypeSet = true;
                    NotifyPropertyChanged("AllocationTargetType");

                    if (AllocationTargetType == AllocationTargetTypes.Invoice
                        || AllocationTargetType == AllocationTargetTypes.MatterJob
                        || AllocationTargetType == AllocationTargetTypes.DisbursementSet)
                    {
                        // Goes through the TaxCode setter, so the amount split is recalculated.
                        TaxCode = 1;
                    }
                    if (AllocationTargetType != AllocationTargetTypes.Account)
                    {
                        CostCentre = null;
                    }
                }
            }
        }
    }
}
