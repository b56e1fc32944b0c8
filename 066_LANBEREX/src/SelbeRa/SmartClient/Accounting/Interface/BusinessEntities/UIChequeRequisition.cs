/*
 * Wraps a cheque requisition for editing, keeping the amount the user types in sync with the
 * stored net amount and tax. Setting EditAmount, IsTaxInclusive, TaxCode or Tax all run
 * ApplyEditAmount. That method splits editAmount into Inner.Amount and Inner.Tax using the
 * caller-supplied tax delegates, unless a custom tax was entered. Changing RequisitionType clears
 * the targets that the new type does not use. Formatted wrappers for the matter, payment and
 * supplier are built from the inner entity so display properties can read names directly.
 */
using System;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using Microsoft.Practices.CompositeUI;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.Accounting.Interface.Constants;

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
    public class UIChequeRequisition : ChequeRequisitionDecorator
    {
        private FormattedMatter _matter;
        private FormattedSupplier _supplier;
        /// <summary>
        /// Supplies the tax code definitions that TaxCodeName looks up; it is fetched from the work
        /// item's services at construction.
        /// </summary>
        private IAccountingClientService _accountingSvc;

        private bool isTaxInclusive;
        /// <summary>
        /// The amount as the user entered it; whether it includes tax depends on isTaxInclusive.
        /// </summary>
        private decimal editAmount;
        /// <summary>
        /// Flag to determine if a custom tax amount was entered,
        /// or if the tax expression should be used to recalculate tax.
        /// </summary>
        private bool customTaxSet;

        private FormattedPayment _payment;
        private UISecurityEntity _notifyGroup;

        public UIChequeRequisition(ChequeRequisition inner, WorkItem workItem)
            : base(inner)
        {
            // Routed through the property setter, so ApplyEditAmount runs only if the flag was not
            // already true.
            this.IsTaxInclusive = true;
            _accountingSvc = workItem.Services.Get<IAccountingClientService>();
        }

        protected override void OnDecorate(ChequeRequisition inner)
        {
            isTaxInclusive = true;
            // Inclusive mode is the starting state, so the edit amount starts as the gross total;
            // for example Amount 100 and Tax 10 give an edit amount of 110.
            editAmount = inner.Amount + inner.Tax;

            if (inner.AccountingMatter != null && inner.AccountingMatter.Matter != null)
            {
                _matter = new FormattedMatter(inner.AccountingMatter.Matter);
            }

            if (inner.Payment != null)
            {
                _payment = new FormattedPayment(inner.Payment);
            }
            if (inner.Supplier != null)
            {
                _supplier = new FormattedSupplier(inner.Supplier);
            }
        }

        public override AccountingMatter AccountingMatter
        {
            get
            {
                return base.AccountingMatter;
            }
            set
            {
                // The wrapper is rebuilt only when the matter actually changes, so reassigning the
                // same instance keeps the existing FormattedMatter.
                if (base.AccountingMatter != value)
                {
                    base.AccountingMatter = value;

                    if (value == null)
                    {
                        _matter = null;
                    }
                    else if (value.Matter != null)
                    {
                        _matter = new FormattedMatter(value.Matter);
                    }
                }
            }
        }

        public FormattedMatter Matter
        {
            get{ return _matter;}
        }

        public FormattedPayment Payment
        {
            get { return _payment; }
        }

        public FormattedSupplier Supplier
        {
            get
            {
                return _supplier;
            }
            set
            {
                // Writes through to the inner entity so the wrapper and the stored supplier stay
                // together; null clears both.
                _supplier = value;
                if (value == null)
                {
                    Inner.Supplier = null;
                }
                else
                {
                    Inner.Supplier = value.Inner;
                }
            }
        }

        public override short RequisitionType
        {
            get
            {
                return base.RequisitionType;
            }
            set
            {
                // Before the new type is stored, fields that the new type does not use are
                // cleared; each assignment goes through its own setter, so tax changes also re-run
                // ApplyEditAmount.
                if (base.RequisitionType != value)
                {
                    if ((short)ChequeRequisitionType.TrustLedger == value ||
                        (short)ChequeRequisitionType.RefundPayment == value)
                    {
                        TargetDivision = null;
                        TargetDisbursement = null;
                    }
                    else if ((short)ChequeRequisitionType.OfficeExpense == value ||
                            (short)ChequeRequisitionType.CreditCardCharge == value)
                    {
                        AccountingMatter = null;
                        TargetDisbursement = null;
                    }
                    else if ((short)ChequeRequisitionType.OfficeLedger == value ||
                             (short)ChequeRequisitionType.Assurance == value)
                    {
                        TargetDivision = null;
                        TargetDisbursement = null;
                        // The tax code is set before the tax so that the TaxCode setter's
                        // recalculation already treats the requisition as not reportable.
                        TaxCode = (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable;
                        Tax = decimal.Zero;
                    }
                    else if ((short)ChequeRequisitionType.MatterReceiptReversal == value ||
                             (short)ChequeRequisitionType.Writeoff == value)
                    {
                        TargetDivision = null;
                        // Matter receipt reversals keep their tax code; only write-offs are forced
                        // to no tax.
                        if ((short)ChequeRequisitionType.Writeoff == value)
                        {
                            TaxCode = (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable;
                            Tax = decimal.Zero;
                        }
                    }

                    base.RequisitionType = value;
                }
            }
        }

        public string RequisitionTypeName
        {
            get
            {
                // The stored short is cast to the enum for its display name, so a value with no
                // enum member has no defined display attribute.
                return LANBEREX.Infrastructure.Interface.EnumUtils.GetDisplayName((ChequeRequisitionType)Inner.RequisitionType);
            }
        }

        public string PaymentMethodName
        {
            get
            {
                if (Payment == null || Payment.PaymentMethod == null)
                {
                    return null;
                }

                return Payment.PaymentMethod.PaymentMethodName;
            }
        }

        public string TargetDisplayName
        {
            get
            {
                if (_matter != null)
                {
                    return _matter.DisplayName;
                }

                if (Account != null)
                {
                    // The code is wrapped in parentheses and then the outer spaces and parentheses
                    // are trimmed; code "12" and name "Cash" give "(12) Cash", while an empty name
                    // leaves "(12" and the trim returns "12".
                    return string.Format("{0} {1}", "(" + Account.AccountCode + ")", Account.AccountName).Trim(' ', '(', ')');
                }

                return "-";
            }
        }

        public string TaxCodeName
        {
            get
            {
                // Runs a service lookup on every read; SingleOrDefault throws if more than one
                // definition has the same ID.
                TaxCodeDefinition taxCode = _accountingSvc.FindTaxCodeDefinitions().SingleOrDefault(tc => tc.TaxCodeDefinitionID == (short)TaxCode);
                if (taxCode != null)
                {
                    return taxCode.CodeName;
                }
                else
                {
                    return null;
                }
            }
        }

        public virtual decimal EditAmount
        {
            get { return editAmount; }
            set
            {
                if (editAmount != value)
                {
                    NotifyPropertyChanging("EditAmount");
                    editAmount = value;
                    // Splits the new amount into net and tax straight away, so Amount and Tax are
                    // always derived from the latest edit.
                    ApplyEditAmount();
                    NotifyPropertyChanged("EditAmount");
                }
            }
        }

        /// <summary>
        /// Given the tax code and a tax-exclusive amount, returns the tax to add; used only when
        /// IsTaxInclusive is false.
        /// </summary>
        public virtual Func<long, decimal, decimal> TaxExpression { get; set; }

        /// <summary>
        /// Given the tax code and a tax-inclusive amount, returns the tax contained within it; used
        /// only when IsTaxInclusive is true.
        /// </summary>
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

                    // Reinterprets the same editAmount under the new mode; 110 switched to
                    // exclusive becomes Amount 110 plus whatever TaxExpression gives.
                    ApplyEditAmount();
                }
            }
        }

        public override long TaxCode
        {
            get
            {
                return base.TaxCode;
            }
            set
            {
                if (Inner.TaxCode != value)
                {
                    NotifyPropertyChanging("TaxCode");
                    Inner.TaxCode = value;
                    NotifyPropertyChanged("TaxCode");

                    // A new tax code discards any manually entered tax, so the delegate recomputes
                    // tax for the new code.
                    customTaxSet = false;
                    ApplyEditAmount();
                }
            }
        }

        public override decimal Tax
        {
            get
            {
                return Inner.Tax;
            }
            // when tax is changed, calculate amount
            set
            {
                if (Inner.Tax != value)
                {
                    NotifyPropertyChanging("Tax");
                    decimal? oldTaxValue = Inner.Tax;

                    Inner.Tax = value;
                    // flag as custom value
                    customTaxSet = true;

                    NotifyPropertyChanged("Tax");

                    ApplyEditAmount();
                    this.customTaxSet = (value != oldTaxValue);
                }
            }
        }

        private void ApplyEditAmount()
        {
            // Not-reportable codes always end with zero tax, even when a custom tax had been
            // entered.
            if (TaxCode == (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable)
            {
                Inner.Tax = decimal.Zero;
            }

            if (IsTaxInclusive == false)
            {
                // Exclusive mode: the typed amount is the net amount and tax is added on top, e.g.
                // 100 entered with a tax of 10 gives TotalAmount 110.
                Inner.Amount = editAmount;

                if (TaxCode == (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable)
                {
                    Inner.Tax = decimal.Zero;
                }
                else if (TaxExpression != null && customTaxSet == false)
                {
                    Inner.Tax = TaxExpression(TaxCode, editAmount);
                }
            
                NotifyPropertyChanged("TotalAmount");
            }
            else
            {
                if (TaxCode == (long)LANBEREX.Accounting.Interface.Constants.TaxCode.NotReportable)
                {
                    Inner.Tax = decimal.Zero;
                }
                else if (TaxComponentExpression != null && customTaxSet == false)
                {
                    // assume inclusive tax
                    Inner.Tax = TaxComponentExpression(TaxCode, editAmount);
                }
            
                // Inclusive mode: net is whatever remains after tax, e.g. 110 entered with a tax
                // component of 10 gives Amount 100; with no delegate and no custom tax, the
                // existing Inner.Tax is used.
                Inner.Amount = editAmount - Tax;

                // TotalAmount has no backing field, so this notification is the only signal that
                // it changed.
                NotifyPropertyChanged("TotalAmount");
            }
        }

        public decimal TotalAmount
        {
            get
            {
                // Recomputed on each read from the inner values, so it always matches the current
                // Amount and Tax.
                return Amount + Tax; 
            }
        }

        public string RequesterName
        {
            get
            {
                return (Requester != null) ? Requester.Entity.FullName : null;
            }
        }

        public string ApproverName
        {
            get
            {
                return (Approver != null) ? Approver.Entity.FullName : null;
            }
        }

        public string ReleasedByName
        {
            get
            {
                return (ReleasedBy != null) ? ReleasedBy.Entity.FullName : null;
            }
        }

        public string PayToName
        {
            get
            {
                // Credit card charges and refunds pay the supplier; every other type pays the
                // other entity.
                if (RequisitionType == (short)ChequeRequisitionType.CreditCardCharge ||
                    RequisitionType == (short)ChequeRequisitionType.RefundPayment)
                {
                    return SupplierName;
                }
                else
                {
                    return OtherEntityName;
                }
            }
        }

        public string PayToAddress
        {
            get
            {
                if (RequisitionType == (short)ChequeRequisitionType.CreditCardCharge ||
                    RequisitionType == (short)ChequeRequisitionType.RefundPayment)
                {
                    return SupplierAddress;
                }
                else
                {
                    return OtherEntityAddress;
                }
            }
        }

        public UISecurityEntity NotifyEntity
        {
            get { return _notifyGroup; }
            set 
            { 
                _notifyGroup = value;
                if (_notifyGroup != null)
                {
                    // The selected group's security GUID is mirrored into NotifySID, so the stored
                    // requisition keeps only the identifier.
                    NotifySID = _notifyGroup.SecurityGuid;
                }
                else
                {
                    NotifySID = null;
                }
                
                NotifyPropertyChanged("NotifyEntity");
            }
        }
    }
}
