/*
 * Holds a log record for diary sync and an Outlook sync helper that reads its switches and folder
 * settings from configuration. The helper's constructor resolves three named sessions and opens
 * the Outlook MAPI namespace with a silent logon. Only after that does it resolve the configured
 * task and appointment folder entry IDs to folders, because folder lookup goes through that
 * namespace. Either folder is null when its lookup throws. The sync switches read boolean settings
 * that count as false when absent, and contact sync is always off.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

using CMS.Ui.Util;
using CMS.Ui.Forms;


//using interfaces and constants from Data_Entities
using CMS.Business.Diary;
using CMS.Business;
using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Business.Security;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Reminder;

using CMS.Security.Shared;
using DevExpress.Utils;
using CMS.Business.Security.Shared;


namespace CMS.Ui.Diary.Sync
{
    /// <summary>
    /// Record of one sync event: the item name, a message, the diary entity and the direction. Its
    /// properties are set only by the constructor.
    /// </summary>
    public class DiarySyncLogMessage
    {
        public DiarySyncLogMessage(string itemName, string message, DiaryEntity diaryEntity, DiarySyncDirection direction)
        {
            ItemName = itemName;
            Message = message;
            DiaryEntity = diaryEntity;
            SyncDirection = direction;
        }

        public string Message { get; private set; }
        public DiarySyncDirection SyncDirection { get; private set; }
        public string ItemName { get; private set; }
        public DiaryEntity DiaryEntity { get; private set; }
    }

    public class OutlookDiarySync
    {
        

        #region Config Keys

        /// <summary>
        /// Setting keys. Within this class only the tasks and appointments switches and the two
        /// folder entry-ID keys are read.
        /// </summary>
        public static string DIARY_SYNC_TASKTIME = "cms.diary.sync.tasktime";
        public static string DIARY_SYNC_INTERVAL = "cms.diary.sync.interval";
        public static string DIARY_SYNC_EVERY_VALUE = "cms.diary.sync.every.value";
        public static string DIARY_SYNC_TASKS = "cms.diary.sync.tasks";
        public static string DIARY_SYNC_APPOINTMENTS_FOLDER = "cms.diary.sync.appointments.folder";
        public static string DIARY_SYNC_APPOINTMENTS_FROM = "cms.diary.sync.appointments.from";
        public static string DIARY_SYNC_TASKS_FOLDER = "cms.diary.sync.tasks.folder";
        public static string DIARY_SYNC_APPOINTMENTS = "cms.diary.sync.appointments";
        private static string SYNC_DATE_KEY = "Evolve Sync Time";

        public static string DIARY_SYNC_SILENTLY = "cms.diary.sync.silently";
        public static string DIARY_SYNC_EVERY = "cms.diary.sync.every";
        public static string DIARY_SYNC_OE_TO_OUTLOOK = "cms.diary.sync.oetooutlook";
        public static string DIARY_SYNC_OUTLOOK_TO_OE = "cms.diary.sync.outlooktooe";

        #endregion

        #region Public properties

        public static bool SynchroniseAppointments
        {
            get { return GetBoolConfig(DIARY_SYNC_APPOINTMENTS); }
        }

        public static bool SynchroniseTasks
        {
            get { return GetBoolConfig(DIARY_SYNC_TASKS); }
        }

        /// <summary>
        /// Fixed at false, so contact sync stays off whatever the configuration says.
        /// </summary>
        public static bool SynchroniseContacts
        {
            get { return false; }
        }

        private static bool GetBoolConfig(string configKey)
        {
            // Passes false as the fallback, so a key that is missing or unset reads as switched
            // off.
            return CMS.Config.CMSConfigurationSettings.GetConfigBoolean(configKey, false);
        }

        #endregion

        public OutlookDiarySync()
        {
            // Sessions are resolved by name once per instance and kept for the instance's
            // lifetime.
            _reminderMgmtSession = SessionResolver.Resolve<ReminderMgmtSession>("ReminderMgmtSession");
            _syncSession = SessionResolver.Resolve<DiarySyncMgmtSession>("DiarySyncMgmtSession");
            _diarySession = SessionResolver.Resolve<CMS.Diary.Calendar.Shared.IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");

            Microsoft.Office.Interop.Outlook.Application outlookApplication = new Microsoft.Office.Interop.Outlook.ApplicationClass();

            // utilise the current active instance of Outlook
            oNS = outlookApplication.GetNamespace("mapi");

            // logon in silent and shared mode
            oNS.Logon(System.Reflection.Missing.Value, System.Reflection.Missing.Value, true, true);
            
            // The two lookups are independent: a bad tasks entry ID leaves tasksFolder null while
            // appFolder can still resolve.
            string entryid = CMS.Config.CMSConfigurationSettings.AppSettings[DIARY_SYNC_TASKS_FOLDER];
            this.tasksFolder = this.ResolveEntryIdToFolder(entryid);
            entryid = CMS.Config.CMSConfigurationSettings.AppSettings[DIARY_SYNC_APPOINTMENTS_FOLDER];
            this.appFolder = this.ResolveEntryIdToFolder(entryid);
        }

        /// <summary>
        /// Swallows any exception and returns null, so tasksFolder and appFolder must be
        /// null-checked before use. It depends on oNS being set first.
        /// </summary>
        private MAPIFolder ResolveEntryIdToFolder(string folderEntryId)
        {
            try
            {
                // No store ID is supplied, so the folder is looked up by its entry ID alone.
                object storeId = null;

                MAPIFolder folder = oNS.GetFolderFromID(folderEntryId, storeId);

                return folder;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
        #region Dispose

        public void Dispose() {
            // Quit is called only when objOutlook holds an instance.
            if (objOutlook != null)
            {
                objOutlook.Quit();
            }
        }
        #endregion

        #region Fields

        private ReminderMgmtSession _reminderMgmtSession = null;
        private DiarySyncMgmtSession _syncSession = null;
        private CMS.Diary.Calendar.Shared.IDiaryCalendarMgmtSession _diarySession = null;
        /// <summary>
        /// Set once in the constructor; null when the configured entry ID could not be resolved.
        /// </summary>
        MAPIFolder tasksFolder = null;
        MAPIFolder appFolder = null;
        MAPIFolder contactFolder = null;

        private Microsoft.Office.Interop.Outlook.Application objOutlook = null;
        private Microsoft.Office.Interop.Outlook.NameSpace oNS = null;

        #endregion

    }
}
