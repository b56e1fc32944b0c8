/*
 * Obsolete settings object for distributing one item. It raises property changing and changed
 * events and reports validation errors through IDataErrorInfo. Events are raised through the
 * SynchronizationContext captured when the object is built, so handlers run on that context.
 * Property errors sit in a dictionary that each accessor locks on and that every member checks for
 * null first.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;

using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using System.Threading;
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using System.Collections.Concurrent;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    [Obsolete("Use IDistributionItem.DistributionArgs instead")]
    public class DistributionOptions : IDataErrorInfo, INotifyPropertyChanged, INotifyPropertyChanging
    {
        private IList<System.Exception> exceptions = new List<System.Exception>();

        private IDistributableItem _item;
        private DistributionProcessStatus _DistributionProcessStatus;
        private string _PDFSavePath;
        private string _Printer;
        private PrinterSettings _printerSettings;
        private string _EmailFrom;
        private string _EmailTo;
        private string _EmailCc;
        private string _EmailBcc;
        private object _Distributable;
        private string _DistributableTitle;

        /// <summary>
        /// Captured in the constructor. It is null when the object is built on a thread with no
        /// context, and then events fire directly on the calling thread.
        /// </summary>
        private SynchronizationContext syncContext;

        private string entityError;
        private IDictionary<string, string> propertyErrors;

        public DistributionOptions(IDistributableItem item)
        {
            this.syncContext = SynchronizationContext.Current;
            this._item = item;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Uses Send rather than Post, so the caller blocks until the handlers have run on the
        /// captured context.
        /// </summary>
        protected void NotifyPropertyChanging(string propertyName)
        {
            if (PropertyChanging == null)
                return;

            if (this.syncContext != null)
            {
                this.syncContext.Send((c) => PropertyChanging(this, new PropertyChangingEventArgs(propertyName)), null);
            }
            else
                PropertyChanging(this, new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Same dispatch as NotifyPropertyChanging, but raises PropertyChanged.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            if (this.syncContext != null)
            {
                this.syncContext.Send(
                    (c) => PropertyChanged(this, new PropertyChangedEventArgs(propertyName)), null);
            }
            else
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clears the entity error even when the property error dictionary is null.
        /// </summary>
        public void ClearErrors()
        {
            this.entityError = null;
            if (this.propertyErrors == null)
                return;

            lock (this.propertyErrors)
                this.propertyErrors.Clear();
        }

        /// <summary>
        /// Adds or overwrites the description for the property, and does nothing while the
        /// dictionary is null.
        /// </summary>
        public void SetPropertyError(string propertyName, string description)
        {
            if (this.propertyErrors == null)
                return;

            lock (this.propertyErrors)
                this.propertyErrors[propertyName] = description;
        }


        /// <summary>
        /// Ignores null or empty names, and names that have no entry.
        /// </summary>
        public void ClearPropertyError(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return;

            if (this.propertyErrors == null)
                return;

            lock (this.propertyErrors)
            {
                if (this.propertyErrors.ContainsKey(propertyName))
                    this.propertyErrors.Remove(propertyName);
            }
        }

        /// <summary>
        /// Entity-level error, which is null when none is set.
        /// </summary>
        string IDataErrorInfo.Error
        {
            get { return this.entityError; }
        }

        /// <summary>
        /// Returns the stored description for the property, or null when there is none or the
        /// dictionary is null.
        /// </summary>
        string IDataErrorInfo.this[string propertyName]
        {
            get
            {
                if (this.propertyErrors == null)
                    return null;

                lock (this.propertyErrors)
                    return this.propertyErrors.ContainsKey(propertyName) ? this.propertyErrors[propertyName] : null;
            }
        }
    }
}
