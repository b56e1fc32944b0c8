/*
 * Wraps one matter's invoice for a billing run: the draft (prototype) invoice, the finalized
 * invoice and the report, exposed as an item that a distribution step can send. Setting
 * FinalizedInvoice rewrites the DistributionArgs dictionary, so AccountingMatter must be assigned
 * first. Two status values, one for invoice creation and one for distribution, feed a single
 * displayed ProcessingStatus. A failure in either records a property error through the
 * IDataErrorInfo members. Change notifications pass through NotifyPropertyChanged, which clears
 * the named property's error and, when a synchronization context is known, delivers the event
 * synchronously on that context.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.SmartClient.Infrastructure.Module.Constants;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using DistributionItemArgKey = LANBEREX.SmartClient.Infrastructure.Interface.Constants.DistributionItemArgKey;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class MatterInvoiceAggregate : IDistributableItem, INotifyPropertyChanged, IDataErrorInfo
    {
        #region Private Members
        private InvoiceProcessStatusTypes invoiceProcessStatus;
        private FormattedInvoice prototypeInvoice;
        /// <summary>
        /// Captured at construction so that events raised from worker threads are delivered through
        /// the creating thread's context; when it is null, each notification tries
        /// SynchronizationContext.Current again.
        /// </summary>
        private SynchronizationContext syncContext;
        private UIMatterAccountSummary _matterAccountSummary;
        private FormattedInvoice _finalizedInvoice;
        private decimal? _pendingFees;
        private DistributionOptions _distroOptions;
        /// <summary>
        /// Read by ProcessingStatusDetails and handed out unwrapped through Exceptions, so callers
        /// record failures by adding to that list directly.
        /// </summary>
        private List<Exception> _exceptions = new List<Exception>();
        /// <summary>
        /// AddCompositeMatterID keeps this list free of duplicates, and callers only ever see
        /// copies of it through GetCompositeMatterIDs.
        /// </summary>
        private List<long> _compositeMatterIds = new List<long>();
        private string _distroStatusMessage;
        private DistributionProcessStatus _distroProcessStatus;
        /// <summary>
        /// Rebuilt each time FinalizedInvoice changes, using keys from DistributionItemArgKey.
        /// </summary>
        private IDictionary<string, object> _distributionArgs = new Dictionary<string, object>();
        #endregion

        public MatterInvoiceAggregate()
        {
            this.syncContext = System.Threading.SynchronizationContext.Current;
            // DistributionOptions receives this instance and is created only here, so the
            // DistributionOptions property always returns the same object.
            _distroOptions = new DistributionOptions(this);
        }

        #region Public properties

        public FormattedMatter AccountingMatter { get; set; }

        public UIMatterAccountSummary MatterAccountSummary
        {
            get
            {
                return this._matterAccountSummary;
            }
            set
            {
                // The change is raised only when the new value differs by the != operator, so
                // assigning the same summary twice raises nothing.
                if ((this._matterAccountSummary != value))
                {
                    this._matterAccountSummary = value;
                    this.NotifyPropertyChanged("MatterAccountSummary");
                }
            }
        }

        public IInvoiceReport Report { get; set; }
        public Guid InvoiceTemplateID { get; set; }
        public ReportContext ReportContext { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? BillingPeriodStart { get; set; }
        public DateTime? BillingPeriodEnd { get; set; }
        public bool CreateBlankInvoice { get; set; }
        public bool CreateDisbursementOnlyInvoice { get; set; }
        public long? InvoiceGroupDiscountID { get; set; }

        public FormattedInvoice PrototypeInvoice
        {
            get
            {
                return prototypeInvoice;
            }
            set
            {
                if (prototypeInvoice != value)
                {
                    prototypeInvoice = value;
                    NotifyPropertyChanged(nameof(PrototypeInvoice));
                }
            }
        }
        /// <summary>
        /// Adding an ID that is already present leaves the list unchanged, so adding 5 twice and
        /// then removing 5 once leaves no 5; removing an absent ID does nothing.
        /// </summary>
        public void AddCompositeMatterID(long matterId)
        {
            if (!_compositeMatterIds.Contains(matterId))
            {
                _compositeMatterIds.Add(matterId);
            }
        }

        public void RemoveCompositeMatterID(long matterId) => _compositeMatterIds.Remove(matterId);

        /// <summary>
        /// ToList returns a new list, so changes made by the caller do not alter the stored IDs.
        /// </summary>
        public IList<long> GetCompositeMatterIDs() => _compositeMatterIds.ToList();

        public FormattedInvoice FinalizedInvoice
        {
            get
            {
                return _finalizedInvoice;
            }
            set
            {
                if (_finalizedInvoice != value)
                {
                    _finalizedInvoice = value;
                    // Both branches read AccountingMatter.MatterID, so assigning an invoice before
                    // AccountingMatter is set throws a NullReferenceException.
                    if (value == null)
                    {
                        // With no finalized invoice, a fresh GUID string serves as the title. The
                        // client ID entry comes out null because the field has already been
                        // cleared. The e-mail address entry is removed.
                        DistributionArgs[DistributionItemArgKey.DistributableTitle] = Guid.NewGuid().ToString();
                        DistributionArgs[DistributionItemArgKey.DistributableItemType] = DistributionItemType.Invoice;
                        DistributionArgs[DistributionItemArgKey.MatterID] = AccountingMatter.MatterID;
                        DistributionArgs[DistributionItemArgKey.ClientID] = _finalizedInvoice?.Client?.ClientID;
                        DistributionArgs[DistributionItemArgKey.Function] = SMTPConfig.Functions.DistributeInvoice;
                        DistributionArgs.Remove(DistributionItemArgKey.EmailAddress);
                    }
                    else
                    {
                        // For a display name "Smith Estate" and a null invoice number, the title
                        // becomes "Smith Estate-Invoice[Draft]"; with number "1042" it becomes
                        // "Smith Estate-Invoice[1042]".
                        DistributionArgs[DistributionItemArgKey.DistributableTitle] = $"{MatterDisplayName}-Invoice[{(value.InvoiceNumber ?? "Draft")}]";
                        DistributionArgs[DistributionItemArgKey.DistributableItemType] = DistributionItemType.Invoice;
                        DistributionArgs[DistributionItemArgKey.MatterID] = AccountingMatter.MatterID;
                        // value.Client must be set here, since the client ID is read without a
                        // null check.
                        DistributionArgs[DistributionItemArgKey.ClientID] = _finalizedInvoice.Client.ClientID;
                        DistributionArgs[DistributionItemArgKey.EmailAddress] = _finalizedInvoice.BillingEmail;
                        // For matter number 77 and invoice number 1042, the summary reads "[Matter
                        // 77] Invoice 1042 (details)", where details is AccountingMatter.Details.
                        DistributionArgs[DistributionItemArgKey.DistributableItemSummary] = $"[Matter {AccountingMatter.MatterNumber}] {(value.InvoiceNumber == null ? "Draft Invoice" : "Invoice " + value.InvoiceNumber)} ({MatterDetails})";
                        DistributionArgs[DistributionItemArgKey.Function] = SMTPConfig.Functions.DistributeInvoice;
                    }                    
                    NotifyPropertyChanged(nameof(FinalizedInvoice));
                    // BillingEmail is derived from FinalizedInvoice first, so bindings to it need
                    // their own notice.
                    NotifyPropertyChanged(nameof(BillingEmail));
                }
            }
        }

        public bool IsFullInvoiceLoaded { get; set; }
        public string MatterDisplayName => AccountingMatter.DisplayName;
        public string MatterDetails => AccountingMatter.Details;

        public string InvoiceDisplayName
            => FinalizedInvoice == null ? "Draft Invoice" : "Invoice " + FinalizedInvoice.InvoiceNumber;

        public decimal? PendingFees
        {
            get
            {
                // Once an invoice is finalized this returns null. Before that, a value set through
                // the setter wins over the prototype's: setter 250 and prototype 300 give 250,
                // while a null setter value gives 300.
                return FinalizedInvoice == null
                        ? _pendingFees ?? PrototypeInvoice?.PendingFees
                        : null;
            }
            set
            {
                _pendingFees = value;
            }
        }

        public string BillingEmail =>
            (FinalizedInvoice ?? PrototypeInvoice)?.BillingEmail;

        public decimal? InvoiceTotal =>
            (FinalizedInvoice ?? PrototypeInvoice)?.TotalAmount;

        #endregion
        #region IDistributable Members

        public virtual string ProcessingStatus
        {
            get
            {
                // While the item still waits for distribution, the invoice creation step is shown
                // instead; the displayed name switches to the distribution state once distribution
                // moves past pending.
                if (DistributionProcessStatus == Infrastructure.Interface.Constants.DistributionProcessStatus.PendingDistribution)
                {
                    return EnumUtils.GetDisplayName(InvoiceProcessStatus);
                }
                return EnumUtils.GetDisplayName(DistributionProcessStatus);
            }
        }

        /// <summary>
        /// A status message hides the exception list. With no message and exceptions "Timeout" and
        /// "Bad address", this yields "Timeout; Bad address"; with no exceptions it yields an empty
        /// string.
        /// </summary>
        public virtual string ProcessingStatusDetails => StatusMessage ?? string.Join("; ", Exceptions.Select(ex => ex.Message).ToArray());

        public virtual InvoiceProcessStatusTypes InvoiceProcessStatus
        {
            get
            {
                return invoiceProcessStatus;
            }
            set
            {
                // Unlike DistributionProcessStatus, this setter raises its notifications and
                // reruns the error check even when the value is unchanged.
                invoiceProcessStatus = value;
                NotifyPropertyChanged(nameof(InvoiceProcessStatus));
                NotifyPropertyChanged(nameof(ProcessingStatus));
                OnProcessingStatusChanged();
            }
        }

        public DistributionOptions DistributionOptions => _distroOptions;

        public virtual Infrastructure.Interface.Constants.DistributionProcessStatus DistributionProcessStatus
        {
            get => _distroProcessStatus;
            set
            {
                if (_distroProcessStatus != value)
                {
                    _distroProcessStatus = value;
                    // Raises the status changes, then refreshes the error state and details.
                    NotifyPropertyChanged(nameof(DistributionProcessStatus));
                    NotifyPropertyChanged(nameof(ProcessingStatus));
                    OnProcessingStatusChanged();
                }
            }
        }

        public string StatusMessage
        {
            get => _distroStatusMessage;
            set
            {                
                _distroStatusMessage = value;
                // Only the details change is raised here. A ProcessingStatus error set earlier
                // keeps its old text until a status setter runs OnProcessingStatusChanged again.
                NotifyPropertyChanged(nameof(ProcessingStatusDetails));
            }
        }

        public virtual object Distributable
        {
            get
            {
                return Report;
            }
            set
            {
                // Distributable always mirrors Report, so assign Report to change what is
                // distributed.
                throw new InvalidOperationException("The implementation of this property is read-only.");
            }
        }

        public IDictionary<string, object> DistributionArgs => _distributionArgs;

        private void OnProcessingStatusChanged()
        {
            // This must run after the ProcessingStatus notification. NotifyPropertyChanged clears
            // that property's error when there are subscribers, so an error set before the
            // notification would be wiped at once.
            if (InvoiceProcessStatus == InvoiceProcessStatusTypes.CreateFailed || DistributionProcessStatus == Infrastructure.Interface.Constants.DistributionProcessStatus.Failed)
            {
                SetPropertyError(nameof(ProcessingStatus), ProcessingStatusDetails);
            }
            else
            {
                ClearPropertyError(nameof(ProcessingStatus));
            }
            NotifyPropertyChanged(nameof(this.ProcessingStatusDetails));            
        }

        public IList<Exception> Exceptions => _exceptions;        

        #endregion

        public override string ToString()
        {
            // The two names are joined with no separator: "Invoice 1042" and "Smith Estate" give
            // "Invoice 1042Smith Estate". AccountingMatter must be set.
            return InvoiceDisplayName + AccountingMatter.DisplayName;
        }

        #region IDataErrorInfo Members

        public void SetEntityError(string message)
        {
            entityError = message;
            // NotifyChanged raises PropertyChanged with a null name, which data binding treats as
            // a change to every property, so the new Error value is re-read.
            this.NotifyChanged();
        }

        public void ClearErrors()
        {
            entityError = null;
            // Clears the entity error and every property error but raises no notification, so
            // bound views refresh only on their next change event.
            if (propertyErrors == null) return;
            lock (propertyErrors)
            {
                propertyErrors.Clear();
            }
        }

        public void SetPropertyError(string propertyName, string description)
        {            
            // propertyErrors is created on first use; until then clear and lookup calls do
            // nothing.
            if (propertyErrors == null) Interlocked.CompareExchange(ref propertyErrors, new Dictionary<string, string>(), null);
            // The dictionary itself is the lock object, shared with the indexer and the clear
            // methods. The compare-exchange above makes racing first callers all lock the same
            // instance.
            lock (propertyErrors)
            {
                propertyErrors[propertyName] = description;
            }
        }

        public void ClearPropertyError(string propertyName)
        {
            // A null or empty name returns early, which keeps NotifyChanged's null-name
            // notification from touching the dictionary.
            if (string.IsNullOrEmpty(propertyName)) return;
            if (propertyErrors == null) return;
            lock (propertyErrors)
            {
                if (propertyErrors.ContainsKey(propertyName))
                {
                    propertyErrors.Remove(propertyName);
                }
            }
        }

        #endregion

        #region IDataErrorInfo Members

        private string entityError;
        string IDataErrorInfo.Error => entityError;
        public bool IsPrepInitiated { get; set; }
        public bool InPlaceEdit { get; set; }
        private IDictionary<string, string> propertyErrors;
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                // No dictionary yet means no error was ever set, so every property reads as valid.
                if (propertyErrors == null) return null;
                lock (propertyErrors)
                {
                    return propertyErrors.ContainsKey(propertyName) ? propertyErrors[propertyName] : null;
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        private bool notifyingPropertyChanged = false;
        private bool notifyingPropertyChanging = false;

        protected void NotifyPropertyChanging(string propertyName)
        {
            // The flag drops nested calls: if a PropertyChanging handler causes another
            // PropertyChanging on this object, that inner event is not raised.
            if (!notifyingPropertyChanging)
            {
                this.notifyingPropertyChanging = true;
                try
                {
                    if (PropertyChanging != null)
                    {
                        syncContext = syncContext ?? SynchronizationContext.Current;
                        if (syncContext != null)
                        {
                            // Send blocks until the handler has run on the captured context, so
                            // the caller continues only after listeners have seen the event.
                            syncContext.Send((a) => { PropertyChanging(this, new PropertyChangingEventArgs(propertyName)); }, null);
                        }
                        else
                        {
                            PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
                        }
                    }
                }
                finally
                {
                    notifyingPropertyChanging = false;
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        protected void NotifyPropertyChanged(string propertyName)
        {            
            // Re-entrant calls are dropped, so a PropertyChanged handler that sets another
            // property on this object does not produce that property's notification. The finally
            // block resets the flag even if a handler throws.
            if (!notifyingPropertyChanged)
            {
                this.notifyingPropertyChanged = true;
                try
                {
                    if (PropertyChanged != null)
                    {
                        // A change notification clears the property's error only when someone is
                        // subscribed; with no subscribers, errors stay.
                        ClearPropertyError(propertyName);

                        // A context missing at construction is looked up again here and kept once
                        // found.
                        syncContext = syncContext ?? SynchronizationContext.Current;
                        if (syncContext != null)
                        {
                            syncContext.Send((a) => { PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }, null);
                        }
                        else
                        {
                            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                        }
                    }
                }
                finally
                {
                    notifyingPropertyChanged = false;
                }
            }
        }

        public void NotifyChanged()
        {
            this.NotifyPropertyChanged(null);
        }

        #endregion

    }
}
