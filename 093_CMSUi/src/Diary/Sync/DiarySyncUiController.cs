/*
 * Moves task and appointment changes between the OE diary and Outlook folders in two phases.
 * First, CalculateOeChanges and CalculateOutlookChanges each build a list of DiaryChange objects;
 * then PerformSync commits both lists. Each of the three operations packs its arguments into an
 * object array. It either hands that array to a thread-pool worker while a modal progress window
 * blocks the caller, or runs the same worker inline when displayUi is false. Configuration
 * switches gate each direction and entity kind, and the constructor fixes the Outlook folders and
 * date windows once per instance. A commit saves the Outlook item first, then writes sync records
 * through the business adapter, and returns only the changes that survived both steps.
 */
using CMS.Business.Diary;
using CMS.Ui.OutlookApi;
using CMS.Config;
using System.Collections.Generic;
using System.Collections;
using System;
using System.Windows.Forms;
using CMS.Ui.Util;
using CMS.Business.Util;
using System.Threading;
using CMS.Business.Reminder;
using Microsoft.Office.Interop.Outlook;
using CMS.Business.DataDriven;
using CMS.Business.Notification;
using CMS.Business.Exceptions;
using CMS.Business.Contact;
using CMS.Ui.Notification;
using CMS.Diary.Calendar.Shared;
using Exception = System.Exception;

namespace CMS.Ui.Diary.Sync
{
    /// <summary>
    /// Folder and date settings are fixed at construction and take effect only in a new instance.
    /// The boolean switches are re-read from configuration on every call.
    /// </summary>
    public class DiarySyncUiController
    {
        /// <summary>
        /// Boolean switch read by GetBoolConfig. When it is false or absent, CalculateOeChanges
        /// returns an empty list at once.
        /// </summary>
        public static string DIARY_SYNC_OE_TO_OUTLOOK = "cms.diary.sync.oetooutlook";
        /// <summary>
        /// Boolean switch read by GetBoolConfig. When it is false or absent,
        /// CalculateOutlookChanges returns an empty list at once.
        /// </summary>
        public static string DIARY_SYNC_OUTLOOK_TO_OE = "cms.diary.sync.outlooktooe";
        public static string DIARY_SYNC_SILENTLY = "cms.diary.sync.silently";
        public static string DIARY_SYNC_EVERY = "cms.diary.sync.every";
        public static string DIARY_SYNC_EVERY_VALUE = "cms.diary.sync.every.value";

        /// <summary>
        /// Checked by both calculation workers before any appointment changes are gathered. It is
        /// also exposed through SynchroniseAppointments.
        /// </summary>
        public static string DIARY_SYNC_APPOINTMENTS = "cms.diary.sync.appointments";
        /// <summary>
        /// The folder keys hold Outlook entry IDs, one per entity kind. SetupFolders resolves them
        /// to MAPIFolder objects through the connector.
        /// </summary>
        public static string DIARY_SYNC_APPOINTMENTS_FOLDER = "cms.diary.sync.appointments.folder";
        /// <summary>
        /// Whole number of days before today's midnight where the appointment window starts. The
        /// constructor parses it and falls back to 5.
        /// </summary>
        public static string DIARY_SYNC_APPOINTMENTS_FROM = "cms.diary.sync.appointments.from";

        /// <summary>
        /// Checked by both calculation workers before any task changes are gathered.
        /// </summary>
        public static string DIARY_SYNC_TASKS = "cms.diary.sync.tasks";
        public static string DIARY_SYNC_TASKS_FOLDER = "cms.diary.sync.tasks.folder";

        /// <summary>
        /// In this class it is read only through SynchroniseContacts. Neither calculation worker
        /// consults it.
        /// </summary>
        public static string DIARY_SYNC_CONTACTS = "cms.diary.sync.contacts";
        public static string DIARY_SYNC_CONTACTS_FOLDER = "cms.diary.sync.contacts.folder";

        public static string DIARY_SYNC_TASKTIME = "cms.diary.sync.tasktime";
        public static string DIARY_SYNC_INTERVAL = "cms.diary.sync.interval";

        /// <summary>
        /// Injected connector, used to resolve folders, read Outlook status, and update or locate
        /// existing items. Creating and saving items uses separately constructed OutlookConnector
        /// objects.
        /// </summary>
        private IOutlookConnector outlookConnector;
        /// <summary>
        /// These three folders are resolved once in SetupFolders and are the target folders for
        /// newly generated items. tasksFolder and appointmentsFolder are also read for Outlook-side
        /// status. Modify and delete lookups ask the connector for its own folders instead.
        /// </summary>
        private MAPIFolder appointmentsFolder = null;
        private MAPIFolder tasksFolder = null;
        private MAPIFolder contactsFolder = null;
        /// <summary>
        /// Lower date bound for non-appointment queries against the OE side, taken from
        /// DateTimeUtil.YearBefore at construction.
        /// </summary>
        private DateTime standardStartTime;
        /// <summary>
        /// Lower date bound for appointments in both directions: midnight today minus the
        /// configured day count.
        /// </summary>
        private DateTime appointmentStartTime;
        /// <summary>
        /// Passed in by the caller. PerformSync sets and clears IsRunning on it to refuse
        /// overlapping runs.
        /// </summary>
        private DiarySynchState _synchState = null;

        public DiarySyncUiController(DiarySynchState synchState, IOutlookConnector connector)
        {
            _synchState = synchState;
            outlookConnector = connector;

            standardStartTime = DateTimeUtil.YearBefore(DateTime.Now);

            string month = CMSConfigurationSettings.AppSettings[DIARY_SYNC_APPOINTMENTS_FROM];
            // A missing key or non-numeric text makes int.Parse throw, the empty catch swallows
            // it, and 5 stays. For example, "14" gives today's midnight minus 14 days, and "abc"
            // gives today's midnight minus 5 days. A negative value such as "-3" parses and gives
            // a start three days after today's midnight.
            int i = 5;
            try
            {
                i = int.Parse(month);
            }
            catch (System.Exception) { }
            appointmentStartTime = DateTimeUtil.StartOfDay(DateTime.Now).Subtract(new TimeSpan(i, 0, 0, 0));

            // Runs last because it needs outlookConnector, which is assigned above.
            SetupFolders();
        }

