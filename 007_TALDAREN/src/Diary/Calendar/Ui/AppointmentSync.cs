/*
 * Imports appointments from the first Outlook calendar into one SchedulerStorage that is kept on
 * the SycnhedAppointments singleton and shared across runs. Run creates that storage on first use
 * and gives it a custom field holding each appointment's Outlook entry ID. It then hands the
 * storage to an OutlookImportSynchronizer that uses that field as the foreign ID. Synchronization
 * events are routed to the handlers below, and any exception thrown during a run is logged rather
 * than rethrown.
 */
using System;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Exchange;
using DevExpress.XtraScheduler.Outlook;
using CMS.Business.Util;
using CMS.Util;

namespace CMS.Diary.Calendar.Ui
{
    class SycnhedAppointments
    {
        public SchedulerStorage Storage { get; set; }

        private SycnhedAppointments()
        {
        }

        private static SycnhedAppointments _instance;
        /// <summary>
        /// Created lazily on first access. Because there is a single instance, a storage assigned
        /// by one Run is reused by every later Run.
        /// </summary>
        public static SycnhedAppointments Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SycnhedAppointments();
                }
                return _instance;
            }
        }
        
    }

    class AppointmentSync
    {
        public void Run()
        {
            try
            {
                // The storage and its field mapping are created only once, so the mapping is never
                // registered twice.
                if(SycnhedAppointments.Instance.Storage == null)
                {
                    SycnhedAppointments.Instance.Storage = new SchedulerStorage();
                    // The mapping must exist before Synchronize runs, because the synchronizer
                    // stores each Outlook entry ID in this field.
                    SycnhedAppointments.Instance.Storage.Appointments.CustomFieldMappings.Add(
                    new AppointmentCustomFieldMapping("OutlookEntryID", "OutlookEntryID", DevExpress.XtraScheduler.FieldValueType.String));
                }

                string[] paths = OutlookExchangeHelper.GetOutlookCalendarPaths();
                OutlookImportSynchronizer sync = new OutlookImportSynchronizer(SycnhedAppointments.Instance.Storage);
                // If no calendar path is returned, indexing the first element throws, and the
                // catch below logs the exception.
                sync.CalendarFolderName = paths[0];
                sync.ForeignIdFieldName = "OutlookEntryID";

                // Handlers are attached before Synchronize so they receive its events. Each Run
                // builds a new synchronizer, so subscriptions do not pile up on one object.
                sync.AppointmentSynchronizing += OnAptSyncing;
                sync.AppointmentSynchronized += OnAptSynced;
                sync.OnException += OnSyncException;
                sync.Synchronize();
                for(int i=0; i<SycnhedAppointments.Instance.Storage.Appointments.Count; i++)
                {
                    Appointment apt = SycnhedAppointments.Instance.Storage.Appointments[i];
                    string entryId = apt.CustomFields["OutlookEntryID"] as String;
                }
            }
            catch(Exception ex)
            {
                // Failures from storage setup, path lookup or synchronization all end here and are
                // only logged.
                CMSLogger.Logger.Error(ex);
            }
        }

        private void OnSyncException(object sender, ExchangeExceptionEventArgs e)
        {

        }

        private void OnAptSyncing(object sender, AppointmentSynchronizingEventArgs e)
        {
            Appointment apt = e.Appointment;
            SynchronizeOperation op = e.Operation;
            switch(e.Operation)
            {
                case SynchronizeOperation.Create:
                    break;
                case SynchronizeOperation.Replace:
                    break;
                case SynchronizeOperation.Delete:
                    break;
            }
        }

        private void OnAptSynced(object sender, AppointmentSynchronizedEventArgs e)
        {
            Appointment apt = e.Appointment;
        }
    }
}
