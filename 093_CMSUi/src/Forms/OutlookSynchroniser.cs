/*
 * Keeps the logged-on user's diary appointments and reminders in step with an Outlook appointment
 * folder and task folder, in both directions, through Outlook COM interop. Run checks the
 * sync-enabled flag, resolves the calendar session and logs on to the MAPI namespace. It then runs
 * four passes in a fixed order: appointments to Outlook, appointments from Outlook, tasks to
 * Outlook, tasks from Outlook. Configuration flags switch each pass on or off. The passes share
 * DiarySyncInfo records, which pair a diary entity ID with an Outlook EntryID and keep both sides'
 * last sync times; comparing modification times against these decides what to create, update or
 * delete. Every Outlook lookup goes through the namespace held in a field, so the passes only work
 * between Connect and Disconnect, and each pass returns log messages that Run gathers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraScheduler.Outlook;
using Microsoft.Office.Interop.Outlook;
using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Job.Appointment;
using CMS.Ui.Util;
using DevExpress.XtraScheduler;
using CMS.Business.Notification;
using System.Runtime.InteropServices;
using System.Collections;
using System.Reflection;
using CMS.Ui.Notification;
using CMS.Business.Reminder;
using CMS.Ui.Diary.Sync;
using CMS.Business.Diary;
using CMS.Business.FollowUp;
using CMS.Diary.Calendar.Shared;
using CMS.Business.DataDriven;
using CMS.Config;

namespace CMS.Ui.Forms
{
    /// <summary>
    /// Run reassigns all three fields on every call. Overlapping calls on one instance would
    /// therefore share and replace the same COM handles and session.
    /// </summary>
    public class OutlookSynchroniser
    {
        /// <summary>
        /// Created by Connect. Released by Disconnect.
        /// </summary>
        private Application objOutlook = null;
        /// <summary>
        /// Every folder and item lookup in this class (GetFolderFromID, GetItemFromID) goes through
        /// this namespace, so the helpers need Connect to have run first.
        /// </summary>
        private NameSpace oNS = null;
        /// <summary>
        /// Resolved at the start of Run. BuildEvolveAppointment reads it to get the user's default
        /// calendar ID.
        /// </summary>
        private IDiaryCalendarMgmtSession _calendarSession = null;

        /// <summary>
        /// Creates the Outlook application object and gets its MAPI namespace. The Logon call
        /// passes Missing.Value for profile and password, so Outlook uses its default profile, with
        /// its logon dialog allowed and a new session requested.
        /// </summary>
        private void Connect()
        {
            this.objOutlook = new ApplicationClass();
            this.oNS = this.objOutlook.GetNamespace("mapi");
            this.oNS.Logon(Missing.Value, Missing.Value, true, true);
        }

        /// <summary>
        /// The null checks let Run's finally block call this even when Connect threw before both
        /// fields were assigned. The application object is released before the namespace taken from
        /// it.
        /// </summary>
        private void Disconnect()
        {
            if (this.objOutlook != null)
            {
                Marshal.ReleaseComObject(this.objOutlook);
            }
            if (this.oNS != null)
            {
                Marshal.ReleaseComObject(this.oNS);
            }
        }

        /// <summary>
        /// Returns the log messages from all passes in run order. Any exception that escapes a pass
        /// is logged and skips the passes after it, but the messages already collected are still
        /// returned.
        /// </summary>
        public List<DiarySyncLogMessage> Run()
        {
            // When sync is disabled, the method returns an empty list before any COM or session
            // work is done.
            if (!DiarySyncEnabled.Instance.Enabled)
            {
                return new List<DiarySyncLogMessage>(0);
            }

            // Must be set before the passes run, because BuildEvolveAppointment reads it while
            // building appointments from Outlook.
            _calendarSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");

            List<DiarySyncLogMessage> logMessages = new List<DiarySyncLogMessage>();
            try
            {
                // Connect sits inside the try so that a failed Outlook logon is logged and
                // Disconnect still runs in the finally block.
                this.Connect();

                // Each pair pushes to Outlook before it pulls from Outlook. Items created in
                // Outlook by the first pass already have a sync record keyed by their EntryID, so
                // the reverse pass takes its update path for them instead of creating them again
                // on the server.
                logMessages.AddRange(SyncEvolveAppointmentsToOutlook());
                logMessages.AddRange(SyncOutlookAppointmentsToEvolve());

                logMessages.AddRange(SyncEvolveTasksToOutlook());
                logMessages.AddRange(SyncOutlookTasksToEvolve());
            }
            catch (System.Exception ex)
            {
                // Only failures that the passes do not catch themselves reach here. The remaining
                // passes are then skipped for this run.
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                this.Disconnect();
            }
            return logMessages;
        }

        /// <summary>
        /// Copies a diary follow-up onto an Outlook task and returns the same task object. A
        /// follow-up of None means no Outlook reminder. The reminder time is the
        /// follow-up due date less FollowUpReminder minutes. For example, due 10:00 with 15 minutes
        /// gives a reminder at 09:45.
        /// </summary>
        private TaskItem ToOutlookTask(TaskItem task, ReminderInfo oeTask)
        {
            task.ReminderSet = oeTask.FollowUp != FollowUpType.None;
            task.DueDate = DateTimeUtil.ToLocalDt(oeTask.When);
            if (task.ReminderSet)
            {
                task.ReminderTime = DateTimeUtil.ToLocalDt(oeTask.FollowUpDueDate).Subtract(new TimeSpan(0, oeTask.FollowUpReminder, 0));
            }

            // Only a Handled reminder becomes a completed Outlook task. Every other status is
            // written as in progress.
            if (oeTask.Status == ReminderStatus.Handled)
            {
                task.Status = OlTaskStatus.olTaskComplete;
            }
            else
            {
                task.Status = OlTaskStatus.olTaskInProgress;
            }

            task.Subject = oeTask.Subject;
            // For a reminder tied to a case, the subject gets a prefix of reference, name and a
            // hyphen. For example, reference C12, name Smith and subject "Call back" give
            // "C12:Smith - Call back". ToEvolveTask splits on '-' to take the prefix back off.
            if (oeTask.Info is ICaseInfoDescriptor)
            {
                ICaseInfoDescriptor ddCase = oeTask.Info as ICaseInfoDescriptor;
                task.Subject = string.Format("{0}:{1} - {2}", ddCase.Reference, ddCase.Name, oeTask.Subject);
            }

            // The body is copied as is, with no length limit on this side; ToEvolveTask cuts it to
            // 2500 characters on the way back.
            task.Body = oeTask.MessageBody;
            return task;
        }

        /// <summary>
        /// Pushes the user's reminders to the configured Outlook task folder. Both the
        /// server-to-Outlook flag and the task flag must be on. A reminder with no sync record gets
        /// a new Outlook task and a record. A reminder with a record is written over its Outlook
        /// task when the server copy changed after the last sync. Reminders reported for deletion
        /// then have their Outlook tasks removed.
        /// </summary>
        private List<DiarySyncLogMessage> SyncEvolveTasksToOutlook()
        {
            if (!CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_OE_TO_OUTLOOK, false) ||
                !CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_TASKS, false))
            {
                return new List<DiarySyncLogMessage>();
            }

            // The app setting holds the Outlook EntryID of the task folder. ResolveEntryIdToFolder
            // returns null when the ID cannot be resolved.
            string outlookTaskFolderId = CMSConfigurationSettings.AppSettings[CMS.Ui.Diary.Sync.DiarySyncUiController.DIARY_SYNC_TASKS_FOLDER];
            MAPIFolder folder = ResolveEntryIdToFolder(outlookTaskFolderId);

            List<DiarySyncLogMessage> logMessages = new List<DiarySyncLogMessage>();
            //Get all the tasks
            ArrayList tasks = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.Reminder.GetAllReminders(Authentication.Instance.LoggedOnUser, DateTimeUtil.StartOfDay(DateTime.Now).Subtract(new TimeSpan(5, 0, 0, 0, 0)), DateTime.Now.AddYears(100)));
            // The reminders read are those from five days before StartOfDay(Now) up to a hundred
            // years ahead. For example, with StartOfDay giving midnight, a run at 14:00 reads from
            // midnight five days earlier.
            foreach (ReminderInfo task in tasks)
            {
                // Each reminder has its own try, so one failing reminder is logged and the loop
                // moves on to the next.
                try
                {
                    // This overload looks up the record by the server reminder ID. The
                    // Outlook-to-server pass uses the EntryID overload instead.
                    DiarySyncInfo syncInfo = BusinessAdapter.Instance.DiarySync.GetSyncInfo(Authentication.Instance.LoggedOnUser.ID, task.ID);
                    if (syncInfo == null)
                    {
                        //No sync info so this is a newly created task that should be synced
                        TaskItem outlookTask = (TaskItem)folder.Items.Add(OlItemType.olTaskItem);
                        // Save must come before EntryID and LastModificationTime are read, because
                        // an Outlook item gets its EntryID when it is first saved.
                        outlookTask = ToOutlookTask(outlookTask, task);
                        outlookTask.Save();

                        // The new record stores Outlook's modification time after the save and the
                        // server's modification time. Later runs compare against these to tell
                        // which side changed.
                        DiarySyncInfo newSyncInfo = new DiarySyncInfo();
                        newSyncInfo.DiaryEntity = DiaryEntity.TASK;
                        newSyncInfo.DiaryEntityId = task.ID;
                        newSyncInfo.ExternalReference = outlookTask.EntryID;
                        newSyncInfo.ExternalSyncDate = outlookTask.LastModificationTime;
                        newSyncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(task.LastModifiedDate);
                        newSyncInfo.UserId = Authentication.Instance.LoggedOnUser.ID;
                        // The record is created only after the Outlook save works. If the save
                        // throws, no record exists and the next run tries the create again.
                        BusinessAdapter.Instance.DiarySync.CreateDiarySync(new List<DiarySyncInfo>() { newSyncInfo });

                        // The log entry goes to the caller's list only. Nothing here writes it to
                        // the server.
                        logMessages.Add(new DiarySyncLogMessage(task.Name, string.Format("Created {0} in Outlook", task.Name, task.ID), DiaryEntity.TASK, DiarySyncDirection.TalneViaToOutlook));
                    }
                    else
                    {
                        //Sync info exists so find the outlook item for it and see if it needs updating
                        DiarySyncInfo thisSyncInfo = BusinessAdapter.Instance.DiarySync.GetSyncInfo(Authentication.Instance.LoggedOnUser.ID, task.ID);
                        if (thisSyncInfo == null)
                        {
                            continue;
                        }

                        // The lookup uses the stored EntryID in the task folder's store. A null
                        // result means the task is gone or cannot be opened, and the reminder is
                        // then skipped with its record kept.
                        TaskItem outlookTask = TryGetOutlookTask(thisSyncInfo.ExternalReference, folder.StoreID);
                        if (outlookTask == null)
                        {
                            continue;
                        }

                        bool isFollowUpComplete = task.Status == ReminderStatus.Handled && outlookTask.Status == OlTaskStatus.olTaskComplete;
                        isFollowUpComplete |= task.Status == ReminderStatus.Unhandled && outlookTask.Status == OlTaskStatus.olTaskInProgress;

                        // Only server-side edits count here: the reminder's modified time is
                        // converted to local time and compared with LocalSyncDate. For example,
                        // with LocalSyncDate 09:00 and an edit at 09:30, the task is rewritten;
                        // with no server edit since 09:00, it is skipped even if it changed in
                        // Outlook.
                        bool hasChanged = DateTimeUtil.ToLocalDt(task.LastModifiedDate) > syncInfo.LocalSyncDate;
                        if (!hasChanged)
                        {
                            //Skip changing as the one from the server is same as the local sync info
                            continue;
                        }

                        // The reminder is read again by ID from the server rather than taken from
                        // the list loaded above. If that read returns nothing for the ID, the
                        // reminder is skipped.
                        Dictionary<int, IInfo> serverTasks = BusinessAdapter.Instance.Reminder.GetReminders(new int[] { thisSyncInfo.DiaryEntityId });
                        if (serverTasks.Count == 0 || !serverTasks.ContainsKey(thisSyncInfo.DiaryEntityId))
                        {
                            continue;
                        }

                        ReminderInfo serverTask = serverTasks[thisSyncInfo.DiaryEntityId] as ReminderInfo;
                        outlookTask = ToOutlookTask(outlookTask, serverTask);
                        outlookTask.Save();
                        // Both sync times are refreshed after the save, so on the next run neither
                        // side looks changed until one of them is edited again.
                        thisSyncInfo.ExternalSyncDate = outlookTask.LastModificationTime;

                        thisSyncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(serverTask.LastModifiedDate);
                        BusinessAdapter.Instance.DiarySync.UpdateDiarySyncInfo(thisSyncInfo);

                        logMessages.Add(new DiarySyncLogMessage(serverTask.Name, string.Format("Updated {0} in Outlook", serverTask.Name, serverTask.ID), DiaryEntity.TASK, DiarySyncDirection.TalneViaToOutlook));
                    }
                }
                catch (System.Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            //Now find out what we have deleted on the server
            List<DiarySyncInfo> deletedTasks = BusinessAdapter.Instance.DiarySync.FindDiarySyncForDeletion(Authentication.Instance.LoggedOnUser.ID,
                DiaryEntity.TASK, DateTimeUtil.StartOfDay(DateTime.Now));
            // FindDiarySyncForDeletion is asked for the user's task records, with the start of
            // today as its date. Each Outlook task found this way is deleted first and its record
            // removed after. A record whose Outlook task cannot be found is skipped and kept.
            foreach (DiarySyncInfo deletedTask in deletedTasks)
            {
                TaskItem outlookTask = TryGetOutlookTask(deletedTask.ExternalReference, folder.StoreID);
                if (outlookTask == null)
                {
                    continue;
                }

                
                // The subject is read for the log message before Delete is called on the item.
                logMessages.Add(new DiarySyncLogMessage(outlookTask.Subject, string.Format("Deleted {0} in Outlook", outlookTask.Subject, deletedTask.DiaryEntityId),
                    DiaryEntity.TASK, DiarySyncDirection.TalneViaToOutlook));
                    
                // This loop has no try of its own, so a failure in Delete or DeleteDiarySync ends
                // this pass and goes to the catch in Run.
                outlookTask.Delete();
                BusinessAdapter.Instance.DiarySync.DeleteDiarySync(new List<DiarySyncInfo>() { deletedTask });
            }

            return logMessages;
        }

        /// <summary>
        /// Copies an Outlook task onto the given ReminderInfo and returns the same object. It is
        /// used both for existing reminders and for a fresh ReminderInfo when creating.
        /// </summary>
        private ReminderInfo ToEvolveTask(TaskItem task, ReminderInfo reminderInfo)
        {
            // This reverses the reminder offset used in ToOutlookTask. For example, an Outlook
            // reminder at 09:45 with FollowUpReminder 15 gives a follow-up due at 10:00.
            reminderInfo.FollowUpDueDate = DateTimeUtil.AsLocalDt(task.ReminderTime.AddMinutes(reminderInfo.FollowUpReminder));
            // When the Outlook due date fails either bound check, When falls back to the current
            // local time.
            if (!DateTimeUtil.IsGreaterThanMinValue(task.DueDate) || !DateTimeUtil.IsLessThanMaxValue(task.DueDate))
            {
                reminderInfo.When = DateTimeUtil.AsLocalDt(DateTimeUtil.CurrentLocalTime);
            }
            else
            {
                reminderInfo.When = DateTimeUtil.AsLocalDt(task.DueDate);
            }

            // The subject is limited to 100 characters. It is an empty string when the Outlook
            // subject is null or empty.
            string subject = GetValidString(task.Subject, 100);
            string[] parts = task.Subject.Split(new char[] { '-' });
            // For a case reminder with at least one hyphen, only the text after the last hyphen is
            // kept, trimmed. For example, "C12:Smith - Call back" becomes "Call back", which
            // undoes the prefix added by ToOutlookTask.
            if (reminderInfo.Info is ICaseInfoDescriptor && parts.Length > 1)
            {
                subject = parts[parts.Length - 1].Trim();
            }

            reminderInfo.Subject = subject;
            // Tasks from Outlook are always addressed from and to the logged-on user.
            reminderInfo.ToUser = reminderInfo.FromUser = Authentication.Instance.LoggedOnUser;
            // A completed Outlook task becomes Handled. Any other Outlook status becomes
            // Unhandled, matching the reverse mapping in ToOutlookTask.
            if (task.Status == OlTaskStatus.olTaskComplete)
            {
                reminderInfo.Status = ReminderStatus.Handled;
            }
            else
            {
                reminderInfo.Status = ReminderStatus.Unhandled;
            }

            // This is the reverse of the reminder rule in ToOutlookTask. No Outlook reminder makes
            // the follow-up None. A reminder keeps the follow-up's type.
            if (task.ReminderSet && reminderInfo.FollowUp == FollowUpType.None)
            {
                reminderInfo.FollowUp = FollowUpType.None;
            }
            else if (!task.ReminderSet)
            {
                reminderInfo.FollowUp = FollowUpType.None;
            }

            // The body is limited to 2500 characters, and null becomes an empty string.
            reminderInfo.MessageBody = GetValidString(task.Body, 2500);
            return reminderInfo;
        }

        /// <summary>
        /// Returns null on any exception. This covers an ID that is not found and an item that is
        /// not a TaskItem, because the cast is inside the try.
        /// </summary>
        private TaskItem TryGetOutlookTask(string externalReference, string storeId)
        {
            try
            {
                TaskItem task = (TaskItem)oNS.GetItemFromID(externalReference, storeId);
                return task;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Pulls every item in the Outlook task folder into server reminders. Both the
        /// Outlook-to-server flag and the task flag must be on. Items that are not tasks are
        /// skipped. A task with a record either removes itself when its reminder now belongs to
        /// another user, or updates the reminder when it changed. A task with no record creates a
        /// new reminder and record.
        /// </summary>
        private List<DiarySyncLogMessage> SyncOutlookTasksToEvolve()
        {
            if (!CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_OUTLOOK_TO_OE, false) ||
                !CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_TASKS, false))
            {
                return new List<DiarySyncLogMessage>();
            }

            List<DiarySyncLogMessage> logMessages = new List<DiarySyncLogMessage>();
            string outlookTaskFolderId = CMSConfigurationSettings.AppSettings[CMS.Ui.Diary.Sync.DiarySyncUiController.DIARY_SYNC_TASKS_FOLDER];
            MAPIFolder folder = ResolveEntryIdToFolder(outlookTaskFolderId);

            // Maps Outlook EntryIDs of synced tasks to the server's reminder status. It is read
            // once for the whole folder and used only to spot completion mismatches.
            Dictionary<string, ReminderStatus> syncedReminders = BusinessAdapter.Instance.Reminder.GetSyncedReminderStatuses();

            // The whole folder is walked, with no date filter. Each item has its own try, so a
            // failure on one item is logged and the loop goes on.
            foreach (object taskObj in folder.Items)
            {
                try
                {
                    TaskItem task = taskObj as TaskItem;
                    if (task == null)
                    {
                        continue;
                    }

                    //It is possible that something odd could happen to a sync date e.g. the PC date could be changed hence giving an out of sync condition
                    //To work around that we need to find out if the outlook task is complete and the server task status is different in either state from what it believes
                    bool isCompleted = false;
                    // The flag ends up true exactly when the two sides disagree. That is the case
                    // when Outlook has the task complete but the server status is not Handled, or
                    // when Outlook has it not complete but the server has Handled. A disagreement
                    // forces an update even when the modification time shows no change.
                    if (syncedReminders.ContainsKey(task.EntryID))
                    {
                        if (task.Status == OlTaskStatus.olTaskComplete)
                        {
                            isCompleted = syncedReminders[task.EntryID] != ReminderStatus.Handled;
                        }
                        else
                        {
                            isCompleted = syncedReminders[task.EntryID] == ReminderStatus.Handled;
                        }
                    }

                    // The record is found by the Outlook EntryID and the user ID.
                    DiarySyncInfo syncInfo = BusinessAdapter.Instance.DiarySync.GetSyncInfo(Authentication.Instance.LoggedOnUser.ID, task.EntryID);
                    if (syncInfo != null)
                    {
                        Dictionary<int, IInfo> evolveTasks = BusinessAdapter.Instance.Reminder.GetReminders(new int[] { syncInfo.DiaryEntityId });
                        // A record whose reminder no longer comes back from the server is skipped,
                        // and the Outlook task is left alone.
                        if (evolveTasks.Count == 0)
                        {
                            continue;
                        }

                        ReminderInfo evolveTask = evolveTasks[syncInfo.DiaryEntityId] as ReminderInfo;
                        // A reminder now addressed to another user is unlinked. A record with the
                        // same EntryID, entity ID, type and user is built and passed to
                        // DeleteDiarySync, then the Outlook task itself is deleted.
                        if (evolveTask.ToUser.ID != Authentication.Instance.LoggedOnUser.ID)
                        {
                            DiarySyncInfo syncInfoToDelete = new DiarySyncInfo();
                            syncInfoToDelete.ExternalReference = task.EntryID;
                            syncInfoToDelete.ExternalSyncDate = task.LastModificationTime;
                            syncInfoToDelete.DiaryEntityId = evolveTask.ID;
                            syncInfoToDelete.DiaryEntity = DiaryEntity.TASK;
                            syncInfoToDelete.UserId = Authentication.Instance.LoggedOnUser.ID;
                            syncInfoToDelete.LocalSyncDate = DateTimeUtil.ToLocalDt(evolveTask.LastModifiedDate);
                            BusinessAdapter.Instance.DiarySync.DeleteDiarySync(new List<DiarySyncInfo>() { syncInfoToDelete });

                            task.Delete();
                            logMessages.Add(new DiarySyncLogMessage(evolveTask.Name, string.Format("Deleted reassinged task {0} in Outlook", evolveTask.Name, evolveTask.ID), DiaryEntity.TASK, DiarySyncDirection.OutlookToTalneVia));
                            continue;
                        }

                        // Updates when the completion states disagree, or when Outlook changed the
                        // task after ExternalSyncDate. For example, with ExternalSyncDate 10:00
                        // and a task edited at 10:20, it updates. Task records store
                        // LastModificationTime as read, so the comparison stays in Outlook's own
                        // time, unlike appointment records, which store UTC.
                        if (isCompleted || task.LastModificationTime > syncInfo.ExternalSyncDate)
                        {
                            TaskChange taskChange = new TaskChange(DiarySyncDirection.OutlookToTalneVia, DiarySyncChangeType.Modify);
                            taskChange.OutlookTask = task;
                            taskChange.Reminder = ToEvolveTask(task, evolveTask);

                            // The reminder returned by UpdateReminder supplies the ID and
                            // LastModifiedDate for the refreshed record below.
                            ReminderInfo reminder = BusinessAdapter.Instance.Reminder.UpdateReminder(taskChange.Reminder, Authentication.Instance.LoggedOnUser);
                            // This raises the update notification so the user sees the changed
                            // reminder on the desktop, the same reason given for the create path.
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.UPDATE, reminder));

                            // A new record with current times from both sides is passed to
                            // UpdateDiarySyncInfo.
                            DiarySyncInfo newSyncInfo = new DiarySyncInfo();
                            newSyncInfo.ExternalReference = task.EntryID;
                            newSyncInfo.ExternalSyncDate = task.LastModificationTime;
                            newSyncInfo.DiaryEntityId = reminder.ID;
                            newSyncInfo.DiaryEntity = DiaryEntity.TASK;
                            newSyncInfo.UserId = Authentication.Instance.LoggedOnUser.ID;
                            newSyncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(reminder.LastModifiedDate);

                            BusinessAdapter.Instance.DiarySync.UpdateDiarySyncInfo(newSyncInfo);

                            logMessages.Add(new DiarySyncLogMessage(reminder.Name, string.Format("Updated {0} in Evolve", reminder.Name, reminder.ID), DiaryEntity.TASK, DiarySyncDirection.OutlookToTalneVia));
                        }
                    }
                    else
                    {
                        // There is no sync record for this EntryID, so the task becomes a new
                        // server reminder.
                        TaskChange taskCreate = new TaskChange(DiarySyncDirection.OutlookToTalneVia, DiarySyncChangeType.Create);
                        taskCreate.OutlookTask = task;

                        ReminderInfo evolveTask = new ReminderInfo();
                        taskCreate.Reminder = ToEvolveTask(task, evolveTask);

                        // evolveTask is passed by ref, and its ID and LastModifiedDate are read
                        // from it after the call to fill the record.
                        BusinessAdapter.Instance.Reminder.CreateReminder(ref evolveTask, Authentication.Instance.LoggedOnUser);
                        //We need to do this so that the the user sees the new reminder icon on the desktop
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.REMINDER, NotificationType.CREATE, evolveTask));

                        DiarySyncInfo newSyncInfo = new DiarySyncInfo();
                        newSyncInfo.ExternalReference = task.EntryID;
                        newSyncInfo.ExternalSyncDate = task.LastModificationTime;
                        newSyncInfo.DiaryEntityId = evolveTask.ID;
                        newSyncInfo.DiaryEntity = DiaryEntity.TASK;
                        newSyncInfo.UserId = Authentication.Instance.LoggedOnUser.ID;
                        newSyncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(evolveTask.LastModifiedDate);

                        logMessages.Add(new DiarySyncLogMessage(evolveTask.Name, string.Format("Created {0} in Evolve", evolveTask.Name, evolveTask.ID), DiaryEntity.TASK, DiarySyncDirection.OutlookToTalneVia));

                        // The record is created last, after the reminder and the log entry.
                        BusinessAdapter.Instance.DiarySync.CreateDiarySync(new List<DiarySyncInfo>() { newSyncInfo });
                    }
                }
                catch (System.Exception ex)
                {
                    CMSLogger.Logger.Error(ex);
                }
            }

            return logMessages;
        }

        /// <summary>
        /// Gives callers a non-null string that is cut when it is longer than the limit. Null and
        /// empty both come back as string.Empty, and shorter values are returned unchanged.
        /// </summary>
        private string GetValidString(string value, int length)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            else if (value.Length > length)
            {
                return value.Substring(0, length - 1);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// Turns an Outlook day mask into the diary WeekDays flags as an int, one day at a time.
        /// For example, olMonday | olWednesday gives (int)(WeekDays.Monday | WeekDays.Wednesday).
        /// </summary>
        private int ToEvolveWeekDays(OlDaysOfWeek daysOfWeek)
        {
            WeekDays? days = null;
            // days starts as null, so the first matching day assigns it and later days are OR-ed
            // in. The caller must pass at least one day bit: with none, days stays null and
            // reading Value throws. The daily branch in BuildEvolveAppointment checks for a zero
            // mask before calling.
            if ((daysOfWeek & OlDaysOfWeek.olMonday) == OlDaysOfWeek.olMonday)
            {
                if (days == null)
                {
                    days = WeekDays.Monday;
                }
                else
                {
                    days |= WeekDays.Monday;
                }
            }
            if ((daysOfWeek & OlDaysOfWeek.olTuesday) == OlDaysOfWeek.olTuesday)
            {
                if (days == null)
                {
                    days = WeekDays.Tuesday;
                }
                else
                {
                    days |= WeekDays.Tuesday;
                }
            }
            if ((daysOfWeek & OlDaysOfWeek.olWednesday) == OlDaysOfWeek.olWednesday)
            {
                if (days == null)
                {
                    days = WeekDays.Wednesday;
                }
                else
                {
                    days |= WeekDays.Wednesday;
                }
            }
            if ((daysOfWeek & OlDaysOfWeek.olThursday) == OlDaysOfWeek.olThursday)
            {
                if (days == null)
                {
                    days = WeekDays.Thursday;
                }
                else
                {
                    days |= WeekDays.Thursday;
                }
            }
            if ((daysOfWeek & OlDaysOfWeek.olFriday) == OlDaysOfWeek.olFriday)
            {
                if (days == null)
                {
                    days = WeekDays.Friday;
                }
                else
                {
                    days |= WeekDays.Friday;
                }
            }
            if ((daysOfWeek & OlDaysOfWeek.olSaturday) == OlDaysOfWeek.olSaturday)
            {
                if (days == null)
                {
                    days = WeekDays.Saturday;
                }
                else
                {
                    days |= WeekDays.Saturday;
                }
            }
            if ((daysOfWeek & OlDaysOfWeek.olSunday) == OlDaysOfWeek.olSunday)
            {
                if (days == null)
                {
                    days = WeekDays.Sunday;
                }
                else
                {
                    days |= WeekDays.Sunday;
                }
            }

            return (int)days.Value;
        }

        /// <summary>
        /// Writes an Outlook appointment onto a diary appointment and returns it in a wrapper with
        /// an empty exception list. When given null, it first creates a new diary appointment in
        /// the user's default calendar.
        /// </summary>
        private AppointmentToExceptionCollection BuildEvolveAppointment(IDiaryAppointment evolveApt, AppointmentItem olAppointment)
        {
            if (evolveApt == null)
            {
                evolveApt = new DiaryAppointment();
                evolveApt.CalendarId = _calendarSession.GetDefaultCalendarIdForUser(Authentication.Instance.LoggedOnUser.ID);
            }

            // Subject, location and message are limited to 100, 150 and 1000 characters through
            // GetValidString.
            evolveApt.Subject = GetValidString(olAppointment.Subject, 100);
            evolveApt.Location = GetValidString(olAppointment.Location, 150);

            evolveApt.StartDate = DateTimeUtil.AsLocalDt(olAppointment.Start);
            evolveApt.EndDate = DateTimeUtil.AsLocalDt(olAppointment.End);
            evolveApt.Message = GetValidString(olAppointment.Body, 1000);

            // Only the master item of a recurring series carries a pattern here. For single
            // appointments and occurrences, any pattern already on the diary appointment is left
            // as it was.
            if (olAppointment.RecurrenceState == OlRecurrenceState.olApptMaster)
            {
                RecurrencePattern recurrencePattern = olAppointment.GetRecurrencePattern();

                if (evolveApt.RecurrencePattern == null)
                {
                    evolveApt.RecurrencePattern = new DiaryRecurrence();
                }

                // Outlook gives the duration in minutes. For example, 90 becomes a TimeSpan of 1
                // hour 30 minutes, the inverse of the TotalMinutes cast in
                // SetDiaryEntryIntoOutlookAppointment.
                evolveApt.RecurrencePattern.Duration = new TimeSpan(0, recurrencePattern.Duration, 0);
                // The pattern's start day is combined with the time of day of the appointment's
                // start. For example, a pattern starting on some day and an appointment at 09:30
                // give 09:30 on that day. The end below is built the same way from the pattern end
                // date and the appointment's end time.
                evolveApt.RecurrencePattern.RecurrenceStart = DateTimeUtil.AsLocalDt(new DateTime(
                    recurrencePattern.PatternStartDate.Year,
                    recurrencePattern.PatternStartDate.Month,
                    recurrencePattern.PatternStartDate.Day,
                    olAppointment.Start.Hour,
                    olAppointment.Start.Minute,
                    olAppointment.Start.Second));

                evolveApt.RecurrencePattern.RecurrenceEnd = DateTimeUtil.AsLocalDt(new DateTime(
                    recurrencePattern.PatternEndDate.Year,
                    recurrencePattern.PatternEndDate.Month,
                    recurrencePattern.PatternEndDate.Day,
                    olAppointment.End.Hour,
                    olAppointment.End.Minute,
                    olAppointment.End.Second));

                evolveApt.RecurrencePattern.OccurrenceCount = recurrencePattern.Occurrences;
                // Every pattern that has an end is stored as an occurrence-count range, using the
                // Occurrences value copied just above.
                if (recurrencePattern.NoEndDate)
                {
                    evolveApt.RecurrencePattern.Range = (int)RecurrenceRange.NoEndDate;
                }
                else
                {
                    evolveApt.RecurrencePattern.Range = (int)RecurrenceRange.OccurrenceCount;
                }

                // Month starts as the month of the pattern start. The yearly branch below replaces
                // it with MonthOfYear.
                evolveApt.RecurrencePattern.Month = recurrencePattern.PatternStartDate.Month;
                evolveApt.RecurrencePattern.Periodicity = recurrencePattern.Interval;

                if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursDaily)
                {
                    //0 days mask means every day
                    if (recurrencePattern.DayOfWeekMask != 0)
                    {
                        // A non-zero mask lists the days. A zero mask is stored as EveryDay, which
                        // also keeps ToEvolveWeekDays from being called with no day bits.
                        evolveApt.RecurrencePattern.WeekDays = ToEvolveWeekDays(recurrencePattern.DayOfWeekMask);
                    }
                    else
                    {
                        evolveApt.RecurrencePattern.WeekDays = (int)WeekDays.EveryDay;
                    }

                    evolveApt.RecurrencePattern.RecurrenceType = (int)RecurrenceType.Daily;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursWeekly)
                {
                    evolveApt.RecurrencePattern.WeekDays = ToEvolveWeekDays(recurrencePattern.DayOfWeekMask);
                    evolveApt.RecurrencePattern.RecurrenceType = (int)RecurrenceType.Weekly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursMonthly)
                {
                    // WeekOfMonth None marks the day-of-month form.
                    // SetDiaryEntryIntoOutlookAppointment tests this value to choose
                    // olRecursMonthly over olRecursMonthNth.
                    evolveApt.RecurrencePattern.DayNumber = recurrencePattern.DayOfMonth;
                    evolveApt.RecurrencePattern.WeekOfMonth = (int)WeekOfMonth.None;
                    evolveApt.RecurrencePattern.RecurrenceType = (int)RecurrenceType.Monthly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursMonthNth)
                {
                    evolveApt.RecurrencePattern.WeekDays = ToEvolveWeekDays(recurrencePattern.DayOfWeekMask);
                    // For the Nth form, Outlook's Instance is stored as WeekOfMonth and the day
                    // mask as WeekDays. For example, the second Tuesday gives Tuesday with
                    // Instance 2.
                    evolveApt.RecurrencePattern.WeekOfMonth = recurrencePattern.Instance;
                    evolveApt.RecurrencePattern.RecurrenceType = (int)RecurrenceType.Monthly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearly)
                {
                    // Yearly on a fixed date stores the day and MonthOfYear.
                    evolveApt.RecurrencePattern.DayNumber = recurrencePattern.DayOfMonth;
                    evolveApt.RecurrencePattern.Month = recurrencePattern.MonthOfYear;
                    evolveApt.RecurrencePattern.RecurrenceType = (int)RecurrenceType.Yearly;
                }
                else if (recurrencePattern.RecurrenceType == OlRecurrenceType.olRecursYearNth)
                {
                    evolveApt.RecurrencePattern.WeekDays = ToEvolveWeekDays(recurrencePattern.DayOfWeekMask);
                    evolveApt.RecurrencePattern.WeekOfMonth = recurrencePattern.Instance;
                    evolveApt.RecurrencePattern.RecurrenceType = (int)RecurrenceType.Yearly;
                }

                foreach (Microsoft.Office.Interop.Outlook.Exception exception in recurrencePattern.Exceptions)
                {
                }
            }

            // The calendar is set to the user's default for every appointment, including an
            // existing one passed in.
            evolveApt.CalendarId = _calendarSession.GetDefaultCalendarIdForUser(Authentication.Instance.LoggedOnUser.ID);
            // The same reminder mapping as in ToEvolveTask. The Outlook minutes are copied only
            // for a follow-up of None.
            if (olAppointment.ReminderSet && evolveApt.FollowUp == FollowUpType.None)
            {
                evolveApt.FollowUp = FollowUpType.None;
                evolveApt.FollowUpReminder = olAppointment.ReminderMinutesBeforeStart;
            }
            else if (!olAppointment.ReminderSet)
            {
                evolveApt.FollowUp = FollowUpType.None;
            }

            // Callers read only the Appointment from the wrapper.
            return new AppointmentToExceptionCollection(evolveApt, new List<IDiaryAppointment>());
        }

        /// <summary>
        /// Returns the start of today less the configured number of days, capped at five. For
        /// example, setting "3" gives three days before today's start, and "10" is cut to 5. A
        /// setting that does not parse is caught, and the result stays at the start of today.
        /// </summary>
        private DateTime SyncFrom()
        {
            DateTime fromDate = DateTimeUtil.StartOfDay(DateTime.Now);

            // The default is the DiarySyncFrom.Last5Days value formatted as a decimal string, so
            // it goes through the same int.Parse as a stored setting.
            string diaryAppointmentFromSetting = CMSConfigurationSettings.GetConfigString(OutlookDiarySync.DIARY_SYNC_APPOINTMENTS_FROM,
                ((int)DiarySyncFrom.Last5Days).ToString("D"));
            int daysOffset = 0;
            try
            {
                daysOffset = int.Parse(diaryAppointmentFromSetting);
                if (daysOffset > 5)
                {
                    daysOffset = 5;
                }

                fromDate = fromDate.Subtract(new TimeSpan(daysOffset, 0, 0, 0, 0));
            }
            catch (System.Exception innerException)
            {
            }

            return fromDate;
        }

        /// <summary>
        /// Pulls Outlook appointments starting at or after SyncFrom into the diary. Both the
        /// Outlook-to-server flag and the appointment flag must be on. Appointments with no sync
        /// record are created in the default calendar, and those changed in Outlook since the last
        /// sync are updated.
        /// </summary>
        private List<DiarySyncLogMessage> SyncOutlookAppointmentsToEvolve()
        {
            if (!CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_OUTLOOK_TO_OE, false) ||
                !CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_APPOINTMENTS, false))
            {
                return new List<DiarySyncLogMessage>();
            }

            List<DiarySyncLogMessage> logMessages = new List<DiarySyncLogMessage>();

            DateTime fromDate = SyncFrom();
            try
            {
                string outlookAppointmentFolderId = CMSConfigurationSettings.AppSettings[CMS.Ui.Diary.Sync.DiarySyncUiController.DIARY_SYNC_APPOINTMENTS_FOLDER];
                MAPIFolder folder = ResolveEntryIdToFolder(outlookAppointmentFolderId);

                //Find appointments with a start time of now or greater
                string strDate = fromDate.ToString("dd-MM-yyyy HH:mm");
                // The date is written day-month-year with 24-hour time into Outlook's Find filter.
                // For example, a start of midnight gives a value ending in "00:00".
                string filter = string.Format("[Start] >= '{0}'", strDate);
                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug("Searching for appointments using filter-" + filter);
                }

                // Items is kept in a local because FindNext continues the last Find made on that
                // same Items object. Reading folder.Items again would give a collection with no
                // search in progress.
                Items folderItems = folder.Items;
                object found = folderItems.Find(filter);
                // Find and FindNext return null when there are no more matches, which ends the
                // loop.
                while (found != null)
                {
                    try 
                    {
                        AppointmentItem appointment = found as AppointmentItem;
                        // FindNext must be called before continue. Without it, found stays the
                        // same item and the loop never ends.
                        if (appointment == null)
                        {
                            CMSLogger.Logger.Warn("Search for appointments returned non appointment or null");
                            found = folderItems.FindNext();
                            continue;
                        }

                        // This lookup is keyed by the Outlook EntryID.
                        DiarySyncInfo syncInfo = BusinessAdapter.Instance.DiarySync.GetSyncInfo(Authentication.Instance.LoggedOnUser.ID, appointment.EntryID);
                        if (syncInfo == null)
                        {
                            //No sync so create a new one
                            AppointmentToExceptionCollection appointments = BuildEvolveAppointment(null, appointment);
                            // Passing null to BuildEvolveAppointment makes a new diary appointment
                            // in the user's default calendar.
                            AppointmentCreateResult result = _calendarSession.CreateAppointment(appointments.Appointment, null);

                            //We need to do this so that the the user sees the new diary entry when navigating to it
                            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.CREATE, result.Appointment));

                            //Save the sync info so that subsequent times we can check if the item has changed
                            syncInfo = new DiarySyncInfo();
                            syncInfo.DiaryEntity = DiaryEntity.APPOINTMENT;
                            syncInfo.DiaryEntityId = result.Appointment.ID;
                            syncInfo.ExternalReference = appointment.EntryID;
                            // Appointment records store Outlook's modification time in UTC, and
                            // the change check below turns it back into local time.
                            syncInfo.ExternalSyncDate = appointment.LastModificationTime.ToUniversalTime();
                            syncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(result.Appointment.ModifiedDate);
                            syncInfo.UserId = Authentication.Instance.LoggedOnUser.ID;

                            BusinessAdapter.Instance.DiarySync.CreateDiarySync(new List<DiarySyncInfo>() { syncInfo });

                            logMessages.Add(new DiarySyncLogMessage(appointment.Subject, "Created", DiaryEntity.APPOINTMENT, DiarySyncDirection.OutlookToTalneVia));
                        }
                        else
                        {
                            //Check if we need to update e.g. its changed
                            bool hasChanged = appointment.LastModificationTime > DateTimeUtil.ToLocalDt(syncInfo.ExternalSyncDate);
                            // The stored UTC time is converted to local before it is compared with
                            // Outlook's local LastModificationTime. For example, a record of 09:00
                            // UTC on a machine at UTC+1 becomes 10:00, so an edit at 10:05
                            // triggers an update.
                            if (hasChanged)
                            {
                                // The existing diary appointment is loaded and written over by
                                // BuildEvolveAppointment, so fields not set there keep their
                                // stored values.
                                IDiaryAppointment thisEvolveApt = _calendarSession.GetAppointmentById(syncInfo.DiaryEntityId);
                                AppointmentToExceptionCollection appointments = BuildEvolveAppointment(thisEvolveApt, appointment);
                                AppointmentUpdateResult result = _calendarSession.UpdateAppointment(appointments.Appointment, null);
                                
                                //We need to do this so that the the user sees the updated diary entry when navigating to it
                                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.UPDATE, result.Appointment));
                                // Both sync times are refreshed, so the next run sees no change
                                // until one side is edited again.
                                syncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(result.Appointment.ModifiedDate);

                                syncInfo.ExternalSyncDate = appointment.LastModificationTime.ToUniversalTime();

                                BusinessAdapter.Instance.DiarySync.UpdateDiarySyncInfo(syncInfo);

                                logMessages.Add(new DiarySyncLogMessage(appointment.Subject, "Updated", DiaryEntity.APPOINTMENT, DiarySyncDirection.OutlookToTalneVia));
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }

                    // FindNext sits outside the per-item try, so the search still advances after
                    // an item fails.
                    found = folderItems.FindNext();
                }
            }
            catch (System.Exception ex)
            {
                // A failure outside the item loop, for example in resolving the folder or in Find,
                // ends only this pass. Run goes on to the next one.
                CMSLogger.Logger.Error(ex);
            }

            return logMessages;
        }

        /// <summary>
        /// Pushes diary appointments in the user's default calendar, from SyncFrom up to a hundred
        /// years ahead, into the Outlook appointment folder. Appointments with no record are
        /// created in Outlook. Those whose server modified time is after LocalSyncDate are written
        /// over their Outlook item. Outlook items for records reported for deletion are then
        /// removed.
        /// </summary>
        private List<DiarySyncLogMessage> SyncEvolveAppointmentsToOutlook()
        {
            if (!CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_OE_TO_OUTLOOK, false) ||
                !CMSConfigurationSettings.GetConfigBoolean(OutlookDiarySync.DIARY_SYNC_APPOINTMENTS, false))
            {
                return new List<DiarySyncLogMessage>();
            }

            List<DiarySyncLogMessage> logMessages = new List<DiarySyncLogMessage>();

            DateTime fromDate = SyncFrom();
            try
            {
                string outlookAppointmentFolderId = CMSConfigurationSettings.AppSettings[CMS.Ui.Diary.Sync.DiarySyncUiController.DIARY_SYNC_APPOINTMENTS_FOLDER];
                MAPIFolder folder = ResolveEntryIdToFolder(outlookAppointmentFolderId);

                // This pass resolves its own calendar session rather than using _calendarSession,
                // and it reads only the default calendar's appointments.
                IDiaryCalendarMgmtSession calendarSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                int defaultCalendarId = calendarSession.GetDefaultCalendarIdForUser(Authentication.Instance.LoggedOnUser.ID);
                List<IDiaryAppointment> appointments = calendarSession.GetAppointments(fromDate, DateTime.Now.AddYears(100), new List<int> { defaultCalendarId });

                foreach (IDiaryAppointment evolveApt in appointments)
                {
                    // Only entries whose RecurrenceExceptionIndex is -1 are synced. All others are
                    // skipped.
                    if (evolveApt.RecurrenceExceptionIndex != -1)
                    {
                        continue;
                    }

                    try
                    {
                        // This lookup is keyed by the diary appointment ID.
                        DiarySyncInfo syncInfo = BusinessAdapter.Instance.DiarySync.GetSyncInfo(Authentication.Instance.LoggedOnUser.ID, evolveApt.ID);
                        if (syncInfo == null)
                        {
                            //No sync so create a new one
                            AppointmentItem olAppointment = GenerateOutlookAppointmentFromDiaryEntry(evolveApt, folder);
                            // Save comes before EntryID is read, so the record gets the ID Outlook
                            // assigns on the first save.
                            olAppointment.Save();
                            //Save the sync info so that subsequent times we can check if the item has changed
                            syncInfo = new DiarySyncInfo();
                            syncInfo.DiaryEntity = DiaryEntity.APPOINTMENT;
                            syncInfo.DiaryEntityId = evolveApt.ID;
                            syncInfo.ExternalReference = olAppointment.EntryID;
                            syncInfo.ExternalSyncDate = olAppointment.LastModificationTime.ToUniversalTime();
                            syncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(evolveApt.ModifiedDate);
                            syncInfo.UserId = Authentication.Instance.LoggedOnUser.ID;

                            BusinessAdapter.Instance.DiarySync.CreateDiarySync(new List<DiarySyncInfo>() { syncInfo });

                            logMessages.Add(new DiarySyncLogMessage(evolveApt.Subject, "Created", DiaryEntity.APPOINTMENT, DiarySyncDirection.TalneViaToOutlook));
                        }
                        else
                        {
                            // A record whose Outlook item cannot be opened is skipped and kept.
                            AppointmentItem olAppointment = TryGetOutlookAppointment(syncInfo.ExternalReference, folder.StoreID);
                            if (olAppointment == null)
                            {
                                continue;
                            }

                            //Check if we need to update e.g. its changed
                            bool hasChanged = DateTimeUtil.ToLocalDt(evolveApt.ModifiedDate) > syncInfo.LocalSyncDate;
                            // Only server-side edits count here. For example, with LocalSyncDate
                            // 09:00 and a diary edit at 09:30, the Outlook item is rewritten.
                            if (hasChanged)
                            {
                                // The item is passed by ref and filled in place, then saved so
                                // that its new LastModificationTime can be stored.
                                SetDiaryEntryIntoOutlookAppointment(evolveApt, ref olAppointment);
                                olAppointment.Save();
                                syncInfo.LocalSyncDate = DateTimeUtil.ToLocalDt(evolveApt.ModifiedDate);

                                syncInfo.ExternalSyncDate = olAppointment.LastModificationTime.ToUniversalTime();

                                BusinessAdapter.Instance.DiarySync.UpdateDiarySyncInfo(syncInfo);

                                logMessages.Add(new DiarySyncLogMessage(evolveApt.Subject, "Updated", DiaryEntity.APPOINTMENT, DiarySyncDirection.TalneViaToOutlook));
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                }

                //Now find out what we have deleted on the server
                List<DiarySyncInfo> deletedTasks = BusinessAdapter.Instance.DiarySync.FindDiarySyncForDeletion(Authentication.Instance.LoggedOnUser.ID,
                    DiaryEntity.APPOINTMENT, DateTimeUtil.StartOfDay(DateTime.Now));
                // Each record the server reports for deletion has its own try. The Outlook item is
                // deleted after its subject is read for the log.
                foreach (DiarySyncInfo deletedTask in deletedTasks)
                {
                    try
                    {
                        AppointmentItem outlookTask = TryGetOutlookAppointment(deletedTask.ExternalReference, folder.StoreID);
                        if (outlookTask == null)
                        {
                            continue;
                        }

                        logMessages.Add(new DiarySyncLogMessage(outlookTask.Subject, string.Format("Deleted {0} from Outlook", outlookTask.Subject, deletedTask.DiaryEntityId),
                            DiaryEntity.APPOINTMENT, DiarySyncDirection.TalneViaToOutlook));

                        outlookTask.Delete();
                    }
                    catch (System.Exception ex)
                    {
                        CMSLogger.Logger.Error(ex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            return logMessages;
        }

        /// <summary>
        /// Returns null on any exception, including an item that is not an AppointmentItem. Callers
        /// pass the folder's StoreID as the second argument.
        /// </summary>
        private AppointmentItem TryGetOutlookAppointment(string outlookReference, string folderId)
        {
            try
            {
                return (AppointmentItem)this.oNS.GetItemFromID(outlookReference, folderId);
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the folder EntryID cannot be resolved. The store ID is passed as null.
        /// </summary>
        private MAPIFolder ResolveEntryIdToFolder(string folderEntryId)
        {
            try
            {
                object missing = null;
                MAPIFolder folder = this.oNS.GetFolderFromID(folderEntryId, missing);
                return folder;
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Makes the Outlook item that a diary entry will be written into. An entry with a
        /// recurrence parent ID other than -1 maps to an occurrence of the parent's Outlook series.
        /// Any other entry becomes a new item in the given folder. In both cases the fields are
        /// then filled by SetDiaryEntryIntoOutlookAppointment.
        /// </summary>
        private AppointmentItem GenerateOutlookAppointmentFromDiaryEntry(IDiaryAppointment diaryEntryInfo, MAPIFolder appointmentFolder)
        {

            AppointmentItem olAppointment = null;
            if (diaryEntryInfo.RecurrenceParentId != -1)
            {
                string outlookParentReference = BusinessAdapter.Instance.DiarySync.GetOutlookId(diaryEntryInfo.RecurrenceParentId);
                // The parent's Outlook ID comes from the sync store. Missing.Value as store ID
                // makes Outlook look in its default store.
                AppointmentItem parentItem = (AppointmentItem)oNS.GetItemFromID(outlookParentReference, Missing.Value);
                if (parentItem != null)
                {
                    RecurrencePattern recurrencePattern = parentItem.GetRecurrencePattern();
                    if (recurrencePattern != null)
                    {
                        DateTime occurDate = DateTimeUtil.ToLocalDt(diaryEntryInfo.StartDate);
                        // GetOccurrence needs the start date and time of one occurrence of the
                        // series, so the entry's start is converted to local time first.
                        olAppointment = recurrencePattern.GetOccurrence(occurDate);
                    }
                }
            }
            else
            {
                olAppointment = (AppointmentItem)appointmentFolder.Items.Add(OlItemType.olAppointmentItem);
            }

            SetDiaryEntryIntoOutlookAppointment(diaryEntryInfo, ref olAppointment);

            return olAppointment;
        }

        /// <summary>
        /// Writes a diary appointment onto an Outlook appointment in place. The order matters: the
        /// recurrence is cleared first when the diary entry has none, so the IsRecurring test then
        /// sees the updated state. Start and End are set only on single appointments, while a
        /// series takes its times from the pattern. Errors are logged and rethrown, so the callers'
        /// catches still see them.
        /// </summary>
        private void SetDiaryEntryIntoOutlookAppointment(IDiaryAppointment diaryEntryInfo, ref AppointmentItem appItem)
        {
            try
            {
                // A diary entry without a pattern turns a recurring Outlook item back into a
                // single appointment before the other fields are set.
                if (diaryEntryInfo.RecurrencePattern == null &&
                    appItem.IsRecurring)
                {
                    appItem.ClearRecurrencePattern();
                }

                appItem.Subject = diaryEntryInfo.Subject;
                appItem.Location = diaryEntryInfo.Location;

                if (!appItem.IsRecurring)
                {
                    // Start and end are rounded down to the minute. For example, 09:30:45 becomes
                    // 09:30:00.
                    appItem.Start = DateTimeUtil.RoundDown(DateTimeUtil.ToLocalDt(diaryEntryInfo.StartDate), new TimeSpan(0, 1, 0));
                    appItem.End = DateTimeUtil.RoundDown(DateTimeUtil.ToLocalDt(diaryEntryInfo.EndDate), new TimeSpan(0, 1, 0));
                }

                appItem.Body = diaryEntryInfo.Message;
                // A follow-up of None means no reminder. FollowUpReminder of -1 keeps Outlook's own
                // lead time.
                appItem.ReminderSet = diaryEntryInfo.FollowUp == FollowUpType.None ? false : true;
                // A FollowUpReminder of -1 leaves Outlook's current lead time unchanged.
                if (appItem.ReminderSet && diaryEntryInfo.FollowUpReminder != -1)
                {
                    appItem.ReminderMinutesBeforeStart = diaryEntryInfo.FollowUpReminder;
                }

                // Calling GetRecurrencePattern on an item that is not recurring makes Outlook
                // create a pattern, so this is how a single appointment becomes a series.
                if (diaryEntryInfo.RecurrencePattern != null)
                {
                    RecurrencePattern recurrencePattern = appItem.GetRecurrencePattern();

                    // Only the date part is used for the pattern start. The time of day comes from
                    // StartTime on the next lines.
                    recurrencePattern.PatternStartDate = DateTimeUtil.ToLocalDt(diaryEntryInfo.RecurrencePattern.RecurrenceStart).Date;
                    // The TimeSpan becomes whole minutes. For example, 1 hour 30 minutes gives 90.
                    recurrencePattern.Duration = (int)diaryEntryInfo.RecurrencePattern.Duration.TotalMinutes;
                    recurrencePattern.StartTime = DateTimeUtil.RoundDown(DateTimeUtil.ToLocalDt(diaryEntryInfo.RecurrencePattern.RecurrenceStart), new TimeSpan(0, 1, 0));
                    RecurrenceRange range = (RecurrenceRange)diaryEntryInfo.RecurrencePattern.Range;

                    // The pattern end time comes from the appointment's EndDate, rounded down to
                    // the minute, not from the pattern's RecurrenceEnd.
                    recurrencePattern.EndTime = DateTimeUtil.RoundDown(DateTimeUtil.ToLocalDt(diaryEntryInfo.EndDate), new TimeSpan(0, 1, 0));
                    recurrencePattern.Occurrences = diaryEntryInfo.RecurrencePattern.OccurrenceCount;
                    // An end date is set only for ranges other than NoEndDate. An open-ended range
                    // sets NoEndDate instead.
                    if (range != RecurrenceRange.NoEndDate)
                    {
                        recurrencePattern.NoEndDate = false;
                        recurrencePattern.PatternEndDate = DateTimeUtil.ToLocalDt(diaryEntryInfo.RecurrencePattern.RecurrenceEnd).Date;
                    }
                    else
                    {
                        recurrencePattern.NoEndDate = true;
                    }

                    // Periodicity becomes Outlook's Interval. For example, 2 on a weekly pattern
                    // means every other week.
                    recurrencePattern.Interval = diaryEntryInfo.RecurrencePattern.Periodicity;

                    //Daily
                    if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)RecurrenceType.Daily)
                    {
                        // Daily patterns set no day mask here.
                        recurrencePattern.RecurrenceType = OlRecurrenceType.olRecursDaily;
                    }
                    //Weekly
                    else if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)RecurrenceType.Weekly)
                    {
                        recurrencePattern.RecurrenceType = OlRecurrenceType.olRecursWeekly;
                        // The diary WeekDays int is cast back to the flags enum and turned into
                        // Outlook's day mask.
                        recurrencePattern.DayOfWeekMask = ToOutlookDaysOfWeek((WeekDays)diaryEntryInfo.RecurrencePattern.WeekDays);
                    }
                    else if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)RecurrenceType.Monthly)
                    {
                        // WeekOfMonth None picks the day-of-month form. Any other value is used as
                        // Outlook's Instance for the Nth-weekday form, mirroring
                        // BuildEvolveAppointment.
                        WeekOfMonth weekOfMonth = (WeekOfMonth)diaryEntryInfo.RecurrencePattern.WeekOfMonth;
                        //Monthly
                        if (weekOfMonth == WeekOfMonth.None)
                        {
                            recurrencePattern.RecurrenceType = OlRecurrenceType.olRecursMonthly;
                            recurrencePattern.DayOfMonth = diaryEntryInfo.RecurrencePattern.DayNumber;
                        }
                        //Monthly Nth
                        else
                        {
                            recurrencePattern.RecurrenceType = OlRecurrenceType.olRecursMonthNth;
                            recurrencePattern.DayOfWeekMask = ToOutlookDaysOfWeek((WeekDays)diaryEntryInfo.RecurrencePattern.WeekDays);
                            recurrencePattern.Instance = diaryEntryInfo.RecurrencePattern.WeekOfMonth;

                        }
                    }
                    //Yearly
                    else if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)RecurrenceType.Yearly)
                    {
                        // Yearly patterns use the same WeekOfMonth test as monthly ones to choose
                        // between a fixed date and an Nth weekday.
                        WeekOfMonth weekOfMonth = (WeekOfMonth)diaryEntryInfo.RecurrencePattern.WeekOfMonth;
                        //Yearly
                        if (weekOfMonth == WeekOfMonth.None)
                        {
                            recurrencePattern.RecurrenceType = OlRecurrenceType.olRecursYearly;
                            recurrencePattern.DayOfMonth = diaryEntryInfo.RecurrencePattern.DayNumber;
                            recurrencePattern.MonthOfYear = diaryEntryInfo.RecurrencePattern.Month;
                        }
                        //Yearly Nth
                        else
                        {
                            recurrencePattern.RecurrenceType = OlRecurrenceType.olRecursYearNth;
                            recurrencePattern.DayOfWeekMask = ToOutlookDaysOfWeek((WeekDays)diaryEntryInfo.RecurrencePattern.WeekDays);
                            recurrencePattern.Instance = diaryEntryInfo.RecurrencePattern.WeekOfMonth;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A general message is logged and the exception is rethrown, so the callers'
                // per-item catches still log it and skip that item.
                CMSLogger.Logger.Error("Failed to set appointment info from Lumen Desk into outlook appointment");
                throw ex;
            }
        }

        /// <summary>
        /// Reverses ToEvolveWeekDays, building an Outlook day mask one day at a time. For example,
        /// WeekDays.Monday | WeekDays.Friday gives olMonday | olFriday.
        /// </summary>
        private OlDaysOfWeek ToOutlookDaysOfWeek(WeekDays deWeekDays)
        {
            OlDaysOfWeek? olDaysOfWeek = null;
            if ((deWeekDays & WeekDays.Monday) == WeekDays.Monday)
            {
                if (olDaysOfWeek == null)
                {
                    olDaysOfWeek = OlDaysOfWeek.olMonday;
                }
                else
                {
                    olDaysOfWeek |= OlDaysOfWeek.olMonday;
                }
            }
            if ((deWeekDays & WeekDays.Tuesday) == WeekDays.Tuesday)
            {
                if (olDaysOfWeek == null)
                {
                    olDaysOfWeek = OlDaysOfWeek.olTuesday;
                }
                else
                {
                    olDaysOfWeek |= OlDaysOfWeek.olTuesday;
                }
            }
            if ((deWeekDays & WeekDays.Wednesday) == WeekDays.Wednesday)
            {
                if (olDaysOfWeek == null)
                {
                    olDaysOfWeek = OlDaysOfWeek.olWednesday;
                }
                else
                {
                    olDaysOfWeek |= OlDaysOfWeek.olWednesday;
                }
            }
            if ((deWeekDays & WeekDays.Thursday) == WeekDays.Thursday)
            {
                if (olDaysOfWeek == null)
                {
                    olDaysOfWeek = OlDaysOfWeek.olThursday;
                }
                else
                {
                    olDaysOfWeek |= OlDaysOfWeek.olThursday;
                }
            }
            if ((deWeekDays & WeekDays.Friday) == WeekDays.Friday)
            {
                if (olDaysOfWeek == null)
                {
                    olDaysOfWeek = OlDaysOfWeek.olFriday;
                }
                else
                {
                    olDaysOfWeek |= OlDaysOfWeek.olFriday;
                }
            }
            if ((deWeekDays & WeekDays.Saturday) == WeekDays.Saturday)
            {
                if (olDaysOfWeek == null)
                {
                    olDaysOfWeek = OlDaysOfWeek.olSaturday;
                }
                else
                {
                    olDaysOfWeek |= OlDaysOfWeek.olSaturday;
                }
            }
            if ((deWeekDays & WeekDays.Sunday) == WeekDays.Sunday)
            {
                if (olDaysOfWeek == null)
                {
                    olDaysOfWeek = OlDaysOfWeek.olSunday;
                }
                else
                {
                    olDaysOfWeek |= OlDaysOfWeek.olSunday;
                }
            }

            // With no day flags set, olDaysOfWeek is still null here and reading Value throws, so
            // callers must pass at least one day.
            return olDaysOfWeek.Value;
        }

    }
}
