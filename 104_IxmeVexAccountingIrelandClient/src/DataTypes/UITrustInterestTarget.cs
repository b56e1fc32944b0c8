using System;
using System.ComponentModel;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace IxmeVex.Accounting.Ireland.Client.DataTypes
{
    /// <summary>
    /// A matter account payment target.
    /// </summary>
    public class UITrustInterestTarget : IEditableObject, INotifyPropertyChanged, INotifyPropertyChanging
    {
        #region Private Fields

        /// <summary>
        /// Only one of these backing targets is read at a time, chosen by _targetType.
        /// </summary>
        private FormattedInvoice _invoice;
        private UIMatterAccountSummary _matterSummary;
        private FormattedMatter _matter;
        private decimal? _amountToPay;
        private AllocationTargetTypes _targetType;
        private FormattedDisbursement _disbursement;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Construct default instance.
        /// </summary>
        public UITrustInterestTarget()
        {
            // A default instance starts as a Disbursement target, so Target and Balance read from
            // the disbursement until the type is changed.
            _targetType = AllocationTargetTypes.MatterDisbursement;
        }

        /// <summary>
        /// Construct a matter account payment target from a matter account summary.
        /// </summary>
        /// <param name="mt">Matter account summary.</param>
        public UITrustInterestTarget(UIMatterAccountSummary mt)
            : this()
        {
            // Matter targets keep both the summary and its matter, so the matter fields and the
            // trust balance fields both resolve.
            TargetType = AllocationTargetTypes.MatterTrust;
            _matterSummary = mt;
            _matter = mt.FormattedMatter;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when a property value changing.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        #endregion Events

        #region Properties

        /// <summary>
        /// Allocation Target type (Invoice, Matter or Disbursement).
        /// </summary>
        public AllocationTargetTypes TargetType
        {
            get => _targetType;

            set
            {
                // Only Default (the invoice), Matter and Disbursement are accepted. Any other
                // value is ignored and the current type stays.
                if (value == AllocationTargetTypes.Invoice || value == AllocationTargetTypes.MatterTrust || value == AllocationTargetTypes.MatterDisbursement)
                {
                    _targetType = value;
                }
            }
        }

        /// <summary>
        /// The target (Invoice, Matter or Disbursement) for the allocation.
        /// </summary>
        public object Target
        {
            // Default means the invoice. Any type without a case yields null.
            get
            {
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    return _invoice;
                }

                if (TargetType == AllocationTargetTypes.MatterTrust)
                {
                    return _matter;
                }

                if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    return Disbursement;
                }

                return null;
            }
            set
            {
                // The value is cast to the type the current TargetType expects, so set TargetType
                // before Target. A mismatched object throws InvalidCastException.
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    _invoice = (FormattedInvoice)value;
                }
                else if (TargetType == AllocationTargetTypes.MatterTrust)
                {
                    _matter = (FormattedMatter)value;
                }
                else if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    // This goes through the Disbursement property so that _matter is also replaced
                    // by the disbursement's matter.
                    Disbursement = (FormattedDisbursement)value;
                }
                else
                {
                    return;
                }

                // A null property name tells bound controls that every property may have changed.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// The balance of the target account.
        /// </summary>
        public decimal? Balance
        {
            get
            {
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    return _invoice?.Balance;
                }

                if (TargetType == AllocationTargetTypes.MatterTrust)
                {
                    // Matter targets have no balance here. Use MatterTrustBalance or
                    // ClearedTrustBalance instead.
                    return null;
                }

                if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    var ret = Disbursement?.Balance;

                    // Tax is added in proportion to the outstanding balance unless the amount is
                    // zero (which avoids dividing by zero) or the posting already includes tax.
                    // Example: Amount 100, Tax 23, Balance 50 gives 50 + 23/100*50 = 61.50.
                    var ptax = Disbursement?.Amount == 0 || (Disbursement?.IsPostingIncTax ?? false)
                                   ? 0.00M
                                   : Disbursement?.Tax / Disbursement?.Amount * Disbursement?.Balance;
                    // If Disbursement is null, ret is null and so is the sum.
                    return ret + ptax;
                }

                return null;
            }
        }

        /// <summary>
        /// Target Description.
        /// </summary>
        public string TargetDescription
        {
            get
            {
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    // The unpaid disbursement suffix appears only when that amount is non-zero.
                    // Null counts as zero.
                    return string.Format("{0} {1:c2} {2}",
                                         _invoice?.MatterDisplayName,
                                         _invoice?.TotalAmount.ToString("c2"),
                                         (_invoice?.UnpaidDisbursements ?? 0) == 0 ? "" : " (Unpaid Disbursement: " + _invoice.UnpaidDisbursements.Value.ToString("c2") + ")");
                }

                if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    return $"{Disbursement?.TotalAmountIncTax.ToString("c2")} {Disbursement?.Description}";
                }

                if (TargetType == AllocationTargetTypes.MatterTrust)
                {
                    return _matter?.Details;
                }

                return null;
            }
        }

        /// <summary>
        /// The display name of the associated matter.
        /// </summary>
        public string MatterDisplayName => _invoice == null ? _matter?.DisplayName : _invoice.MatterDisplayName;

        /// <summary>
        /// The matter title.
        /// </summary>
        public string MatterTitle => _invoice == null ? _matter?.Details : _invoice.MatterDetails;

        /// <summary>
        /// Invoice ID.
        /// </summary>
        public long? InvoiceID => _invoice?.InvoiceID;

        /// <summary>
        /// Invoice Number.
        /// </summary>
        public string InvoiceNumber => _invoice?.InvoiceNumber;

        /// <summary>
        /// Invoice Date.
        /// </summary>
        public DateTime? InvoiceDate => _invoice?.InvoiceDate;

        /// <summary>
        /// Invoice Amount.
        /// </summary>
        public decimal? InvoiceAmount => _invoice?.TotalAmount;

        /// <summary>
        /// Invoice Balance.
        /// </summary>
        public decimal? InvoiceBalance => _invoice?.Balance;

        /// <summary>
        /// Protected Trust Amount.
        /// </summary>
        public decimal? ProtectedTrustAmount => _matterSummary?.ProtectedTrustAmount;

        /// <summary>
        /// Invoice Retain Amount.
        /// </summary>
        public decimal? RetainedAmount => _invoice?.RetainedAmount;

        /// <summary>
        /// Invoice Unpaid Disbursement Amount.
        /// </summary>
        public decimal? UnpaidDisbursements => _invoice?.UnpaidDisbursements;

        /// <summary>
        /// Invoice Unpaid Anticipated Disbursement Amount.
        /// </summary>
        public decimal? UnpaidAnticipatedDisbursements => _invoice?.UnpaidAnticipatedDisbursements;

        /// <summary>
        /// Disbursement.
        /// </summary>
        public FormattedDisbursement Disbursement
        {
            // Setting a disbursement also replaces _matter with its matter, or with null when the
            // disbursement is null.
            get => _disbursement;
            set
            {
                _disbursement = value;
                _matter = _disbursement?.Matter;
            }
        }

        /// <summary>
        /// Disbursement Supplier in trust Name.
        /// </summary>
        public string DisbursementSupplier => Disbursement?.SupplierDisplayName;

        /// <summary>
        /// Disbursement Supplier Reference.
        /// </summary>
        public string DisbursementSupplierRef => Disbursement?.SupplierReference;

        /// <summary>
        /// Disbursement Description.
        /// </summary>
        public string DisbursementDescription => Disbursement?.Description;

        /// <summary>
        /// Disbursement Client net Balance.
        /// </summary>
        public decimal? DisbursementClientBalance => Disbursement?.Balance;

        /// <summary>
        ///  Matters account Balance in trust.
        /// </summary>
        public decimal? MatterTrustBalance => _matterSummary?.TrustBalance;

        /// <summary>
        /// Matters cleared Balance in trust.
        /// </summary>
        public decimal? ClearedTrustBalance => _matterSummary?.ClearedTrustBalance;

        /// <summary>
        /// Invoice Acting Person.
        /// </summary>
        public string ActingPerson => _invoice?.ActingPerson;

        /// <summary>
        /// Invoice Responsible Person.
        /// </summary>
        public string ResponsiblePerson => _invoice?.ResponsiblePerson;

        /// <summary>
        /// Invoice.
        /// </summary>
        public FormattedInvoice Invoice
        {
            get => _invoice;
            set
            {
                _invoice = value;
                // Assigning an invoice overwrites any matter set earlier with the invoice's own
                // matter.
                _matter = _invoice.Matter;
            }
        }

        /// <summary>
        /// Matter.
        /// </summary>
        public FormattedMatter Matter
        {
            get => _matter;
            set => _matter = value;
        }

        /// <summary>
        /// Matter Account Summary.
        /// </summary>
        public UIMatterAccountSummary MatterSummary
        {
            get => _matterSummary;
            set
            {
                // While an invoice is set, a summary for a different matter, or a null summary, is
                // dropped without notice and no change event is raised.
                if (_invoice != null)
                {
                    if (_invoice.MatterID != value?.MatterID)
                    {
                        return;
                    }
                }

                _matterSummary = value;

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// Amount to use in payment.
        /// </summary>
        public decimal? AmountToPay
        {
            get => _amountToPay;
            set
            {
                // Events fire only on a real change, with Changing before the store and Changed
                // after it.
                if (_amountToPay != value)
                {
                    PropertyChanging?.Invoke(this, new PropertyChangingEventArgs("AmountToPay"));
                    _amountToPay = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AmountToPay"));
                }
            }
        }

        /// <summary>
        /// The invoice takes precedence over the matter for the display label.
        /// </summary>
        public string DisplayName => Invoice != null ? "Invoice " + InvoiceNumber :
                                     "Matter " + MatterDisplayName;

        /// <summary>
        /// Comes from the summary, so this is null whenever no summary is set, even if a matter or
        /// invoice is.
        /// </summary>
        public long? MatterID => _matterSummary?.MatterID;

        #endregion Properties

        #region IEditableObject Methods

        /// <summary>
        /// The edits apply immediately and there is no snapshot to roll back to.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
            //Do not support edit operation because it is okay to update the Amount to Pay directly without roll back
        }

        void IEditableObject.EndEdit()
        {
            //Do not support edit operation because it is okay to update the Amount to Pay directly without roll back
        }

        void IEditableObject.CancelEdit()
        {
            //Do not support edit operation because it is okay to update the Amount to Pay directly without roll back
        }

        #endregion IEditableObject Methods
    }
}
