/*
 * Edits a reconciliation adjustment through a decorator that raises change notifications around
 * each write to the inner record. Debit and Credit give two column views of one Amount, chosen by
 * IsDebit. TargetAccount keeps the selected FormattedAccount locally and writes only its ID to the
 * inner record. Lodgement prefers a pending LodgementUpdate. Otherwise it fetches the lodgement by
 * ID through the accounting and translator services taken from the WorkItem, then caches it.
 */
using System;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    [DataContract]
    public class UIReconciliationAdjustment : Decorator<global::LANBEREX.WebService.ServiceContracts.DataTypes.ReconciliationAdjustment>
    {
        /// <summary>
        /// Only kept locally; the inner record stores just TargetAccountID.
        /// </summary>
        private FormattedAccount _account;
        private IAccountingService _accountingSvc;
        private IEntityTranslatorService _translatorSvc;
        /// <summary>
        /// A lazily loaded cache that is filled at most once for the life of this object.
        /// </summary>
        private LANBEREX.Infrastructure.Domain.Lodgement _lodgement;

        /// <summary>
        /// Starts from a new, empty inner adjustment.
        /// </summary>
        public UIReconciliationAdjustment(WorkItem workItem)
            : this(new WebService.ServiceContracts.DataTypes.ReconciliationAdjustment(), workItem)
        { }

        public UIReconciliationAdjustment(WebService.ServiceContracts.DataTypes.ReconciliationAdjustment inner, WorkItem workItem)
            : base(inner)
        {
            // workItem must be non-null and able to provide both services, or construction fails.
            _accountingSvc = workItem.Services.Get<IAccountingService>();
            _translatorSvc = workItem.Services.Get<IEntityTranslatorService>();
        }

        [DataMember]
        public ReconciliationAdjustmentType AdjustmentType
        {
            get
            {
                return base.Inner.AdjustmentType;
            }

            set
            {
                // The changing and changed notifications fire even when the value is the same;
                // only the inner write is skipped.
                NotifyPropertyChanging("AdjustmentType");

                if (base.Inner.AdjustmentType != value)
                {
                    base.Inner.AdjustmentType = value;

                    if (value == ReconciliationAdjustmentType.Unallocated)
                    {
                        // Only the ID is cleared; _account keeps any FormattedAccount set earlier,
                        // so TargetAccount can still return it.
                        TargetAccountID = null;
                    }
                }

                NotifyPropertyChanged("AdjustmentType");
            }
        }

        public DateTime TransactionDate
        {
            get
            {
                return base.Inner.TransactionDate;
            }

            set
            {
                NotifyPropertyChanging("TransactionDate");

                // Example: a date with time 00:00:00 entered at 14:30:12 is stored at 14:30:12 on
                // that date. Any non-zero time, even one second, is kept as given.
                if (value.TimeOfDay == TimeSpan.Zero)
                {
                    // If the time of day is 00:00:00 we should add the time to it so it adds an element of sorting to transactions as they are entered
                    value = value.Add(DateTime.Now.TimeOfDay);
                }

                base.Inner.TransactionDate = value;
                NotifyPropertyChanged("TransactionDate");
            }
        }

        public bool IsDebit
        {
            get
            {
                return base.Inner.IsDebit;
            }

            set
            {
                NotifyPropertyChanging("IsDebit");
                base.Inner.IsDebit = value;
                NotifyPropertyChanged("IsDebit");
            }
        }

        public decimal Amount
        {
            get
            {
                return base.Inner.Amount;
            }

            set
            {
                NotifyPropertyChanging("Amount");
                base.Inner.Amount = value;
                NotifyPropertyChanged("Amount");
            }
        }

        public decimal? Debit
        {
            get
            {
                // Debit and Credit show Amount in one column and null in the other, depending on
                // IsDebit.
                return base.Inner.IsDebit ? Amount : null;
            }

            set
            {
                NotifyPropertyChanging("Debit");
                // IsDebit is written on Inner directly, so no IsDebit notification is raised.
                // Amount goes through its property and raises its own events.
                base.Inner.IsDebit = true;
                // A null value keeps the current amount and just moves it to this column. Example:
                // a credit of 50 given Debit = null becomes a debit of 50.
                Amount = value ?? Amount;
                NotifyPropertyChanged("Debit");
            }
        }

        public decimal? Credit
        {
            get
            {
                return base.Inner.IsDebit ? null : Amount;
            }

            set
            {
                NotifyPropertyChanging("Credit");
                // Mirrors Debit: marks the entry as a credit, and null keeps the existing amount.
                base.Inner.IsDebit = false;
                Amount = value ?? Amount;
                NotifyPropertyChanged("Credit");
            }
        }

        public FormattedAccount TargetAccount
        {
            get
            {
                return _account;
            }

            set
            {
                NotifyPropertyChanging("TargetAccount");
                _account = value;
                // Goes through the TargetAccountID property so its own notifications fire; a null
                // account clears the ID.
                TargetAccountID = value != null ? value.AccountID : null;
                NotifyPropertyChanged("TargetAccount");
            }
        }
        
        public long? TargetAccountID
        {
            get
            {
                return base.Inner.TargetAccountID;
            }

            set
            {
                NotifyPropertyChanging("TargetAccountID");
                base.Inner.TargetAccountID = value;
                NotifyPropertyChanged("TargetAccountID");
            }
        }

        public long? UnallocatedEntryID
        {
            get
            {
                return base.Inner.UnallocatedEntryID;
            }
        }

        public string Description
        {
            get
            {
                return base.Inner.Description;
            }

            set
            {
                NotifyPropertyChanging("Description");
                base.Inner.Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        public Lodgement Lodgement
        {
            get
            {
                // A pending update's lodgement takes precedence over the stored LodgementID.
                if (LodgementUpdate?.Lodgement != null)
                {
                    return LodgementUpdate.Lodgement;
                }

                if (_lodgement == null)
                {
                    if (base.Inner.LodgementID.HasValue)
                    {
                        // Fetches only when LodgementID has a value, then caches the result. First
                        // throws InvalidOperationException if the service returns nothing. Later
                        // changes to LodgementID do not refresh the cache.
                        _lodgement = _accountingSvc.GetLodgements(new long[] { base.Inner.LodgementID.Value }).Select(l => _translatorSvc.Translate<Lodgement>(l)).First();
                    }
                }

                return _lodgement;
            }
        }

        public LANBEREX.Accounting.Interface.DataTypes.LodgementUpdate LodgementUpdate
        {
            get
            {
                return base.Inner.LodgementUpdate;
            }

            set
            {
                NotifyPropertyChanging("LodgementUpdate");
                base.Inner.LodgementUpdate = value;
                NotifyPropertyChanged("LodgementUpdate");
            }
        }
    }
}
