using System;
using System.Collections.Generic;
using System.ComponentModel;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.BusinessCore.Interface;
using LANBEREX.Infrastructure.Library;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    // UI target used when allocating trust to office
    public class UITrustToOfficeTarget : IEditableObject, INotifyPropertyChanged, INotifyPropertyChanging
    {
        #region Constructors

        public UITrustToOfficeTarget()
        {
            // Defaults to Disbursement so the TargetType switch always starts from a valid value.
            // The typed constructors override it.
            _targetType = AllocationTargetTypes.MatterDisbursement;
        }

        public UITrustToOfficeTarget(FormattedInvoice iv)
            : this()
        {
            TargetType = AllocationTargetTypes.Invoice;
            // Sets the fields directly, taking the matter from the invoice as the Invoice setter
            // does.
            _invoice = iv;
            _matter = iv?.Matter;
        }

        public UITrustToOfficeTarget(FormattedDisbursement d)
            : this()
        {
            TargetType = AllocationTargetTypes.MatterDisbursement;
            // Goes through the Disbursement setter so the matter is copied from the disbursement,
            // or cleared when it has none.
            Disbursement = d;
        }

        public UITrustToOfficeTarget(UIMatterAccountSummary mt)
            : this()
        {
            TargetType = AllocationTargetTypes.MatterCredits;
            // Dereferences mt without a null check, so passing null throws a
            // NullReferenceException.
            _matterSummary = mt;
            _matter = mt.FormattedMatter;
        }

        #endregion

        #region INotifyPropertyChange Support

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        #endregion

        #region Private Members

        private FormattedInvoice _invoice;
        private UIMatterAccountSummary _matterSummary;
        private FormattedMatter _matter;
        private decimal? _amountToPay;
        private AllocationTargetTypes _targetType;
        private FormattedDisbursement _disbursement;
        private decimal? _accountSpecificTrustBalance;
        private decimal? _matterTotalTrustBalance;
        private decimal? _accountSpecificClearedTrustBalance;

        #endregion

        #region Public Properties

        /// <summary>
        /// Type of this target
        /// </summary>
        public AllocationTargetTypes TargetType
        {
            get => _targetType;
            set
            {
                // Using a switch statement because any other value is invalid.
                switch (value)
                {
                    case AllocationTargetTypes.MatterDisbursement:
                    case AllocationTargetTypes.Invoice:
                    case AllocationTargetTypes.MatterCredits:
                        _targetType = value;
                        break;
                    default:
                        // Any value outside the three handled types is ignored silently and the
                        // previous type is kept. No exception is raised.
                        return;
                }
            }
        }

        /// <summary>
        /// This target can assume various underlying types - this is a generic reference to the current instance of an object
        /// </summary>
        public Object Target
        {
            get
            {
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    return _invoice;
                }
                else if (TargetType == AllocationTargetTypes.MatterCredits)
                {
                    return _matter;
                }
                else if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    return Disbursement;
                }
                return null;
            }
            set
            {
                // The cast follows the current TargetType. A value of the wrong type throws
                // InvalidCastException, so set TargetType before Target.
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    _invoice = (FormattedInvoice)value;
                }
                else if (TargetType == AllocationTargetTypes.MatterCredits)
                {
                    _matter = (FormattedMatter)value;
                }
                else if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    // Uses the property setter so the matter is kept in step with the
                    // disbursement.
                    Disbursement = (FormattedDisbursement)value;
                }
                else
                {
                    // An unknown target type raises no change notification.
                    return;
                }

                // A null property name tells binding clients that every property may have changed.
                // Swapping the target affects nearly all displayed values.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// Outstanding balance of this target - for disbursements this includes tax, for matters it is null
        /// </summary>
        public decimal? Balance
        {
            get
            {
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    return _invoice?.Balance;
                }

                if (TargetType == AllocationTargetTypes.MatterCredits)
                {
                    return null;
                }

                if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    // Disbursement balance plus tax pro-rated by the unpaid share, unless the
                    // amount is already posted including tax. Example: Amount 100, Tax 10, Balance
                    // 40 gives 40 + 10/100*40 = 44. A zero Amount adds no tax, which avoids
                    // dividing by zero. A null disbursement yields null.
                    return Disbursement?.Balance
                        + ((Disbursement?.Amount == 0) ? 0 :
                        (Disbursement?.IsPostingIncTax == true) ? 0 : Disbursement?.Tax / Disbursement?.Amount * Disbursement?.Balance);
                }

                return null;
            }
        }

        /// <summary>
        /// Balance not including tax
        /// </summary>
        public decimal? BalanceExclTax
        {
            get
            {
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    return _invoice?.Balance;
                }

                if (TargetType == AllocationTargetTypes.MatterCredits)
                {
                    return null;
                }

                if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    return Disbursement?.Balance;
                }

                return null;
            }
        }

        /// <summary>
        /// Description of this target
        /// </summary>
        public string TargetDescription
        {
            get
            {
                if (TargetType == AllocationTargetTypes.Invoice)
                {
                    // The unpaid disbursement suffix appears only when the value is non-null and
                    // non-zero. GetValueOrDefault treats null as 0, so .Value is never read when
                    // null.
                    return $"{_invoice?.MatterDisplayName} {_invoice?.TotalAmount.ToString("c2")} {(((_invoice?.UnpaidDisbursements).GetValueOrDefault() != 0) ? $" (Unpaid Disbursement: {_invoice.UnpaidDisbursements.Value.ToString("c2")})" : "")}";
                }

                if (TargetType == AllocationTargetTypes.MatterDisbursement)
                {
                    return $"{Disbursement?.TotalAmountIncTax.ToString("c2")} {Disbursement?.Description}";
                }

                if (TargetType == AllocationTargetTypes.MatterCredits)
                {
                    return _matter?.Details;
                }

                return null;
            }
        }

        /// <summary>
        /// Matter display name
        /// </summary>
        public string MatterDisplayName => _invoice != null ? _invoice.MatterDisplayName : _matter?.DisplayName;

        /// <summary>
        /// Matter title
        /// </summary>
        public string MatterTitle => _invoice != null ? _invoice.MatterDetails : _matter?.Details;

        /// <summary>
        /// If this target is an invoice, this references the ID for the invoice, otherwise it is NULL
        /// </summary>
        public long? InvoiceID => (_invoice != null) ? new long?(_invoice.InvoiceID) : null;

        /// <summary>
        /// If this target is an invoice, this references the number for the invoice, otherwise it is NULL
        /// </summary>
        public string InvoiceNumber => _invoice?.InvoiceNumber;

        /// <summary>
        /// If this target is an invoice, this references the date of the invoice, otherwise it is NULL
        /// </summary>
        public DateTime? InvoiceDate => (_invoice != null) ? new DateTime?(_invoice.InvoiceDate) : null;

        /// <summary>
        /// If this target is an invoice, this references the amount of the invoice, otherwise it is NULL
        /// </summary>
        public decimal? InvoiceAmount => (_invoice != null) ? new decimal?(_invoice.TotalAmount) : null;

        /// <summary>
        /// If this target is an invoice, this references the balance of the invoice, otherwise it is NULL
        /// </summary>
        public decimal? InvoiceBalance => (_invoice != null) ? _invoice.Balance : null;

        /// <summary>
        /// If this target is a matter, this references the dollar amount of protected trust associated with the matter, otherwise it is NULL
        /// </summary>
        public decimal? ProtectedTrustAmount => _matterSummary?.ProtectedTrustAmount;

        /// <summary>
        /// If this target is an invoice, this references the dollar amount of bill retained by the matter, otherwise it is NULL
        /// </summary>
        public decimal? RetainedAmount => (_invoice != null) ? _invoice.RetainedAmount : null;

        /// <summary>
        /// If this target is an invoice, this references the unpaid disbursements that must also be ensured to be paid when allocating
        /// trust to office, otherwise it is NULL
        /// </summary>
        public decimal? UnpaidDisbursements => _invoice?.UnpaidDisbursements;

        /// <summary>
        /// If this target is an invoice, this references the unpaid anticipated disbursements that must also be ensured to be paid when allocating
        /// trust to office, otherwise it is NULL
        /// </summary>
        public decimal? UnpaidAnticipatedDisbursements => _invoice?.UnpaidAnticipatedDisbursements;

        /// <summary>
        /// If this target is a disbursement, this references the disbursement itself, otherwise it is NULL
        /// </summary>
        public FormattedDisbursement Disbursement
        {
            get => _disbursement;
            set
            {
                _disbursement = value;
                // A null disbursement also clears the matter, so Matter always follows the current
                // disbursement.
                _matter = _disbursement?.Matter;
            }
        }

        /// <summary>
        /// If this target is a disbursement, this references the supplier name, otherwise it is NULL
        /// </summary>
        public string DisbursementSupplier => Disbursement?.SupplierDisplayName;

        /// <summary>
        /// If this target is a disbursement, this references the supplier reference, otherwise it is NULL
        /// </summary>
        public string DisbursementSupplierRef => Disbursement?.SupplierReference;

        /// <summary>
        /// If this target is a disbursement, this references the description of the disbursement, otherwise it is NULL
        /// </summary>
        public string DisbursementDescription => Disbursement?.Description;

        /// <summary>
        /// If this target is a disbursement, this references the balance of the disbursement, otherwise it is NULL
        /// </summary>
        public decimal? DisbursementClientBalance => Disbursement?.Balance;

        /// <summary>
        /// Identifies the current balance of trust held by the matter - will either be NULL, or the balance of trust funds available for the matter, at the time
        /// the matter was selected within the detail UI
        /// </summary>
        public decimal? MatterTrustBalance
        {
            // An account-specific balance, once set, takes precedence over the summary figure.
            // Setting it back to null falls back to the summary again.
            get => _accountSpecificTrustBalance ?? _matterSummary?.TrustBalance;
            set
            {
                // The changing and changed events wrap the assignment so bound grids see the old
                // value before and the new value after. Both fire even when the value is
                // unchanged.
                PropertyChanging?.Invoke(this, new PropertyChangingEventArgs("MatterTrustBalance"));
                _accountSpecificTrustBalance = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MatterTrustBalance"));
            }
        }

        /// <summary>
        /// Identifies the current TOTAL balance of trust held by the matter - will either be NULL, or the balance of trust funds available for the matter, at the time
        /// the matter was selected within the detail UI
        /// </summary>
        public decimal? MatterTotalTrustBalance
        {
            // Falls back to the summary's TrustBalance, the same source as MatterTrustBalance, so
            // both read equal until either is set.
            get => _matterTotalTrustBalance ?? _matterSummary?.TrustBalance;
            set
            {
                PropertyChanging?.Invoke(this, new PropertyChangingEventArgs("MatterTotalTrustBalance"));
                _matterTotalTrustBalance = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("MatterTotalTrustBalance"));
            }
        }

        /// <summary>
        /// Identifies the current amount of full cleared trust balance held by the matter - will either be NULL, or the balance of trust funds available for the matter, at the time
        /// the matter was selected within the detail UI
        /// </summary>
        public decimal? ClearedTrustBalance
        {
            // An account-specific cleared balance overrides the summary's cleared figure only
            // while it is non-null.
            get => _accountSpecificClearedTrustBalance ?? _matterSummary?.ClearedTrustBalance;
            set
            {
                PropertyChanging?.Invoke(this, new PropertyChangingEventArgs("ClearedTrustBalance"));
                _accountSpecificClearedTrustBalance = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ClearedTrustBalance"));
            }
        }

        /// <summary>
        /// Identifies the acting person for the matter, where present - will either be NULL, or populated, based upon the
        /// selected invoice at the time the matter was selected within the detail UI
        /// </summary>
        public string ActingPerson => _invoice?.ActingPerson;

        /// <summary>
        /// Identifies the responsible person for the matter, where present - will either be NULL, or populated, based upon the
        /// selected invoice at the time the matter was selected within the detail UI
        /// </summary>
        public string ResponsiblePerson => _invoice?.ResponsiblePerson;
        /// <summary>
        /// Invoice this target relates to
        /// </summary>
        public FormattedInvoice Invoice
        {
            get => _invoice;
            set
            {
                _invoice = value;
                // Dereferences value, so assigning null throws a NullReferenceException. No change
                // notification is raised.
                _matter = _invoice.Matter;
            }
        }

        /// <summary>
        /// Matter this target relates to - note that this always returns a non-NULL value.  In the event that a target is an invoice,
        /// it will return the matter for the supplied invoice
        /// </summary>
        public FormattedMatter Matter
        {
            get => _matter;
            // A plain assignment with no notification. Setting Invoice or Disbursement later
            // overwrites this value.
            set => _matter = value;
        }

        /// <summary>
        /// Summary object for this matter - this has particular relevance for matter level trust targets
        /// </summary>
        public UIMatterAccountSummary MatterSummary
        {
            get => _matterSummary;
            set
            {
                // A summary for a different matter than the invoice is ignored silently. When an
                // invoice exists, a null summary is also rejected, because null never equals the
                // invoice's MatterID.
                if (_invoice != null && _invoice.MatterID != value?.MatterID)
                {
                    return;
                }

                _matterSummary = value;
                // Raised for all properties because the trust figures and MatterID read through
                // the summary.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }

        /// <summary>
        /// Amount selected as being the amount to pay in allocate trust to office - note that if a balance of trust amount is not set,
        /// and this is an invoice target, the invoice default amount is used
        /// </summary>
        public decimal? AmountToPay
        {
            get
            {
                // Only invoice targets fall back to the invoice's own AmountToPay while no
                // explicit amount is set. Other target types return null until set.
                if (!_amountToPay.HasValue && TargetType == AllocationTargetTypes.Invoice)
                {
                    return _invoice?.AmountToPay;
                }
                return _amountToPay;
            }
            set
            {
                // The events are raised only on an actual change, so rebinding the same value does
                // not cause grid edit churn.
                if (_amountToPay != value)
                {
                    PropertyChanging?.Invoke(this, new PropertyChangingEventArgs("AmountToPay"));
                    _amountToPay = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("AmountToPay"));
                }
            }
        }

        /// <summary>
        /// Displayname of this target UI
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Checks for the invoice object rather than TargetType, so any target holding an
                // invoice displays as an invoice.
                if (Invoice != null)
                {
                    return "Invoice " + InvoiceNumber;
                }
                // Disbursement targets also show as "Matter", using the disbursement's matter
                // name.
                return "Matter " + MatterDisplayName;
            }
        }

        /// <summary>
        /// Matter ID that this target UI is associated with
        /// </summary>
        public long? MatterID => _matterSummary == null ? null : new long?(_matterSummary.MatterID);

        #endregion

        #region IEditableObject Members

        /// <summary>
        /// The edit methods are no-ops, so CancelEdit from a grid does not roll back AmountToPay or
        /// the trust balances.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
        }

        void IEditableObject.EndEdit()
        {
        }

        void IEditableObject.CancelEdit()
        {
        }
        #endregion
    }
}
