/*
 * Gathers one client's matter and invoice summaries for display and for the distribution process.
 * It totals office-account figures across matters and splits invoice debt into aging buckets. Each
 * bucket is recomputed on every read, comparing invoice dates against the current clock and using
 * AgingPeriods or the defaults of 30, 60 and 90 days. As a distributable item it carries options,
 * arguments (including a billing email when one exists), exceptions and a status. Status changes
 * raise PropertyChanged, marshalled through SyncContext when one is set. Equality and hashing go
 * through the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using DevExpress.XtraTreeList.Data;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using System.Collections;
using System.ComponentModel;
using LANBEREX.SmartClient.Infrastructure.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using System.Threading;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class UIClientAccountSummary : IDistributableItem, INotifyPropertyChanged, INotifyPropertyChanging, IEditableObject
    {

        #region UIClientAccountSummary

        #region Constructors

        /// <summary>
        /// Both arrays are copied into new lists, so they must not be null, and later changes to
        /// the arrays do not reach this object. The email argument is read after Initialize,
        /// through the client's billing contact.
        /// </summary>
        public UIClientAccountSummary(FormattedClient formattedClient, FormattedInvoiceSummary[] invoiceSummaries, UIMatterAccountSummary[] matterSummaries)
        {
            this.formattedClient = formattedClient;
            this.invoiceSummaries = invoiceSummaries.ToList();
            this.matterSummaries = matterSummaries.ToList();
            Initialize();
            if (!string.IsNullOrWhiteSpace(this.BillingEmail))
            {
                this._distroArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EmailAddress"] = BillingEmail;
            }
        }

        /// <summary>
        /// Builds the summary from a service contract. Invoices start empty and the client is not
        /// set, so properties derived from the client return null. The email argument comes
        /// straight from the contract's client, which must be present.
        /// </summary>
        public UIClientAccountSummary(ClientAccountSummary inner)
        {
            ClientAccountSummary contract = inner;
            invoiceSummaries = new List<FormattedInvoiceSummary>();
            if(contract.MatterSummaries != null)
                matterSummaries = contract.MatterSummaries.Select(ms => new UIMatterAccountSummary(ms)).ToList();
            else
                matterSummaries = new List<UIMatterAccountSummary>();
            Initialize();
            if (!string.IsNullOrWhiteSpace(contract.Client.BillingEmail))
            {
                this._distroArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.EmailAddress"] = contract.Client.BillingEmail;
            }
        }

        private void Initialize()
        {
            // Both constructors call this, so the explicit DistributionOptions member is never
            // null.
            this._distroOptions = new DistributionOptions(this);
        }
        #endregion  

        #region Properties

        private FormattedClient formattedClient;
        public virtual FormattedClient Client
        {
            get { return formattedClient; }
            set { this.formattedClient = value; }
        }

        private List<UIMatterAccountSummary> matterSummaries;
        public virtual List<UIMatterAccountSummary> MatterSummaries
        {
            get { return matterSummaries; }
            set { matterSummaries = value; }
        }

        private List<FormattedInvoiceSummary> invoiceSummaries;
        public virtual List<FormattedInvoiceSummary> Invoices
        {
            get { return invoiceSummaries; }
            set { invoiceSummaries = value; }
        }

        public virtual string FullName
        {
            get
            {
                return (formattedClient == null) ? null : formattedClient.FullName;
            }
   
        }

        public virtual string SortName
        {
            get
            {
                if (this.formattedClient == null)
                    return null;
                return formattedClient.SortName;
            }
        }

        public virtual string BillingEmail
        {
            get
            {
                if (formattedClient == null)
                    return null;
                // When a client is set, its BillingContact must be non-null.
                return formattedClient.BillingContact.PrimaryEmail;
            }
        }

        public virtual FormattedClient FormattedClient
        {
            get { return formattedClient; }
        }

        /// <summary>
        /// Total Credits available on  this client account (credit balance is > 0)
        /// </summary>
        public virtual decimal OfficeAvailableCredits
        {
            get 
            { 
                // Sum skips null matter credits, and an empty list sums to zero.
                return MatterSummaries.Sum(ms=>ms.OfficeCredits).GetValueOrDefault();
            }
        }

        /// <summary>
        /// Total Amount of office account for the client including all the matters (Office account balance is debit/credit )
        /// </summary>
        public virtual decimal? OfficeLedgerBalance
        {
            get 
            { 
                // Sum skips null matter balances, so matters without an office balance add
                // nothing.
                return MatterSummaries.Sum(ms=>ms.OfficeBalance);
            }
        }

        /// <summary>
        /// Total amount owing on all the invoices for this client
        /// </summary>
        public virtual decimal TotalInvoicePayable
        {
            get
            {
                // Sums each invoice's payable amount. Invoices must not be null; it is empty after
                // the contract constructor.
                return Invoices.Sum(i => i.AmountPayable);
            }
        }

        /// <summary>
        /// The total outstanding debt on all the invoices for this client
        /// </summary>
        public virtual decimal OutstandingInvoiceBalance
        {
            get
            {
                // Every aging bucket below also sums this Balance figure, not the payable amount.
                return Invoices.Sum(i => i.Balance);
            }
        }
        /// <summary>
        /// Ascending day boundaries for the aging buckets. When the list is null or too short, each
        /// bucket falls back to its own 30/60/90 defaults independently.
        /// </summary>
        public IList<int> AgingPeriods { get; set; }
        public virtual decimal CurrentInvoiceDebt
        {
            get
            {
                // Current debt covers invoices dated on or after today minus the first boundary.
                // With a boundary of 30, an invoice exactly 30 days old counts here and not in the
                // next bucket.
                int firstPeriodEnd = 30;

                if(AgingPeriods != null && AgingPeriods.Count > 0)
                {
                    firstPeriodEnd = AgingPeriods[0];
                }
                var currInvoices = Invoices.Where(i => i.InvoiceDate.Date >= DateTime.Now.AddDays(-firstPeriodEnd).Date);
                return currInvoices.Sum(i => i.Balance);
            }
        }
        public virtual decimal OverThirtyDaysInvoiceDebt
        {
            get
            {
                int secondPeriodStart = 30;
                int secondPeriodEnd = 60;

                // Both boundaries come from AgingPeriods only when it has at least two values;
                // with a single value, both defaults apply. With {30, 60, 90}, an invoice 45 days
                // old falls in this bucket.
                if(AgingPeriods != null && AgingPeriods.Count > 1)
                {
                    secondPeriodStart = AgingPeriods[0];
                    secondPeriodEnd = AgingPeriods[1];
                }
                var currInvoices = Invoices.Where(i => i.InvoiceDate.Date < DateTime.Now.AddDays(-secondPeriodStart).Date && i.InvoiceDate.Date >= DateTime.Now.AddDays(-secondPeriodEnd).Date);
                return currInvoices.Sum(i => i.Balance);
            }
        }
        public virtual decimal OverSixtyDaysInvoiceDebt
        {
            get
            {
                int thirdPeriodStart = 60;
                int thirdPeriodEnd = 90;

                // Needs three boundaries; otherwise 60 and 90 are used, even when one or two
                // custom boundaries are given.
                if (AgingPeriods != null && AgingPeriods.Count > 2)
                {
                    thirdPeriodStart = AgingPeriods[1];
                    thirdPeriodEnd = AgingPeriods[2];
                }
                var currInvoices = Invoices.Where(i => i.InvoiceDate.Date < DateTime.Now.AddDays(-thirdPeriodStart).Date && i.InvoiceDate.Date >= DateTime.Now.AddDays(-thirdPeriodEnd).Date);
                return currInvoices.Sum(i => i.Balance);
            }
        }
        public virtual decimal OverNinetyDaysInvoiceDebt
        {
            get
            {
                int fourthPeriodStart = 90;

                if (AgingPeriods != null && AgingPeriods.Count > 2)
                {
                    fourthPeriodStart = AgingPeriods[2];
                }
                // Covers anything older than the last boundary, with no upper limit. With the
                // defaults, the four buckets split all invoices by date with no gaps or overlaps.
                var currInvoices = Invoices.Where(i => i.InvoiceDate.Date < DateTime.Now.AddDays(-fourthPeriodStart).Date);
                return currInvoices.Sum(i => i.Balance);
            }
        }

        #endregion // Properties

        #endregion // UIClientAccountSummary

        #region IDistributableItem

        /// <summary>
        /// An explicit interface member, reachable only through IDistributableItem; nothing in this
        /// class reads or sets it.
        /// </summary>
        object IDistributableItem.Distributable { get; set; }

        private DistributionProcessStatus _distributionProcessStatus;
        public DistributionProcessStatus DistributionProcessStatus
        {
            get { return _distributionProcessStatus; }
            set
            {
                // Raises PropertyChanged only when the status actually changes, unlike
                // StatusMessage, which raises it on every assignment.
                if (_distributionProcessStatus != value)
                {
                    _distributionProcessStatus = value;
                    NotifyPropertyChanged("DistributionProcessStatus");
                }
            }
        }

        private DistributionOptions _distroOptions;
        DistributionOptions IDistributableItem.DistributionOptions
        {
            get { return _distroOptions; }
        }

        /// <summary>
        /// Keyed by argument name; the constructors add the email entry only for a non-blank
        /// billing email.
        /// </summary>
        private Dictionary<string, object> _distroArgs = new Dictionary<string, object>();
        IDictionary<string, object> IDistributableItem.DistributionArgs
        {
            get { return _distroArgs; }
        }

        private List<Exception> _exceptions = new List<Exception>();
        /// <summary>
        /// Collects exceptions for the distribution process. The list starts empty, and this class
        /// never adds to it.
        /// </summary>
        IList<Exception> IDistributableItem.Exceptions
        {
            get { return _exceptions; }
        }

        /// <summary>
        /// The context used to raise property-change events; when it is null, events fire on
        /// whatever thread makes the change.
        /// </summary>
        public SynchronizationContext SyncContext { get; set; }

        private string _distroStatusMessage;
        public string StatusMessage
        {
            get { return _distroStatusMessage; }
            set
            {
                _distroStatusMessage = value;
                NotifyPropertyChanged("StatusMessage"); 
            }
        }

        #endregion // IDistributableItem

        #region Overrides

        public override bool Equals(object obj)
        {
            UIClientAccountSummary other = (UIClientAccountSummary)obj;

            if (other == null)
                return false;

            if (this.Client == null || other.Client == null)
                return false;

            // Defers to the client's own equality; summaries with no client never compare equal.
            return other.Client.Equals(this.Client);
        }

        public override int GetHashCode()
        {
            return this.Client.GetHashCode();
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        /// <summary>
        /// When SyncContext is set, Send runs the handler synchronously on that context, so a
        /// caller on a worker thread blocks until subscribers such as UI bindings have run.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                if (SyncContext == null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                    return;
                }
                SyncContext.Send(s =>
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                }, null);
            }
        }

        private void NotifyPropertyChanging(String propertyName)
        {
            if (PropertyChanging != null)
            {
                if (SyncContext == null)
                {
                    PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
                    return;
                }
                SyncContext.Send(s =>
                {
                    PropertyChanging(this, new PropertyChangingEventArgs(propertyName));

                }, null);
            }
        }

        #endregion

        #region IEditableObject
        void IEditableObject.BeginEdit()
        {

        }

        void IEditableObject.CancelEdit()
        {

        }

        void IEditableObject.EndEdit()
        {

        }
        #endregion
    }

}
