// Stand-in for DevExpress (DevExpress.XtraScheduler.Exchange): importing appointments from an Outlook
// calendar. Outlook is a host that is not here: Synchronize raises OnException with the error a machine
// without Outlook gives (class not registered), and throws it.
using System;
using System.Runtime.InteropServices;

namespace DevExpress.XtraScheduler.Exchange
{
    public enum SynchronizeOperation { Create, Replace, Delete }

    public class AppointmentSynchronizingEventArgs : EventArgs
    {
        public AppointmentSynchronizingEventArgs(Appointment appointment, SynchronizeOperation operation) { Appointment = appointment; Operation = operation; }
        public Appointment Appointment { get; private set; }
        public SynchronizeOperation Operation { get; set; }
    }

    public class AppointmentSynchronizedEventArgs : EventArgs
    {
        public AppointmentSynchronizedEventArgs(Appointment appointment) { Appointment = appointment; }
        public Appointment Appointment { get; private set; }
    }

    public class ExchangeExceptionEventArgs : EventArgs
    {
        public ExchangeExceptionEventArgs(Exception originalException) { OriginalException = originalException; }
        public Exception OriginalException { get; private set; }
    }

    public delegate void AppointmentSynchronizingEventHandler(object sender, AppointmentSynchronizingEventArgs e);
    public delegate void AppointmentSynchronizedEventHandler(object sender, AppointmentSynchronizedEventArgs e);
    public delegate void ExchangeExceptionEventHandler(object sender, ExchangeExceptionEventArgs e);

    public class OutlookImportSynchronizer
    {
        readonly SchedulerStorage storage;

        public OutlookImportSynchronizer(SchedulerStorage storage) { this.storage = storage; }

        public string CalendarFolderName { get; set; }
        /// <summary>The custom field that holds each imported appointment's Outlook entry id.</summary>
        public string ForeignIdFieldName { get; set; }

        public event AppointmentSynchronizingEventHandler AppointmentSynchronizing;
        public event AppointmentSynchronizedEventHandler AppointmentSynchronized;
        public event ExchangeExceptionEventHandler OnException;

        public void Synchronize()
        {
            var error = new COMException("Outlook is not available on this machine (class not registered).", unchecked((int)0x80040154));
            OnException?.Invoke(this, new ExchangeExceptionEventArgs(error));
            throw error;
        }
    }
}