        /// <summary>
        /// Reads the three folder entry IDs from configuration and resolves each through the
        /// connector. What an absent or unknown ID yields is decided by ResolveEntryIdToFolder.
        /// </summary>
        private void SetupFolders()
        {
            string appointmentFolderId = CMSConfigurationSettings.AppSettings[DIARY_SYNC_APPOINTMENTS_FOLDER];
            string taskFolderId = CMSConfigurationSettings.AppSettings[DIARY_SYNC_TASKS_FOLDER];
            string contactsFolderId = CMSConfigurationSettings.AppSettings[DIARY_SYNC_CONTACTS_FOLDER];

            appointmentsFolder = outlookConnector.ResolveEntryIdToFolder(appointmentFolderId);
            tasksFolder = outlookConnector.ResolveEntryIdToFolder(taskFolderId);
            contactsFolder = outlookConnector.ResolveEntryIdToFolder(contactsFolderId);
        }

        /// <summary>
        /// These static switches read configuration on each access, so they need no instance and
        /// always reflect the current settings. Each is false when its key is missing.
        /// </summary>
        public static bool SynchroniseTasks
        {
            get { return GetBoolConfig(DIARY_SYNC_TASKS); }
        }

        public static bool SynchroniseContacts
        {
            get { return GetBoolConfig(DIARY_SYNC_CONTACTS); }
        }

        public static bool SynchroniseAppointments
        {
            get { return GetBoolConfig(DIARY_SYNC_APPOINTMENTS); }
        }

        /// <summary>
        /// Gathers Outlook-side task and appointment changes for the Outlook-to-OE direction. With
        /// displayUi, the worker runs on a thread-pool thread while ShowDialog blocks this thread,
        /// and the worker's finally calls End on the window once it stops. Without displayUi, the
        /// worker runs inline with no window. The list is filled by the worker in both cases; an
        /// abort or a logged failure inside the worker leaves it partial rather than raising here.
        /// </summary>
        public List<DiaryChange> CalculateOutlookChanges(bool displayUi)
        {
            List<DiaryChange> diaryChangesList = new List<DiaryChange>();

            if (!GetBoolConfig(DIARY_SYNC_OUTLOOK_TO_OE))
            {
                return diaryChangesList;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                CMS.Ui.Util.ProgressWindow progressWindow = new CMS.Ui.Util.ProgressWindow();
                progressWindow.Text = "Calculating Synchronise changes";

                if (displayUi)
                {
                    // Positional layout read by _CalculateOutlookChanges: [0] progress callback,
                    // [1] the list to fill, [2] displayUi. Both branches must keep this order.
                    object[] calcOutArgs = new object[] { progressWindow, diaryChangesList, displayUi };
                    ThreadPool.QueueUserWorkItem(new WaitCallback(_CalculateOutlookChanges), calcOutArgs);
                    progressWindow.ShowDialog();
                }
                else
                {
                    object[] calcOutArgs = new object[] { null, diaryChangesList, displayUi };
                    // The progress slot is null here. The worker touches progress only when
                    // displayUi is true, and checks for null in its finally.
                    _CalculateOutlookChanges(calcOutArgs);
                }
            }
            catch (Exception e)
            {
                // The worker catches and logs its own exceptions. This block therefore only sees
                // failures from creating or showing the window, or from queuing the work item.
                CMSLogger.Logger.Error("Failed to calculate diary sync changes.", e);
                throw e;
            }
            finally
            {
                // Restores the cursor on every path, including the rethrow.
                Cursor.Current = Cursors.Default;
            }

            return diaryChangesList;
        }

        /// <summary>
        /// Mirror of CalculateOutlookChanges for the OE-to-Outlook direction. It is gated by
        /// DIARY_SYNC_OE_TO_OUTLOOK and runs _CalculateOeChanges with the same three-slot argument
        /// layout.
        /// </summary>
        public List<DiaryChange> CalculateOeChanges(bool displayUi)
        {
            List<DiaryChange> diaryChangesList = new List<DiaryChange>();

            if (!GetBoolConfig(DIARY_SYNC_OE_TO_OUTLOOK))
            {
                return diaryChangesList;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                CMS.Ui.Util.ProgressWindow progressWindow = new CMS.Ui.Util.ProgressWindow();
                progressWindow.Text = "Calculating Synchronise changes";

                if (displayUi)
                {
                    object[] calcOeArgs = new object[] { progressWindow, diaryChangesList, displayUi };
                    ThreadPool.QueueUserWorkItem(new WaitCallback(_CalculateOeChanges), calcOeArgs);
                    progressWindow.ShowDialog();
                }
                else
                {
                    object[] calcOeArgs = new object[] { null, diaryChangesList, displayUi };
                    _CalculateOeChanges(calcOeArgs);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to calculate diary sync changes.", e);
                throw e;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return diaryChangesList;
        }

        /// <summary>
        /// Commits both precomputed change lists and returns the changes whose commit completed. A
        /// call while the shared flag is set throws AlreadyRunningException. The flag is cleared in
        /// finally whether the worker finished, aborted or failed.
        /// </summary>
        public List<DiaryChange> PerformSync(List<DiaryChange> oeChanges, List<DiaryChange> outlookChanges, bool displayUi)
        {
            List<DiaryChange> diaryChangesList = new List<DiaryChange>();

            // The check sits before the try, so throwing here leaves the flag of the run already
            // in progress untouched.
            if (_synchState.IsRunning)
            {
                throw new AlreadyRunningException("Diary synch already running");
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Set inside the try so the finally below always clears it.
                _synchState.IsRunning = true;

                CMS.Ui.Util.ProgressWindow progressWindow = new CMS.Ui.Util.ProgressWindow();
                progressWindow.Text = "Calculating Synchronise changes";

                if (displayUi)
                {
                    // Five-slot layout that _PerformSync validates by length: [0] progress, [1] OE
                    // changes, [2] Outlook changes, [3] list to fill, [4] displayUi.
                    object[] calcOeArgs = new object[] { progressWindow, oeChanges, outlookChanges, diaryChangesList, displayUi };
                    ThreadPool.QueueUserWorkItem(new WaitCallback(_PerformSync), calcOeArgs);
                    progressWindow.ShowDialog();
                }
                else
                {
                    object[] calcOeArgs = new object[] { null, oeChanges, outlookChanges, diaryChangesList, displayUi };
                    _PerformSync(calcOeArgs);
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to calculate diary sync changes.", e);
                throw e;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
                _synchState.IsRunning = false;
            }

            return diaryChangesList;
        }

        #region Process 3 steps of synchronisation
        /// <summary>
        /// Worker for the OE-to-Outlook calculation, with the WaitCallback signature so it can run
        /// on the thread pool or inline. It appends task changes, then appointment changes, each in
        /// new, modified, then deleted order, into the caller's list. An abort between stages
        /// returns early and keeps whatever earlier stages added.
        /// </summary>
        private void _CalculateOeChanges(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;
            object[] argsArray = threadState as object[];

            // Any state other than an object array ends the worker without touching the list.
            if (argsArray == null) { return; }

            // Null on the inline path, because `as` yields null for the null slot. Every progress
            // call below is guarded by displayUi.
            IProgressCallback progress = argsArray[0] as IProgressCallback;
            try
            {
                List<DiaryChange> diaryChangesList = (List<DiaryChange>)argsArray[1];
                bool displayUi = (bool)argsArray[2];

                if (displayUi)
                {
                    progress.Begin(0, 4);
                    progress.SetText("Calculating Evolve Task Changes");
                    progress.Increment(1);
                    // On abort, End is called here and again by the finally block below.
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }

                // Tasks are queried from standardStartTime by each helper. Appointments below use
                // appointmentStartTime instead.
                if (GetBoolConfig(DIARY_SYNC_TASKS))
                {
                    // Task Changes
                    diaryChangesList.AddRange(CalculateNewOeChanges(DiaryEntity.TASK));
                    diaryChangesList.AddRange(CalculateModifiedOeChanges(DiaryEntity.TASK));
                    diaryChangesList.AddRange(CalculateDeleteOeChanges(DiaryEntity.TASK));
                }

                if (displayUi)
                {
                    progress.SetText("Calculating Evolve Appointment Changes");
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }

                if (GetBoolConfig(DIARY_SYNC_APPOINTMENTS))
                {
                    // Appointment Changes
                    diaryChangesList.AddRange(CalculateNewOeChanges(DiaryEntity.APPOINTMENT));
                    diaryChangesList.AddRange(CalculateModifiedOeChanges(DiaryEntity.APPOINTMENT));
                    diaryChangesList.AddRange(CalculateDeleteOeChanges(DiaryEntity.APPOINTMENT));
                }

                if (displayUi)
                {
                    progress.SetText("Calculating IxmeVex Contact Changes");
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }

                // Contact Changes
                // Not done
            }
            catch (Exception e)
            {
                // A failure in any helper abandons the remaining stages. The caller still receives
                // what was appended before the exception.
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                // Null on the inline path, so End is only called on a real progress window.
                if (progress != null)
                {
                    progress.End();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Worker for the Outlook-to-OE calculation. The connector reads the resolved tasksFolder
        /// and appointmentsFolder and fills separate change and delete lists, which are appended in
        /// that order. Contacts are not read from Outlook here.
        /// </summary>
        private void _CalculateOutlookChanges(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;
            object[] argsArray = threadState as object[];

            if (argsArray == null) { return; }

            IProgressCallback progress = argsArray[0] as IProgressCallback;
            try
            {
                List<DiaryChange> diaryChangesList = (List<DiaryChange>)argsArray[1];
                bool displayUi = (bool)argsArray[2];

                if (displayUi)
                {
                    progress.Begin(0, 4);
                    progress.SetText("Calculating Outlook Task Changes");
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }

                if (GetBoolConfig(DIARY_SYNC_TASKS))
                {
                    // Task Changes
                    List<DiaryChange> taskList = new List<DiaryChange>();
                    List<DiaryChange> deleteTaskList = new List<DiaryChange>();
                    // Both lists start empty and are filled by the connector through ref. Tasks
                    // carry no date bound in this call.
                    outlookConnector.PopulateOutlookTasksStatus(tasksFolder, ref taskList, ref deleteTaskList);
                    diaryChangesList.AddRange(taskList);
                    diaryChangesList.AddRange(deleteTaskList);
                }

                if (displayUi)
                {
                    progress.SetText("Calculating Outlook Appointment Changes");
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }

                if (GetBoolConfig(DIARY_SYNC_APPOINTMENTS))
                {
                    // Appointment Changes
                    List<DiaryChange> appointmentChangeList = new List<DiaryChange>();
                    List<DiaryChange> deleteAppointmentList = new List<DiaryChange>();
                    // Only this call receives a date bound: the appointment window fixed in the
                    // constructor.
                    outlookConnector.PopulateOutlookAppointmentsStatus(appointmentsFolder, ref appointmentChangeList, ref deleteAppointmentList, appointmentStartTime);
                    diaryChangesList.AddRange(appointmentChangeList);
                    diaryChangesList.AddRange(deleteAppointmentList);
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, leaving a partial list for the caller.
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                if (progress != null)
                {
                    progress.End();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Commit worker with five progress steps. First, OE creations, modifications and deletions
        /// are written to Outlook and recorded. Then Outlook creations and modifications become OE
        /// diary entries. Each stage appends only its successful changes to the caller's list. An
        /// abort or exception stops the later stages, but earlier commits stay in effect and in the
        /// returned list.
        /// </summary>
        private void _PerformSync(object threadState)
        {
            Cursor.Current = Cursors.WaitCursor;
            object[] argsArray = threadState as object[];

            // The length check keeps the positional casts below from indexing past the array.
            if (argsArray == null || argsArray.Length != 5)
            {
                CMSLogger.Logger.Error("_PerformSync argument is null or incorrect number of params");
                return;
            }

            IProgressCallback progress = argsArray[0] as IProgressCallback;
            try
            {
                // A null change list is tolerated: SeperateChangeLists returns without filling
                // anything for it.
                List<DiaryChange> oeChangeList = (List<DiaryChange>)argsArray[1];
                List<DiaryChange> olChangeList = (List<DiaryChange>)argsArray[2];
                List<DiaryChange> diaryChangesList = (List<DiaryChange>)argsArray[3];
                bool displayUi = (bool)argsArray[4];

                if (displayUi)
                {
                    // Five increments follow, one per commit step, matching this range.
                    progress.Begin(0, 5);
                }

                // OE Diary changes
                List<DiaryChange> newChanges = new List<DiaryChange>();
                List<DiaryChange> modifiedChanges = new List<DiaryChange>();
                List<DiaryChange> deleteChanges = new List<DiaryChange>();

                if (displayUi)
                {
                    progress.SetText("Committing Evolve Task Changes");
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }

                // The three lists start empty and receive this split. Creations and modifications
                // both go through CommitChanges; deletions go through CommitDeletedOeChanges.
                SeperateChangeLists(oeChangeList, ref newChanges, ref modifiedChanges, ref deleteChanges);
                if (newChanges.Count > 0)
                {
                    diaryChangesList.AddRange(CommitChanges(newChanges));
                }
                if (displayUi)
                {
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }

                if (modifiedChanges.Count > 0)
                {
                    diaryChangesList.AddRange(CommitChanges(modifiedChanges));
                }
                if (displayUi)
                {
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }
                if (deleteChanges.Count > 0)
                {
                    diaryChangesList.AddRange(CommitDeletedOeChanges(deleteChanges));
                }

                // Outlook changes
                newChanges = new List<DiaryChange>();
                modifiedChanges = new List<DiaryChange>();
                deleteChanges = new List<DiaryChange>();
                SeperateChangeLists(olChangeList, ref newChanges, ref modifiedChanges, ref deleteChanges);

                if (displayUi)
                {
                    progress.SetText("Committing Outlook Changes");
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }
                if (newChanges.Count > 0)
                {
                    // New Outlook items are created as OE entries and announced through CREATE
                    // events.
                    diaryChangesList.AddRange(CommitNewOutlookChanges(newChanges));
                }
                if (displayUi)
                {
                    progress.Increment(1);
                    if (progress.IsAborting)
                    {
                        progress.End();
                        return;
                    }
                }
                if (modifiedChanges.Count > 0)
                {
                    // Modified Outlook items update existing OE entries and are announced through
                    // UPDATE events.
                    diaryChangesList.AddRange(CommitModifiedOutlookChanges(modifiedChanges));
                }

                // Not implementing delete
            }
            catch (Exception e)
            {
                // Exceptions from the commit helpers end the worker here. Changes already added to
                // diaryChangesList stay in the result.
                CMSLogger.Logger.Error(e);
            }
            finally
            {
                if (progress != null)
                {
                    progress.End();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion

        #region Boilerplate method
        /// <summary>
        /// Every switch defaults to false, so a missing key disables the feature it gates.
        /// </summary>
        private static bool GetBoolConfig(string configKey)
        {
            return CMSConfigurationSettings.GetConfigBoolean(configKey, false);
        }

        /// <summary>
        /// Builds a fresh sync record for a saved change from the entity ID, the entity kind
        /// (chosen by runtime type), the Outlook entry ID, the Outlook modification time and the
        /// logged-on user. The checks go ReminderInfo, then AppointmentToExceptionCollection, then
        /// IContactInfo. A type matching none leaves DiaryEntity as the new DiarySyncInfo set it. A
        /// null iInfo throws on the ID read, which SaveOutlookItems catches per change.
        /// </summary>
        private DiarySyncInfo BuildDiarySyncInfo(IInfo iInfo, string externalRef, DateTime extSyncDate)
        {
            DiarySyncInfo info = new DiarySyncInfo();
            info.DiaryEntityId = iInfo.ID;
            if (iInfo is ReminderInfo)
            {
                info.DiaryEntity = DiaryEntity.TASK;
            }
            else if (iInfo is AppointmentToExceptionCollection)
            {
                info.DiaryEntity = DiaryEntity.APPOINTMENT;
            }
            else if (iInfo is IContactInfo)
            {
                info.DiaryEntity = DiaryEntity.CONTACT;
            }
            info.ExternalReference = externalRef;
            info.ExternalSyncDate = extSyncDate;
            info.UserId = Authentication.Instance.LoggedOnUser.ID;

            return info;
        }
        
        /// <summary>
        /// Picks the notification class for the CREATE and UPDATE events raised after Outlook
        /// changes are committed. An entity outside the three known kinds throws CMSException.
        /// </summary>
        private NotificationClass ResolveNotificationClass(DiaryEntity entity)
        {
            switch (entity)
            {
                case DiaryEntity.TASK:
                    return NotificationClass.REMINDER;
                case DiaryEntity.APPOINTMENT:
                    return NotificationClass.DIARY;
                case DiaryEntity.CONTACT:
                    return NotificationClass.CONTACT;
                default:
                    throw new CMSException("Unable to resolve event notification class. Unknown entity found - " + entity.ToString());
            }
        }
        #endregion

        #region Calculate methods for changes in Evolve

        /// <summary>
        /// Turns entries that the business layer reports as unsynchronised for the logged-on user
        /// into Create changes. Each change carries a freshly generated Outlook item.
        /// </summary>
        private List<DiaryChange> CalculateNewOeChanges(DiaryEntity entity)
        {
            // Appointments use the short day window; every other kind uses standardStartTime. With
            // the default of 5, an appointment search starts at today's midnight minus five days,
            // while a task search starts at the YearBefore value.
            DateTime startTime = standardStartTime;
            if (entity == DiaryEntity.APPOINTMENT)
            {
                startTime = appointmentStartTime;
            }
            List<IInfo> diaryEntityList = BusinessAdapter.Instance.DiarySync.GetUnSynchronised(Authentication.Instance.LoggedOnUser.ID, entity, startTime);
            List<DiaryChange> changes = GenerateDiaryChangesForNewOutlookItem(diaryEntityList);

            return changes;
        }

        /// <summary>
        /// Builds Modify changes for OE entries whose sync record the business layer reports as
        /// dirty. It collects the entity IDs from those records and loads the current entities into
        /// an ID-keyed table according to the kind. It then picks the connector's folder for that
        /// kind and hands everything to GenerateDiaryChangesForModifiedOutlookItem, which matches
        /// records to entities by ID.
        /// </summary>
        private List<DiaryChange> CalculateModifiedOeChanges(DiaryEntity entity)
        {
            DateTime startTime = standardStartTime;
            if (entity == DiaryEntity.APPOINTMENT)
            {
                startTime = appointmentStartTime;
            }
            List<DiarySyncInfo> diarySyncList = BusinessAdapter.Instance.DiarySync.GetDirtySynchronised(Authentication.Instance.LoggedOnUser.ID, entity, startTime);


            // Boxed int list, so the same IDs can be passed on as an int array via
            // ToArray(typeof(int)).
            ArrayList diaryIDList = new ArrayList();
            foreach (DiarySyncInfo dsi in diarySyncList)
            {
                diaryIDList.Add(dsi.DiaryEntityId);
            }

            MAPIFolder outlookFolder = null;
            Dictionary<int, IInfo> idToInfoTable = null;
            switch (entity)
            {
                case DiaryEntity.TASK:
                    // GetReminders takes the whole ID array and returns the ID-keyed table itself.
                    idToInfoTable = BusinessAdapter.Instance.Reminder.GetReminders((int[])diaryIDList.ToArray(typeof(int)));
                    outlookFolder = outlookConnector.GetTaskFolder();
                    break;
                case DiaryEntity.APPOINTMENT:
                    idToInfoTable = new Dictionary<int, IInfo>();
                    // Appointments are fetched one at a time through a session resolved by name.
                    // Dictionary.Add throws on a repeated ID, which ends the whole OE calculation
                    // in the worker's catch.
                    IDiaryCalendarMgmtSession session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                    foreach (int diaryId in diaryIDList)
                    {
                        idToInfoTable.Add(diaryId, session.GetAppointmentById(diaryId));
                    }
                    outlookFolder = outlookConnector.GetAppointmentFolder();
                    break;
                case DiaryEntity.CONTACT:
                    idToInfoTable = new Dictionary<int, IInfo>();
                    foreach (int diaryId in (int[])diaryIDList.ToArray(typeof(int)))
                    {
                        idToInfoTable.Add(diaryId, CMS.Business.DataDriven.EntityUtil.Instance.Session.FindByPrimaryKey(KnownDataDrivenEntities.CONTACT, diaryId));
                    }
                    outlookFolder = outlookConnector.GetContactsFolder();
                    break;
                // Only TASK, APPOINTMENT and CONTACT are supported; anything else logs and throws.
                default:
                    CMSLogger.Logger.Error("Unknown DiaryEntity type found");
                    throw new CMSException("Unknown DiaryEntity type found");
            }

            List<DiaryChange> changes = GenerateDiaryChangesForModifiedOutlookItem(outlookFolder, diarySyncList, idToInfoTable);

            return changes;
        }

        /// <summary>
        /// Finds sync records the business layer flags for deletion since the entity's start bound.
        /// It turns them into Delete changes aimed at the matching Outlook items.
        /// </summary>
        private List<DiaryChange> CalculateDeleteOeChanges(DiaryEntity entity)
        {
            DateTime startTime = standardStartTime;
            if (entity == DiaryEntity.APPOINTMENT)
            {
                startTime = appointmentStartTime;
            }
            List<DiarySyncInfo> diarySyncList = BusinessAdapter.Instance.DiarySync.FindDiarySyncForDeletion(Authentication.Instance.LoggedOnUser.ID, entity, startTime);

            List<DiaryChange> changes = GenerateDiaryChangesForDeletedOeItem(diarySyncList);

            return changes;
        }

        #endregion

        #region Commit methods for changes in Evolve

        /// <summary>
        /// Shared commit path for OE creations and modifications. Only changes whose Outlook save
        /// succeeded are passed to UpdateDiarySyncInfos, and only those whose record write the
        /// business layer confirms are returned.
        /// </summary>
        private List<DiaryChange> CommitChanges(List<DiaryChange> diaryChanges)
        {
            List<DiaryChange> diaryChangesList = SaveOutlookItems(diaryChanges);
            return UpdateDiarySyncInfos(diaryChangesList);
        }

        /// <summary>
        /// Generates one Create change per OE entity, building the Outlook item in the configured
        /// folder through a locally constructed connector. SaveOutlookItem is called on it later,
        /// in the commit stage. Null entities are skipped with a warning, and a failure on one
        /// entity is logged without stopping the others.
        /// </summary>
        private List<DiaryChange> GenerateDiaryChangesForNewOutlookItem(List<IInfo> diaryEntityList)
        {
            List<DiaryChange> diaryChangesList = new List<DiaryChange>();

            OutlookConnector olConnector = new OutlookConnector();
            foreach (IInfo diaryEntityInfo in diaryEntityList)
            {
                if (diaryEntityInfo == null)
                {
                    CMSLogger.Logger.Warn("Cannot sync diary entry. It is null");
                    continue;
                }
                try
                {
                    DiaryChange change = null;
                    // Dispatch by runtime type: a ReminderInfo becomes a task, an
                    // IDiaryAppointment an appointment, and a data-driven record with the contact
                    // model a contact.
                    if (diaryEntityInfo is ReminderInfo)
                    {
                        ReminderInfo reminder = diaryEntityInfo as ReminderInfo;
                        TaskItem taskItem = olConnector.GenerateOutlookTaskFromReminder(reminder, tasksFolder);
                        change = new TaskChange(DiarySyncDirection.TalneViaToOutlook, DiarySyncChangeType.Create);
                        (change as TaskChange).OutlookTask = taskItem;
                        (change as TaskChange).Reminder = reminder;
                    }
                    else if (diaryEntityInfo is IDiaryAppointment)
                    {
                        IDiaryAppointment appointment = diaryEntityInfo as IDiaryAppointment;
                        AppointmentItem appointmentItem = olConnector.GenerateOutlookAppointmentFromDiaryEntry(appointment, appointmentsFolder);
                        // The appointment is wrapped with an empty exception list.
                        // AppointmentToExceptionCollection is the type BuildDiarySyncInfo maps to
                        // APPOINTMENT.
                        change = new AppointmentChange(DiarySyncDirection.TalneViaToOutlook, DiarySyncChangeType.Create);
                        (change as AppointmentChange).OutlookAppointment = appointmentItem;
                        (change as AppointmentChange).Appointment = new AppointmentToExceptionCollection(appointment, new List<IDiaryAppointment>(0));
                    }
                    else if (diaryEntityInfo is IDataDrivenInfo && ((diaryEntityInfo as IDataDrivenInfo).ModelId == KnownDataDrivenEntities.CONTACT))
                    {
                        IDataDrivenInfo contact = diaryEntityInfo as IDataDrivenInfo;
                        ContactItem contactItem = olConnector.GenerateOutlookContact(contact, contactsFolder);
                        change = new ContactChange(DiarySyncDirection.TalneViaToOutlook, DiarySyncChangeType.Create);
                        (change as ContactChange).OutlookContact = contactItem;
                        (change as ContactChange).Contact = contact;

                    }
                    // An entity matching no branch adds a null here. SeperateChangeLists later
                    // skips such entries with a warning.
                    diaryChangesList.Add(change);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to generate new outlook item from IxmeVex diary entity", e);
                }
            }
            return diaryChangesList;
        }

        /// <summary>
        /// For each dirty sync record, looks up the loaded entity by DiaryEntityId. It asks the
        /// connector to update the Outlook item found by the record's ExternalReference in the
        /// given folder, and wraps the result in a Modify change. A null item from the connector is
        /// only warned about, so the change is still produced with it.
        /// </summary>
        private List<DiaryChange> GenerateDiaryChangesForModifiedOutlookItem(MAPIFolder outlookFolder, List<DiarySyncInfo> diarySyncList, Dictionary<int, IInfo> idToInfoTable)
        {
            List<DiaryChange> diaryChangesList = new List<DiaryChange>();
            foreach (DiarySyncInfo diaryInfo in diarySyncList)
            {
                try
                {
                    // The indexer throws KeyNotFoundException for an ID missing from the table.
                    // The catch below logs it and moves on to the next record.
                    IInfo diaryEntityInfo = idToInfoTable[diaryInfo.DiaryEntityId];

                    if (diaryEntityInfo == null)
                    {
                        CMSLogger.Logger.Warn("Cannot sync diary item. Cannot match diary entry id(" + diaryInfo.DiaryEntityId + ") to IInfo object");
                        continue;
                    }

                    DiaryChange change = null;
                    if (diaryEntityInfo is ReminderInfo)
                    {
                        ReminderInfo reminder = diaryEntityInfo as ReminderInfo;
                        // ExternalReference holds the Outlook entry ID that SaveOutlookItems
                        // stored through BuildDiarySyncInfo when the record was created.
                        TaskItem taskItem = outlookConnector.UpdateOutlookTaskFromReminder(outlookFolder, reminder, diaryInfo.ExternalReference);
                        if (taskItem == null)
                        {
                            CMSLogger.Logger.Warn("OE->Outlook: Failed to update outlook task");
                        }
                        change = DiaryChangeFactory.Create(DiarySyncDirection.TalneViaToOutlook, DiaryEntity.TASK, DiarySyncChangeType.Modify, diaryInfo, taskItem, reminder);
                    }
                    else if (diaryEntityInfo is IDiaryAppointment)
                    {
                        IDiaryAppointment appointment = diaryEntityInfo as IDiaryAppointment;
                        AppointmentItem appointmentItem = outlookConnector.UpdateOutlookAppointment(outlookFolder, appointment, diaryInfo.ExternalReference);
                        if (appointmentItem == null)
                        {
                            CMSLogger.Logger.Warn("OE->Outlook: Failed to update outlook appointment");
                        }
                        change = DiaryChangeFactory.Create(DiarySyncDirection.TalneViaToOutlook, DiaryEntity.APPOINTMENT, DiarySyncChangeType.Modify, diaryInfo, appointmentItem, appointment);
                    }
                    else if (diaryEntityInfo is IDataDrivenInfo && ((diaryEntityInfo as IDataDrivenInfo).ModelId == KnownDataDrivenEntities.CONTACT))
                    {
                        IDataDrivenInfo contact = diaryEntityInfo as IDataDrivenInfo;
                        ContactItem contactitem = outlookConnector.UpdateOutlookContact(outlookFolder, contact, diaryInfo.ExternalReference);
                        if (contactitem == null)
                        {
                            CMSLogger.Logger.Warn("OE->Outlook: Failed to update outlook contact");
                        }
                        change = DiaryChangeFactory.Create(DiarySyncDirection.TalneViaToOutlook, DiaryEntity.CONTACT, DiarySyncChangeType.Modify, diaryInfo, contactitem, contact);
                    }
                    else
                    {
                        CMSLogger.Logger.Error("Unknown OE diary entity found. Skipping-" + diaryEntityInfo);
                        continue;
                    }

                    if (change != null)
                    {
                        diaryChangesList.Add(change);
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to generate modified outlook diary entry from reminder-" + diaryInfo, e);
                }
            }
            return diaryChangesList;
        }

        /// <summary>
        /// For each sync record flagged for deletion, picks the connector folder for the record's
        /// entity kind and fetches the Outlook item by ExternalReference. A Delete change is
        /// produced only when that item is found. Records whose Outlook item cannot be fetched
        /// yield nothing here and keep their sync record.
        /// </summary>
        private List<DiaryChange> GenerateDiaryChangesForDeletedOeItem(List<DiarySyncInfo> diarySyncList)
        {
            List<DiaryChange> diaryChangesList = new List<DiaryChange>();
            foreach (DiarySyncInfo diaryInfo in diarySyncList)
            {
                try
                {
                    MAPIFolder folder = null;
                    switch (diaryInfo.DiaryEntity)
                    {
                        case DiaryEntity.TASK:
                            folder = outlookConnector.GetTaskFolder();
                            break;
                        case DiaryEntity.APPOINTMENT:
                            folder = outlookConnector.GetAppointmentFolder();
                            break;
                        case DiaryEntity.CONTACT:
                            folder = outlookConnector.GetContactsFolder();
                            break;
                        // An unknown kind throws; the catch below logs it and the loop continues
                        // with the next record.
                        default:
                            CMSLogger.Logger.Error("Unknown DiaryEntity type found");
                            throw new CMSException("Unknown DiaryEntity type found");
                    }

                    object outlookItem = outlookConnector.GetOutlookItem(folder, diaryInfo.ExternalReference);
                    if (outlookItem == null)
                    {
                        continue;
                    }

                    DiaryChange change = DiaryChangeFactory.Create(
                        DiarySyncDirection.TalneViaToOutlook,
                        diaryInfo.DiaryEntity,
                        DiarySyncChangeType.Delete,
                        diaryInfo,
                        outlookItem
                    );
                    diaryChangesList.Add(change);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to generate diary change info", e);
                }
            }
            return diaryChangesList;
        }

        /// <summary>
        /// Deletes the Outlook items first, then removes sync records only for the deletions that
        /// succeeded.
        /// </summary>
        private List<DiaryChange> CommitDeletedOeChanges(List<DiaryChange> diaryChanges)
        {
            List<DiaryChange> diaryChangesList = DeleteOutlookItems(diaryChanges);
            return UpdateDiarySyncInfos(diaryChangesList);
        }

        /// <summary>
        /// Calls DeleteOutlookItem on each change. A change whose deletion throws is logged and
        /// left out of the result, so its sync record is not removed.
        /// </summary>
        private List<DiaryChange> DeleteOutlookItems(List<DiaryChange> diaryChanges)
        {
            List<DiaryChange> diaryChangesList = new List<DiaryChange>();

            OutlookConnector olConnector = new OutlookConnector();

            foreach (object obj in diaryChanges)
            {
                DiaryChange dChange = obj as DiaryChange;
                if (dChange == null)
                {
                    CMSLogger.Logger.Warn("Cannot sync diary item. It is not a taskChange");
                    continue;
                }

                try
                {
                    dChange.DeleteOutlookItem();
                    diaryChangesList.Add(dChange);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to delete outlook item-" + dChange.GetDescription(), e);
                }
            }
            return diaryChangesList;
        }

        /// <summary>
        /// Writes sync records for committed changes in up to three batched business calls by
        /// change type: Create inserts, Modify updates the synchronised date, Delete removes. The
        /// records the business layer returns are mapped back to their changes through the
        /// comparer-keyed table, so the result holds only changes whose record write was confirmed.
        /// Other change types are ignored, and a change with a null DiarySyncInfo is skipped with a
        /// warning.
        /// </summary>
        private List<DiaryChange> UpdateDiarySyncInfos(List<DiaryChange> diaryChangesList)
        {
            List<DiarySyncInfo> addList = new List<DiarySyncInfo>();
            List<DiarySyncInfo> updatedList = new List<DiarySyncInfo>();
            List<DiarySyncInfo> deletedList = new List<DiarySyncInfo>();
            // The custom comparer decides record identity. A second change with an equal record
            // makes Add throw ArgumentException, which this method does not catch.
            Dictionary<DiarySyncInfo, DiaryChange> diarySyncChangeTable = new Dictionary<DiarySyncInfo, DiaryChange>(new DiarySyncInfoEqualityComparer());

            OutlookConnector olConnector = new OutlookConnector();

            foreach (object obj in diaryChangesList)
            {
                DiaryChange dChange = obj as DiaryChange;
                if (dChange == null)
                {
                    CMSLogger.Logger.Warn("Cannot sync diary item. It is not a DiaryChange");
                    continue;
                }

                if (dChange.DiarySyncInfo == null)
                {
                    CMSLogger.Logger.Warn("Cannot sync diary item. DiarySyncInfo is null");
                    continue;
                }

                if (dChange.ChangeType == DiarySyncChangeType.Create)
                {
                    // We should be unique
                    diarySyncChangeTable.Add(dChange.DiarySyncInfo, dChange);
                    addList.Add(dChange.DiarySyncInfo);
                }
                else if (dChange.ChangeType == DiarySyncChangeType.Modify)
                {
                    diarySyncChangeTable.Add(dChange.DiarySyncInfo, dChange);
                    updatedList.Add(dChange.DiarySyncInfo);
                }
                else if (dChange.ChangeType == DiarySyncChangeType.Delete)
                {
                    diarySyncChangeTable.Add(dChange.DiarySyncInfo, dChange);
                    deletedList.Add(dChange.DiarySyncInfo);
                }
            }

            // Untyped list because GetAllAndRelease returns an ArrayList. Each element is cast to
            // DiarySyncInfo in the loop below.
            ArrayList finalUpdatedList = new ArrayList();
            if (addList.Count > 0)
            {
                ArrayList list = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiarySync.CreateDiarySync(addList));
                finalUpdatedList.AddRange(list);
            }
            if (updatedList.Count > 0)
            {
                ArrayList list = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiarySync.UpdateSynchronisedDate(updatedList));
                finalUpdatedList.AddRange(list);
            }
            if (deletedList.Count > 0)
            {
                ArrayList list = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiarySync.DeleteDiarySync(deletedList));
                finalUpdatedList.AddRange(list);
            }

            // Process final updated list

            List<DiaryChange> finalChangesList = new List<DiaryChange>();
            foreach (DiarySyncInfo diarySyncInfo in finalUpdatedList)
            {
                // Lookup goes by comparer equality, so a returned record matches its change even
                // as a different object. A record with no matching key makes the indexer throw.
                DiaryChange change = diarySyncChangeTable[diarySyncInfo];
                if (change == null)
                {
                    CMSLogger.Logger.Warn("Cannot add successful diary change as it is null");
                    continue;
                }

                finalChangesList.Add(change);
            }

            return finalChangesList;
        }

        #endregion

        #region Commit method for changes in Outlook
        /// <summary>
        /// Saves each change's Outlook item through a locally constructed connector, then stamps
        /// its sync record. Create changes, or any change still lacking a record, get a new record
        /// from BuildDiarySyncInfo with the item's entry ID and modification time. Modify changes
        /// only refresh ExternalSyncDate. Whenever an OE entity is present, LocalSyncDate is set
        /// from its modification time. A change whose save or stamping throws is logged and left
        /// out.
        /// </summary>
        private List<DiaryChange> SaveOutlookItems(List<DiaryChange> diaryChangesList)
        {
            List<DiaryChange> commitedList = new List<DiaryChange>();

            OutlookConnector olConnector = new OutlookConnector();
            foreach (object obj in diaryChangesList)
            {
                DiaryChange dChange = obj as DiaryChange;
                if (dChange == null)
                {
                    CMSLogger.Logger.Warn("Cannot sync diary change. It is not a DiaryChange");
                    continue;
                }

                try
                {
                    dChange.SaveOutlookItem(olConnector);
                    // Read after saving, so a newly created item's entry ID and modification time
                    // are the ones it has once saved.
                    string entryId = dChange.GetOutlookItemEntryID();
                    DateTime extSyncDate = dChange.GetOutlookItemLastModificationTime();

                    // A Delete change that already has a record reaches neither branch and keeps
                    // its record unchanged.
                    if (dChange.ChangeType == DiarySyncChangeType.Create || dChange.DiarySyncInfo == null)
                    {
                        DiarySyncInfo diarySyncInfo = BuildDiarySyncInfo(dChange.OEDiaryEntity, entryId, extSyncDate);
                        dChange.DiarySyncInfo = diarySyncInfo;
                    }
                    else if (dChange.ChangeType == DiarySyncChangeType.Modify)
                    {
                        dChange.DiarySyncInfo.ExternalSyncDate = extSyncDate;
                    }

                    //for the delete operation there is no Evolve object
                    if (dChange.OEDiaryEntity != null)
                    {
                        //update the local date from the oe object modification date
                        dChange.DiarySyncInfo.LocalSyncDate = dChange.GetOEItemLastModificationTime();
                    }

                    commitedList.Add(dChange);
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to save new outlook item from IxmeVex diary entity -" + dChange.GetDescription(), e);
                }
            }
            return commitedList;
        }

        /// <summary>
        /// Commits new Outlook items into the OE diary. After saving, each surviving change is
        /// indexed twice by its sync record: once to its OE entity for CreateDiaryEntries, and once
        /// to the change itself. Each record the business layer returns gives its DiaryEntityId to
        /// the change's entity before a CREATE event announces it. For example, a returned record
        /// with DiaryEntityId 42 sets OEDiaryEntity.ID to 42, so listeners receive that ID.
        /// </summary>
        private List<DiaryChange> CommitNewOutlookChanges(List<DiaryChange> olChanges)
        {
            // Step 1. Save items in Outlook
            List<DiaryChange> savedItemsList = SaveOutlookItems(olChanges);

            Dictionary<DiarySyncInfo, IInfo> diarySyncInfoTable = new Dictionary<DiarySyncInfo, IInfo>(new DiarySyncInfoEqualityComparer());
            Dictionary<DiarySyncInfo, DiaryChange> diarySyncChangeTable = new Dictionary<DiarySyncInfo, DiaryChange>(new DiarySyncInfoEqualityComparer());
            foreach (DiaryChange change in savedItemsList)
            {
                // Duplicate records under the comparer make Add throw, which ends this commit in
                // the worker's catch.
                diarySyncInfoTable.Add(change.DiarySyncInfo, change.OEDiaryEntity);
                diarySyncChangeTable.Add(change.DiarySyncInfo, change);
            }

            ArrayList list = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.DiarySync.CreateDiaryEntries(diarySyncInfoTable, Authentication.Instance.LoggedOnUser));
            List<DiaryChange> finalList = new List<DiaryChange>();
            foreach (DiarySyncInfo diaryInfo in list)
            {
                // The indexer throws for an unknown record, so the null check only skips keys
                // mapped to null.
                DiaryChange change = diarySyncChangeTable[diaryInfo];
                if (change != null)
                {
                    finalList.Add(change);
                    change.OEDiaryEntity.ID = diaryInfo.DiaryEntityId;
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ResolveNotificationClass(diaryInfo.DiaryEntity), NotificationType.CREATE, change.OEDiaryEntity));
                }
            }

            return finalList;
        }

        /// <summary>
        /// Same shape as CommitNewOutlookChanges, but through UpdateDiaryEntries, which returns
        /// each updated record paired with an entity. Pairs with a null entity are skipped. The
        /// UPDATE event carries that returned entity rather than the change's own object.
        /// </summary>
        private List<DiaryChange> CommitModifiedOutlookChanges(List<DiaryChange> outlookChanges)
        {
            // Step 1. Save items in Outlook
            List<DiaryChange> savedItemsList = SaveOutlookItems(outlookChanges);

            Dictionary<DiarySyncInfo, IInfo> diarySyncInfoTable = new Dictionary<DiarySyncInfo, IInfo>(new DiarySyncInfoEqualityComparer());
            Dictionary<DiarySyncInfo, DiaryChange> diarySyncChangeTable = new Dictionary<DiarySyncInfo, DiaryChange>(new DiarySyncInfoEqualityComparer());
            foreach (DiaryChange change in savedItemsList)
            {
                diarySyncInfoTable.Add(change.DiarySyncInfo, change.OEDiaryEntity);
                diarySyncChangeTable.Add(change.DiarySyncInfo, change);
            }

            CMSLogger.Logger.Info("Here c ");
            //Step 2. Commit modified items
            Dictionary<DiarySyncInfo, IInfo> result = BusinessAdapter.Instance.DiarySync.UpdateDiaryEntries(diarySyncInfoTable, Authentication.Instance.LoggedOnUser);
            CMSLogger.Logger.Info("Here count  " + result.Count);

            List<DiaryChange> finalList = new List<DiaryChange>();
            // Non-generic enumerator, so Key and Value come back as object and are cast with as.
            IDictionaryEnumerator enumerator = result.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DiarySyncInfo diaryInfo = enumerator.Key as DiarySyncInfo;
                IInfo info = enumerator.Value as IInfo;
                DiaryChange change = diarySyncChangeTable[diaryInfo];

                if (change != null && info != null)
                {
                    finalList.Add(change);
                    // Copies the record's entity ID onto the change's own entity, while the event
                    // below sends the entity returned by UpdateDiaryEntries.
                    change.OEDiaryEntity.ID = diaryInfo.DiaryEntityId;
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ResolveNotificationClass(diaryInfo.DiaryEntity), NotificationType.UPDATE, info));
                }
            }

            return finalList;
        }

        /// <summary>
        /// Appends each change to the list matching its ChangeType. The caller must supply all
        /// three lists, since this method only adds to them. A null input leaves them untouched.
        /// Entries that are not DiaryChange, including nulls, are warned about, and other change
        /// types are dropped without a message.
        /// </summary>
        private void SeperateChangeLists(List<DiaryChange> completeChangeList, ref List<DiaryChange> newChanges, ref List<DiaryChange> modifiedChanges, ref List<DiaryChange> deleteChanges)
        {
            if (completeChangeList == null)
            {
                return;
            }

            foreach (object obj in completeChangeList)
            {
                DiaryChange diaryChange = obj as DiaryChange;
                if (diaryChange == null)
                {
                    CMSLogger.Logger.Warn("Cannot seperate obj as it is not a valid DiaryChange.");
                    continue;
                }

                if (diaryChange.ChangeType == DiarySyncChangeType.Create)
                {
                    newChanges.Add(diaryChange);
                }
                else if (diaryChange.ChangeType == DiarySyncChangeType.Modify)
                {
                    modifiedChanges.Add(diaryChange);
                }
                else if (diaryChange.ChangeType == DiarySyncChangeType.Delete)
                {
                    deleteChanges.Add(diaryChange);
                }
            }
        }
        #endregion
    }
}
