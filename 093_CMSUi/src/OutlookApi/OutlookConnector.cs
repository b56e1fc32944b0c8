/*
 * Two-way bridge between Outlook (through its COM interop) and the application's reminders, diary
 * appointments and data-driven contacts. The constructor logs on to the MAPI namespace, and the
 * folder and item lookups go through that shared namespace. Outbound, the Generate and Update
 * methods copy a reminder, diary entry or contact onto an Outlook item, and SaveWithSyncDate then
 * stamps it with a "sync time" user property and saves it. Inbound, the Populate methods scan a
 * folder and compare each item's last-modification time with that stamp. An unstamped item becomes
 * a Create change and one edited more than a minute away from its stamp becomes a Modify change,
 * carrying a ReminderInfo, IDiaryAppointment or IDataDrivenInfo built from it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using OButils=Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook;
using CMS.Diary.Calendar.Shared;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Reminder;
using CMS.Ui.Diary.Sync;

namespace CMS.Ui.OutlookApi
{
	/// <summary>
	/// Holds one logged-on Outlook namespace for its lifetime; every lookup, create and update
	/// below runs against that session, so an instance cannot be used before Connect has succeeded
	/// in the constructor.
	/// </summary>
	public class OutlookConnector : IOutlookConnector, IDisposable
	{
		/// <summary>
		/// Outlook application object on which Dispose calls Quit when this field is not null.
		/// </summary>
		private Microsoft.Office.Interop.Outlook.Application objOutlook = null;
		/// <summary>
		/// MAPI namespace set by Connect and used for folder picking, default-folder access and
		/// every GetItemFromID/GetFolderFromID call.
		/// </summary>
		private Microsoft.Office.Interop.Outlook.NameSpace oNS = null;

		/// <summary>
		/// Name of the Outlook user property that SaveWithSyncDate writes and the Populate scans
		/// read; an item without it is treated as never synced, so changing this text makes every
		/// existing item look new.
		/// </summary>
		private static string SYNC_DATE_KEY = "Evolve Sync Time";

		/// <summary>
		/// Connecting here means constructing the object starts or attaches to Outlook and logs on,
		/// and any failure to do so surfaces from the constructor.
		/// </summary>
		public OutlookConnector()
		{
			Connect();
		}

		/// <summary>
		/// Shows Outlook's folder picker dialog; the result is null when the user cancels.
		/// </summary>
		public MAPIFolder SelectFolder()
		{
			return oNS.PickFolder();
		}

		/// <summary>
		/// Only ends the Outlook application when objOutlook holds one; the namespace in oNS is
		/// left as is.
		/// </summary>
		public void Dispose()
		{
			if (objOutlook != null)
			{
				objOutlook.Quit();
			}
		}

		/// <summary>
		/// Counts every item in the given default folder, whatever its item type.
		/// </summary>
		public int GetFolderCount(OlDefaultFolders folder)
		{
			MAPIFolder outlookFolder = oNS.GetDefaultFolder(folder);
			return outlookFolder.Items.Count;
		}

		public Microsoft.Office.Interop.Outlook.MAPIFolder GetDefaultTaskFolder()
		{
			return oNS.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderTasks);
		}

		public Microsoft.Office.Interop.Outlook.MAPIFolder GetDefaultAppointmentFolder()
		{
			return oNS.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderCalendar);
		}

		public Microsoft.Office.Interop.Outlook.MAPIFolder GetDefaultContactsFolder()
		{
			return oNS.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
		}

		/// <summary>
		/// Lets the user pick a folder and returns its EntryID, or an empty string when the dialog
		/// is cancelled; the ID is what GetTaskFolder and GetAppointmentFolder later resolve from
		/// configuration.
		/// </summary>
		public string GetEntryIdForSelectedFolder()
		{
			Microsoft.Office.Interop.Outlook.MAPIFolder outlookFolder = oNS.PickFolder();

			if (outlookFolder != null)
			{
				return outlookFolder.EntryID;
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// A null store ID makes Outlook search for the folder by EntryID alone; an unknown ID, a
		/// null folder or any exception all yield an empty string rather than an error.
		/// </summary>
		public string ResolveEntryIdToFolderPath(string folderEntryId)
		{
			try
			{
				object storeId = null;
				Microsoft.Office.Interop.Outlook.MAPIFolder outlookFolder = oNS.GetFolderFromID(folderEntryId, storeId);
				if (outlookFolder == null)
				{
					return string.Empty;
				}
				return outlookFolder.FullFolderPath;
			}
			catch (System.Exception ex)
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Same lookup as ResolveEntryIdToFolderPath but returns the folder itself, with null
		/// standing for both "not found" and any exception.
		/// </summary>
		public Microsoft.Office.Interop.Outlook.MAPIFolder ResolveEntryIdToFolder(string folderEntryId)
		{
			try
			{
				object storeId = null;
				Microsoft.Office.Interop.Outlook.MAPIFolder outlookFolder = oNS.GetFolderFromID(folderEntryId, storeId);

				return outlookFolder;
			}
			catch (System.Exception ex)
			{
				return null;
			}
		}

		/// <summary>
		/// The tasks folder is the one whose EntryID is stored under the sync tasks-folder setting;
		/// a missing or stale setting gives null rather than an exception.
		/// </summary>
		public Microsoft.Office.Interop.Outlook.MAPIFolder GetTaskFolder()
		{
			string taskfolderEntryId = CMS.Config.CMSConfigurationSettings.AppSettings[CMS.Ui.Diary.Sync.OutlookDiarySync.DIARY_SYNC_TASKS_FOLDER];
			return ResolveEntryIdToFolder(taskfolderEntryId);
		}

		/// <summary>
		/// Resolves the appointments folder from its configured EntryID in the same way; callers
		/// must handle a null folder.
		/// </summary>
		public Microsoft.Office.Interop.Outlook.MAPIFolder GetAppointmentFolder()
		{
			string appointmentFolderEntryId = CMS.Config.CMSConfigurationSettings.AppSettings[CMS.Ui.Diary.Sync.OutlookDiarySync.DIARY_SYNC_APPOINTMENTS_FOLDER];
			return ResolveEntryIdToFolder(appointmentFolderEntryId);
		}

		/// <summary>
		/// Returns null for every call, so callers get no contacts folder from here.
		/// </summary>
		public Microsoft.Office.Interop.Outlook.MAPIFolder GetContactsFolder()
		{
			return null;
		}

		#region Synchronise inorder to outlook

		/// <summary>
		/// Adds a new task to the given folder and fills it from the reminder; the task is not
		/// saved here, so callers must save it (for example through SaveWithSyncDate) for it to
		/// persist.
		/// </summary>
		public TaskItem GenerateOutlookTaskFromReminder(ReminderInfo reminder, MAPIFolder taskFolder)
		{
			TaskItem newTask = (TaskItem)taskFolder.Items.Add(OlItemType.olTaskItem);

			SetReminderIntoOutlookTask(reminder, ref newTask);

			return newTask;
		}

		/// <summary>
		/// An entry with a recurrence parent is mapped onto the matching occurrence of the parent's
		/// Outlook series; any other entry becomes a new appointment in the given folder. Nothing
		/// is saved here.
		/// </summary>
		public AppointmentItem GenerateOutlookAppointmentFromDiaryEntry(IDiaryAppointment diaryEntryInfo, MAPIFolder appointmentFolder)
		{

			AppointmentItem newAppointment = null;

			// RecurrenceParentId of -1 marks an entry without a parent; any other value is looked
			// up in the diary sync store to find the parent's Outlook EntryID.
			if (diaryEntryInfo.RecurrenceParentId != -1)
			{
				// generate occurrence
				string parentOutlookId = CMS.Ui.Util.BusinessAdapter.Instance.DiarySync.GetOutlookId(diaryEntryInfo.RecurrenceParentId);
				Microsoft.Office.Interop.Outlook.AppointmentItem parentAppointment =
					(Microsoft.Office.Interop.Outlook.AppointmentItem)oNS.GetItemFromID(parentOutlookId, Type.Missing);
				if (parentAppointment != null)
				{
					Microsoft.Office.Interop.Outlook.RecurrencePattern pattern = parentAppointment.GetRecurrencePattern();
					if (pattern != null)
					{
						// GetOccurrence needs the occurrence's local start time to select it from
						// the series; if the parent or its pattern is not found, newAppointment
						// stays null and is passed on as is.
						DateTime startDate = diaryEntryInfo.StartDate.ToLocalDt();
						newAppointment = pattern.GetOccurrence(startDate);
					}
				}
			}
			else
			{
				newAppointment = (AppointmentItem)appointmentFolder.Items.Add(OlItemType.olAppointmentItem);
			}

			SetDiaryEntryIntoOutlookAppointment(diaryEntryInfo, ref newAppointment);

			return newAppointment;
		}

		public ContactItem GenerateOutlookContact(IDataDrivenInfo contactInfo, MAPIFolder contactFolder)
		{
			ContactItem ci = (ContactItem)contactFolder.Items.Add(OlItemType.olContactItem);

			SetContactInfoIntoOutlookContact(contactInfo, ref ci);

			return ci;
		}

		/// <summary>
		/// Unlike GetOutlookTask, this lookup has no catch, so a bad EntryID or a non-task item
		/// (the direct cast) throws to the caller; only a null result is logged and turned into
		/// null.
		/// </summary>
		public Microsoft.Office.Interop.Outlook.TaskItem UpdateOutlookTaskFromReminder(MAPIFolder tasksFolder, CMS.Business.Reminder.ReminderInfo reminder, string entryId)
        {
			// find the outlook Item
			TaskItem taskItem = (TaskItem)oNS.GetItemFromID(entryId, tasksFolder.StoreID);
			if (taskItem == null)
			{
				CMSLogger.Logger.Warn("Failed to find outlook item with entryid=" + entryId);
				return null;
			}

			SetReminderIntoOutlookTask(reminder, ref taskItem);

			return taskItem;
		}

		/// <summary>
		/// Looks the appointment up in the folder's store and overwrites its fields from the diary
		/// entry; exceptions from the lookup or the cast reach the caller, and the item is left
		/// unsaved.
		/// </summary>
		public AppointmentItem UpdateOutlookAppointment(MAPIFolder appointmentFolder, IDiaryAppointment diaryEntryInfo, string entryId)
		{
			// find the outlook Item
			AppointmentItem appointmentItem = (AppointmentItem)oNS.GetItemFromID(entryId, appointmentFolder.StoreID);
			if (appointmentItem == null)
			{
				CMSLogger.Logger.Warn("Failed to find outlook item with entryid=" + entryId);
				return null;
			}

			SetDiaryEntryIntoOutlookAppointment(diaryEntryInfo, ref appointmentItem);

			return appointmentItem;
		}

		/// <summary>
		/// Same pattern for contacts: null when Outlook returns no item, otherwise the contact
		/// refilled from contactInfo and left for the caller to save.
		/// </summary>
		public ContactItem UpdateOutlookContact(MAPIFolder contactFolder, IDataDrivenInfo contactInfo, string entryId)
		{
			ContactItem contactItem = (ContactItem)oNS.GetItemFromID(entryId, contactFolder.StoreID);
			if (contactItem == null)
			{
				CMSLogger.Logger.Warn("Failed to find outlook contact with entryid=" + entryId);
				return null;
			}

			SetContactInfoIntoOutlookContact(contactInfo, ref contactItem);

			return contactItem;
		}

		/// <summary>
		/// Returns true only when Delete ran without throwing; a missing item or any exception
		/// gives false, with the exception logged.
		/// </summary>
		public bool DeleteOutlookTask(MAPIFolder tasksFolder, string entryId)
		{
			try
			{
				TaskItem taskItem = (TaskItem)oNS.GetItemFromID(entryId, tasksFolder.StoreID);
				if (taskItem == null)
				{
					CMSLogger.Logger.Warn("Failed to find outlook item with entryid=" + entryId);
					return false;
				}
				taskItem.Delete();
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to delete outlook task", e);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fetches a task by EntryID within the folder's store, turning a missing item or any
		/// exception into null.
		/// </summary>
		public TaskItem GetOutlookTask(MAPIFolder tasksFolder, string entryId)
		{
			try
			{
				// find the outlook Item
				TaskItem taskItem = (TaskItem) oNS.GetItemFromID(entryId, tasksFolder.StoreID);
				if (taskItem == null)
				{
					CMSLogger.Logger.Warn("Failed to find outlook item with entryid=" + entryId);
					return null;
				}
				
				return taskItem;
			}
			catch(System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to get outlook task", e);
				return null;
			}
		}
		
		/// <summary>
		/// Untyped variant of the getters so a caller can fetch an item whose type it checks
		/// itself; errors are logged and give null.
		/// </summary>
		public object GetOutlookItem(MAPIFolder outlookFolder, string entryId)
		{
			try
			{
				object outlookItem = oNS.GetItemFromID(entryId, outlookFolder.StoreID);

				if (outlookItem == null)
				{
					CMSLogger.Logger.Warn("Failed to find outlook item with entryid=" + entryId);
					return null;
				}

				return outlookItem;
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to get outlook item", e);
					return null;
			}
		}

		/// <summary>
		/// Appointment counterpart of GetOutlookTask with the same null-on-failure rule.
		/// </summary>
		public AppointmentItem GetOutlookAppointment(MAPIFolder appointmentFolder, string entryId)
		{
			try
			{
				// find the outlook Item
				AppointmentItem appointmentItem = (AppointmentItem)oNS.GetItemFromID(entryId, appointmentFolder.StoreID);
				if (appointmentItem == null)
				{
					CMSLogger.Logger.Warn("Failed to find outlook item with entryid=" + entryId);
					return null;
				}

				return appointmentItem;
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to get outlook appointment", e);
				return null;
			}
		}

		#endregion

		#region Synchronise inorder to Evolve Diary

		/// <summary>
		/// Sorts every task in the folder into the new or modified list; the lists are filled in
		/// place, and an exception stops the scan early with the lists holding whatever was added
		/// so far.
		/// </summary>
		public void PopulateOutlookTasksStatus(MAPIFolder taskFolder,
			ref List<DiaryChange> newTaskChangesList, 
			ref List<DiaryChange> modifiedTaskChangesList)
		{
			try
			{
				// A plain enumerator walks all items, so the whole folder is read on each call.
				IEnumerator taskEnum = taskFolder.Items.GetEnumerator();
				while (taskEnum.MoveNext())
				{
					// Folders can hold other item types; anything that is not a TaskItem is logged
					// and skipped instead of aborting the scan.
					TaskItem taskItem = taskEnum.Current as TaskItem;
					if (taskItem == null)
					{
						CMSLogger.Logger.Warn("Task is null or not of type Outlook.TaskItem");
						continue;
					}

					CMSLogger.Logger.Info("Checking task " + taskItem.Subject);

					UserProperties oUserProps = taskItem.UserProperties;
					// Looking up the user property by name returns null when the item was never
					// stamped by SaveWithSyncDate.
					UserProperty oFoundProp = taskItem.UserProperties[SYNC_DATE_KEY];
					if (oFoundProp != null)
					{
						CMSLogger.Logger.Info("got user prop for " + taskItem.Subject);
						CMSLogger.Logger.Info("last modification for " + taskItem.Subject + " is " + taskItem.LastModificationTime.ToString());
						CMSLogger.Logger.Info("completed for " + taskItem.Subject + " is " + taskItem.DateCompleted.ToString());

						// The stored value is unboxed as DateTime; a property of another type
						// throws here and ends the scan through the outer catch.
						DateTime userPropData = (DateTime) oFoundProp.Value;
						CMSLogger.Logger.Info("syncDate for " + taskItem.Subject + " is " + userPropData.ToString());

						// The one-minute tolerance absorbs the gap between stamping and saving:
						// sync time 10:00:00 with last modification 10:00:40 differs by
						// 400,000,000 ticks and is ignored, while 10:01:30 differs by 900,000,000
						// ticks and is reported as modified.
						if (Math.Abs(taskItem.LastModificationTime.Ticks - userPropData.Ticks) > 60 * 1000 * 10000) // 10000 ticks in a millisecond, so a minute is 60 * 1000 * 10000
						{
							CMSLogger.Logger.Info("Needs to modify " + taskItem.Subject);
							TaskChange change = new TaskChange(DiarySyncDirection.OutlookToTalneVia, DiarySyncChangeType.Modify);
							change.OutlookTask = taskItem;
							change.Reminder = BuildReminder(taskItem);
							modifiedTaskChangesList.Add(change);
						}
					}
					else
					{
						// No stamp means this task never came from or went through the sync, so it
						// is queued as a create with a reminder built from it.
						TaskChange change = new TaskChange(DiarySyncDirection.OutlookToTalneVia, DiarySyncChangeType.Create);
						change.OutlookTask = taskItem;
						change.Reminder = BuildReminder(taskItem);
						newTaskChangesList.Add(change);
					}
				}// end while
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error("Failed to get Unsynchronised Outlook Tasks", ex);
			}
		}

		/// <summary>
		/// Like the task scan but limited by a Find filter to appointments starting at or after
		/// searchStartTime, so older appointments are never examined.
		/// </summary>
		public void PopulateOutlookAppointmentsStatus(MAPIFolder appFolder, 
			ref List<DiaryChange> newAppChangesList,
			ref List<DiaryChange> modifiedAppChangesList,
			DateTime searchStartTime)
		{
			try
			{
				// The filter uses day-month-year with 24-hour hours and minutes, so the match
				// depends on Outlook reading the date in that order.
				string startDateFilter = string.Format("[Start] >= '{0}'", searchStartTime.ToString("dd-MM-yyyy HH:mm"));

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug("Searching for appointments using filter-"+ startDateFilter);
				}

				// FindNext continues the search started by Find on this same Items object, which
				// is why the collection is held in a local rather than read from appFolder again.
				Microsoft.Office.Interop.Outlook.Items items = appFolder.Items;
				Object currAppItem = items.Find(startDateFilter);
				while (currAppItem != null)
				{
					AppointmentItem appItem = currAppItem as AppointmentItem;
					if (appItem == null)
					{
						CMSLogger.Logger.Warn("Search for appointments return non appointment or null");
						// The next item must be fetched before continue, or the loop would test
						// the same object forever.
						currAppItem = items.FindNext();
						continue;
					}

					Microsoft.Office.Interop.Outlook.UserProperties oUserProps = appItem.UserProperties;
					Microsoft.Office.Interop.Outlook.UserProperty oFoundProp = appItem.UserProperties[SYNC_DATE_KEY];
					if (oFoundProp != null)
					{
						// Unboxes the stamp written by SaveWithSyncDate; a non-DateTime value
						// throws and ends the scan.
						DateTime userPropData = (DateTime) oFoundProp.Value;
						if (Math.Abs(appItem.LastModificationTime.Ticks - userPropData.Ticks) > 60 * 1000 * 10000) // 10000 ticks in a millisecond, so a minute is 60 * 1000 * 10000
						{
							// The change carries the Outlook item and a diary appointment built
							// from it; the null argument is passed where no other value is
							// supplied on this path.
							DiaryChange changeItem = DiaryChangeFactory.Create(DiarySyncDirection.OutlookToTalneVia, CMS.Business.Diary.DiaryEntity.APPOINTMENT, DiarySyncChangeType.Modify, null, appItem, BuildEvolveAppointment(appItem));
							modifiedAppChangesList.Add(changeItem);
						}
					}
					else
					{
						DiaryChange changeItem = DiaryChangeFactory.Create(DiarySyncDirection.OutlookToTalneVia, CMS.Business.Diary.DiaryEntity.APPOINTMENT, DiarySyncChangeType.Create, null, appItem, BuildEvolveAppointment(appItem));
						newAppChangesList.Add(changeItem);
					}
					// Advances the search; FindNext returns null after the last match, which ends
					// the loop.
					currAppItem = items.FindNext();
				}// end while
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error("Failed to get Unsynchronised Outlook Appointments", ex);
			}
		}

		/// <summary>
		/// Contact version of the scan: every item in the folder is enumerated, non-contacts are
		/// skipped, and each contact is classed by its sync stamp.
		/// </summary>
		public void PopulateOutlookContactStatus(MAPIFolder contactFolder, 
			ref List<DiaryChange> newContactChangesList,
			ref List<DiaryChange> modifiedContactChangesList)
		{
			try
			{
				IEnumerator contactEnum = contactFolder.Items.GetEnumerator();
				while (contactEnum.MoveNext())
				{
					ContactItem contactItem = contactEnum.Current as ContactItem;
					if (contactItem == null)
					{
						CMSLogger.Logger.Warn("Contact is null or not of type Outlook.ContactItem");
						continue;
					}

					UserProperties oUserProps = contactItem.UserProperties;
					UserProperty oFoundProp = contactItem.UserProperties[SYNC_DATE_KEY];
					if (oFoundProp != null)
					{
						DateTime userPropData = (DateTime) oFoundProp.Value;
						// Same one-minute window as for tasks and appointments: a difference above
						// 600,000,000 ticks marks the contact as modified.
						if (Math.Abs(contactItem.LastModificationTime.Ticks - userPropData.Ticks) > 60 * 1000 * 10000) // 10000 ticks in a millisecond, so a minute is 60 * 1000 * 10000
						{
							DiaryChange changeItem = DiaryChangeFactory.Create(DiarySyncDirection.OutlookToTalneVia, CMS.Business.Diary.DiaryEntity.CONTACT, DiarySyncChangeType.Modify, null, contactItem, BuildContact(contactItem));
							modifiedContactChangesList.Add(changeItem);
						}
					}
					else
					{
						// Unstamped contacts become Create changes carrying a data-driven contact
						// built by BuildContact.
						DiaryChange changeItem = DiaryChangeFactory.Create(DiarySyncDirection.OutlookToTalneVia, CMS.Business.Diary.DiaryEntity.CONTACT, DiarySyncChangeType.Create, null, contactItem, BuildContact(contactItem));
						newContactChangesList.Add(changeItem);
					}
				}// end while
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error("Failed to get Unsynchronised Outlook Contacts", ex);
			}
		}

		/// <summary>
		/// Stamps the task with the current local time under SYNC_DATE_KEY and saves it; the scans
		/// flag the task as modified only when its LastModificationTime differs from this stamp by
		/// more than a minute. A null task gives null.
		/// </summary>
		public TaskItem SaveWithSyncDate(TaskItem taskItem)
		{
			if (taskItem == null)
			{
				return null;
			}

			UserProperties oUserProps = taskItem.UserProperties;
			// The property is added with type olDateTime, which is what lets the scans unbox its
			// Value as DateTime; the false argument keeps it out of the folder's fields.
			UserProperty oUserProp = oUserProps.Add(SYNC_DATE_KEY, OlUserPropertyType.olDateTime, false, null);
			oUserProp.Value = DateTimeUtil.CurrentLocalTime;
			// Save persists both the caller's field changes and the new stamp in one write.
			taskItem.Save();

			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Saved outlook task (last modification date=" + taskItem.LastModificationTime + ") with sync date=" + oUserProp.Value);
			}

			return taskItem;
		}

		/// <summary>
		/// Contact overload of the same stamp-and-save step.
		/// </summary>
		public ContactItem SaveWithSyncDate(ContactItem contactItem)
		{
			if (contactItem == null)
			{
				return null;
			}

			UserProperties oUserProps = contactItem.UserProperties;
			UserProperty oUserProp = oUserProps.Add(SYNC_DATE_KEY, OlUserPropertyType.olDateTime, false, null);
			oUserProp.Value = DateTimeUtil.CurrentLocalTime;
			contactItem.Save();

			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Saved outlook contact (last modification date=" + contactItem.LastModificationTime + ") with sync date=" + oUserProp.Value);
			}

			return contactItem;
		}

		/// <summary>
		/// Appointment overload of the same stamp-and-save step.
		/// </summary>
		public AppointmentItem SaveWithSyncDate(AppointmentItem appointmentItem)
		{
			if (appointmentItem == null)
			{
				return null;
			}

			UserProperties oUserProps = appointmentItem.UserProperties;
			UserProperty oUserProp = oUserProps.Add(SYNC_DATE_KEY, OlUserPropertyType.olDateTime, false, null);
			oUserProp.Value = DateTimeUtil.CurrentLocalTime;
			appointmentItem.Save();

			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Saved outlook appointment (last modification date=" + appointmentItem.LastModificationTime + ") with sync date=" + oUserProp.Value);
			}

			return appointmentItem;
		}
		#endregion

		/// <summary>
		/// Creates the Outlook application and logs on to its MAPI namespace, storing the namespace
		/// in oNS for all later lookups.
		/// </summary>
		public Microsoft.Office.Interop.Outlook.NameSpace Connect()
		{
			Microsoft.Office.Interop.Outlook.Application app = new Microsoft.Office.Interop.Outlook.Application();
			oNS = app.GetNamespace("mapi");
			// Missing profile and password with the dialog flag true let Outlook prompt for a
			// profile if it needs one; the last true asks for a new session.
			oNS.Logon(System.Type.Missing, System.Type.Missing, true, true);
			return oNS;
		}

		/// <summary>
		/// Turns null into an empty string and returns any other value unchanged.
		/// </summary>
		private string ReadString(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return value;
		}

		/// <summary>
		/// Compares the date's default string form with the literal and replaces a match with the
		/// current local time; the comparison depends on the current culture's date format.
		/// </summary>
		private DateTime ReadDate(DateTime dateTime)
		{
			if (dateTime.ToString() == "01/01/4501 00:00:00")
			{
				return DateTimeUtil.CurrentLocalTime;
			}
			return dateTime;
		}

		#region Outlook task to Reminder/Reminder to outlook task

		/// <summary>
		/// Copies a reminder onto an Outlook task; errors are logged and rethrown, so a caller sees
		/// the original failure and the task is left partly filled.
		/// </summary>
		private void SetReminderIntoOutlookTask(ReminderInfo reminder, ref TaskItem task)
		{
			try
			{
				// Outlook's reminder flag is the inverse of the None follow-up type (no flag);
				// BuildReminder maps it back the same way.
				task.ReminderSet = !(reminder.FollowUp == CMS.Business.FollowUp.FollowUpType.None);
				task.StartDate = reminder.When.ToLocalDt();
				// The Outlook reminder fires FollowUpReminder minutes before the due date: a local
				// due time of 14:00 with FollowUpReminder 15 gives ReminderTime 13:45.
				task.ReminderTime = reminder.FollowUpDueDate.ToLocalDt().Subtract(new TimeSpan(0, reminder.FollowUpReminder, 0));

				// Only the Handled status maps to complete; every other status shows as in
				// progress, and BuildReminder maps complete back to Handled.
				if (reminder.Status == ReminderStatus.Handled)
				{
					task.Status = OlTaskStatus.olTaskComplete;
				}
				else
				{
					task.Status = OlTaskStatus.olTaskInProgress;
				}

				
				task.Subject = reminder.Subject;
				task.Body = reminder.MessageBody;
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to set reminder info from evolve into outlook task");
				throw e;
			}
		}

		/// <summary>
		/// Builds a ReminderInfo from an Outlook task for the inbound sync; it is not saved here.
		/// </summary>
		private ReminderInfo BuildReminder(TaskItem task)
		{
			ReminderInfo reminderInfo = new ReminderInfo();

			// FollowUpDueDate takes the task's ReminderTime as is, marked as local time.
			reminderInfo.FollowUpDueDate = task.ReminderTime.AsLocalDt();
			
			// An Outlook start date outside the range accepted by DateTimeUtil is replaced with
			// the current local time so When always holds a usable date.
			if(DateTimeUtil.IsGreaterThanMinValue(task.StartDate) && DateTimeUtil.IsLessThanMaxValue(task.StartDate))
			{
				reminderInfo.When = task.StartDate.AsLocalDt();
			}
			else
			{
				reminderInfo.When = DateTimeUtil.CurrentLocalTime.AsLocalDt();
			}

			// Subject and body are cut to the lengths GetValidString is given (100 and 2500), and
			// null text becomes empty.
			reminderInfo.Subject = GetValidString(task.Subject, 100);
			// Both sender and recipient are the logged-on user, so inbound tasks become the user's
			// own reminders.
			reminderInfo.ToUser = reminderInfo.FromUser = CMS.Ui.Util.Authentication.Instance.LoggedOnUser;
			CMSLogger.Logger.Info("1. Outlook task status is 2 + " + task.Status.ToString());
			if (task.Status == OlTaskStatus.olTaskComplete)
			{
				reminderInfo.Status = ReminderStatus.Handled;
			}
			else
			{
				reminderInfo.Status = ReminderStatus.Unhandled;
			}
			
			// A new ReminderInfo's default follow-up type decides this branch: a set reminder
			// upgrades None to the Red flag, and an unset one forces
			// None.
			if (task.ReminderSet == true && reminderInfo.FollowUp == CMS.Business.FollowUp.FollowUpType.None)
			{
				reminderInfo.FollowUp = CMS.Business.FollowUp.FollowUpType.Red;
			}
			else if (task.ReminderSet == false)
			{
				reminderInfo.FollowUp = CMS.Business.FollowUp.FollowUpType.None;
			}
			reminderInfo.MessageBody = GetValidString(task.Body, 2500);

			return reminderInfo;
		}
		#endregion

		#region Contact convertion
		/// <summary>
		/// Copies the first entity of the contact's "Contact Name" collection onto the Outlook
		/// contact; a missing entity or attribute throws, is logged, and is rethrown.
		/// </summary>
		private void SetContactInfoIntoOutlookContact(IDataDrivenInfo contactInfo, ref ContactItem contactItem)
		{
			try
			{
				// The title, address and notes come from the first linked entity, while the full
				// name comes from the contact record itself.
				OneToManyCollection entcCol = contactInfo["Contact Name"].Value as OneToManyCollection;
				IDataDrivenInfo entityInfo = entcCol[0];

				contactItem.Title = entityInfo["Title"].Value as string;
				contactItem.FullName = contactInfo.Name;
				PopulateAddress(contactItem, entityInfo);
				contactItem.Body = entityInfo["Notes"].Value as string;

			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to set contact info from IxmeVex into outlook contact");
				throw e;
			}
		}

		/// <summary>
		/// Parses the Outlook business address into a new EntityAddress added to the entity's
		/// address collection, using a fresh collection when none exists; parse errors are logged
		/// and swallowed.
		/// </summary>
		private void PopulateContactAddress(IDataDrivenInfo entityInfo, ContactItem oCt)
		{
			OneToManyCollection addresses = entityInfo["Addresses"].Value as OneToManyCollection;
			if (addresses == null || addresses.Count == 0)
			{
				addresses = new OneToManyCollection(-1);
			}
			// The new address is added before the address text is checked, so an existing
			// collection gains it even when the address text is empty.
			IDataDrivenInfo addressInfo = DDMdlCache.Instance.MakeInstance("EntityAddress", false);
			addresses.Add(addressInfo as IDataDrivenOneToManyInfo);

			string addressStr = oCt.BusinessAddress;
			try
			{ 
				// An empty business address returns here, before the collection is assigned back
				// to the entity.
				if (string.IsNullOrEmpty(addressStr))
				{
					return;
				}

				// Commas and line breaks both end a part, and empty parts are skipped: "1 High
				// St,\r\nTown" splits into "1 High St", "", "", "Town", giving addr1 "1 High St"
				// and addr2 "Town".
				string[] addressArr = addressStr.Split(new char[] { ',', '\r', '\n' });

				int count = 0;
				for (int i = 0; i < addressArr.Length; i++)
				{
					string addressValue = GetValidString(addressArr[i], 50);
					if (string.IsNullOrEmpty(addressValue))
					{
						continue;
					}
					// count only advances for non-empty parts, so the first five of them fill
					// addr1 to addr5 in order and any further parts match no case and are dropped.
					switch (count)
					{
						case 0:
							addressInfo.GetAttributeForRole("oe.pc.addr1").Value = addressValue;
							break;
						case 1:
							addressInfo.GetAttributeForRole("oe.pc.addr2").Value = addressValue;
							break;
						case 2:
							addressInfo.GetAttributeForRole("oe.pc.addr3").Value = addressValue;
							break;
						case 3:
							addressInfo.GetAttributeForRole("oe.pc.addr4").Value = addressValue;
							break;
						case 4:
							addressInfo.GetAttributeForRole("oe.pc.addr5").Value = addressValue;
							break;
					}
					count++;
				}

				entityInfo["Addresses"].Value = addresses;
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to parse address " + addressStr, e);
			}
		}

		// first line of oCt.BusinessAddress is Line 1
		// second line of oCt.BusinessAddress is Line 2
		// oCt.BusinessAddressPostalCode is Post Code
		// oCt.BusinessAddressState is State
		// oCt.BusinessAddressCountry is Country
		// oCt.BusinessAddressCity is Line 3
		private void PopulateAddress(Microsoft.Office.Interop.Outlook.ContactItem oCt, IDataDrivenInfo entityInfo)
		{
			try
			{
				// The street is the first two lines of the first address, each followed by a line
				// break; any other addresses are ignored, and a failure part way leaves the fields
				// already set.
				StringBuilder street = new StringBuilder();

				OneToManyCollection addresses = entityInfo["Addresses"].Value as OneToManyCollection;
				if (addresses != null && addresses.Count > 0)
				{
					street.Append(addresses[0].GetAttributeForRole("oe.pc.addr1").Value).AppendLine();
					street.Append(addresses[0].GetAttributeForRole("oe.pc.addr2").Value).AppendLine();

					// Attributes are read by display name and cast with as, so a non-string value
					// sets the Outlook field to null rather than throwing.
					oCt.BusinessAddressPostalCode = (addresses[0] as IDataDrivenInfo)["Post Code"].Value as string;
					oCt.BusinessAddressState = (addresses[0] as IDataDrivenInfo)["State in Full"].Value as string;
					oCt.BusinessAddressCountry = (addresses[0] as IDataDrivenInfo)["Country"].Value as string;
					oCt.BusinessAddressCity = (addresses[0] as IDataDrivenInfo)["Address Line 3"].Value as string;
					oCt.BusinessAddressStreet = street.ToString();
				}
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to parse IContactInfo address ", e);
			}
		}

		/// <summary>
		/// Splits a full name at its last space into first names and surname: "Alpha Beta Gamma"
		/// gives "Alpha Beta" and "Gamma". A single word fills only the first slot, and null or
		/// empty input leaves both slots null.
		/// </summary>
		private string[] GetContactFirstNameAndSurname(string fullname)
		{
			string[] names = new string[2];

			if (string.IsNullOrEmpty(fullname))
			{
				return names;
			}

			// The space is searched in the trimmed name, but the substrings below are taken from
			// the untrimmed one.
			int index = fullname.Trim().LastIndexOf(" ");

			if (index == -1)
			{
				names[0] = fullname;
				return names;
			}

			names[0] = fullname.Substring(0, index).Trim();
			names[1] = fullname.Substring(index).Trim();

			return names;
		}

		/// <summary>
		/// Returns empty for null or empty text, a shortened prefix when the text exceeds the
		/// limit, and the text unchanged otherwise.
		/// </summary>
		private string GetValidString(string value, int length)
		{
			if (string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			
			if (value.Length > length)
			{
				return value.Substring(0, length - 1);
			}

			return value;
		}


		/// <summary>
		/// Builds phone records for the contact's business fax, mobile and business numbers in that
		/// order, each capped by GetValidString and added only when not empty.
		/// </summary>
		private OneToManyCollection BuildContactNumbers(ContactItem outlookContact)
		{
			OneToManyCollection contactNumbers = new OneToManyCollection(-1);

			string faxNumber = GetValidString(outlookContact.BusinessFaxNumber, 20);
            if(!string.IsNullOrEmpty(faxNumber))
            {
				IDataDrivenInfo contactNumber = DDMdlCache.Instance.MakeInstance("EntityPhone", false);
				// The phone type is set through its attribute role with a text code, so the codes
				// must match the values the data-driven model expects.
				contactNumber.GetAttributeForRole("oe.ent.cd.type").Value = "Fax";
				contactNumber["Number"].Value = faxNumber;
				contactNumbers.Add(contactNumber as IDataDrivenOneToManyInfo);
			}

			string mobileNumber = GetValidString(outlookContact.MobileTelephoneNumber, 20);
			if (!string.IsNullOrEmpty(mobileNumber))
			{
				IDataDrivenInfo contactNumber = DDMdlCache.Instance.MakeInstance("EntityPhone", false);
				contactNumber.GetAttributeForRole("oe.ent.cd.type").Value = "Mobile"; //mobile
				contactNumber["Number"].Value = mobileNumber;
				contactNumbers.Add(contactNumber as IDataDrivenOneToManyInfo);
			}

			string businessNumber = GetValidString(outlookContact.BusinessTelephoneNumber, 20);
			if (!string.IsNullOrEmpty(businessNumber))
			{
				IDataDrivenInfo contactNumber = DDMdlCache.Instance.MakeInstance("EntityPhone", false);
				contactNumber.GetAttributeForRole("oe.ent.cd.type").Value = "Work"; //work
				contactNumber["Number"].Value = businessNumber;
				contactNumbers.Add(contactNumber as IDataDrivenOneToManyInfo);
			}

			return contactNumbers;
		}

		/// <summary>
		/// Builds a new data-driven contact from an Outlook contact: one linked individual entity
		/// with title, first and last name, plus a category ID.
		/// </summary>
		private IDataDrivenInfo BuildContact(ContactItem contact)
		{
            IDataDrivenInfo contactInfo = DDMdlCache.Instance.MakeInstance(KnownDataDrivenEntities.CONTACT, false);

			// build up the entity..
			OneToManyCollection entityCol = contactInfo["Contact Name"].Value as OneToManyCollection;
			IDataDrivenInfo entityInfo = null;
			// The entity is created and linked only when the new contact's "Contact Name"
			// collection is empty.
			if (entityCol.Count == 0)
			{
				entityInfo = DDMdlCache.Instance.MakeInstance(KnownDataDrivenEntities.ENTITY, false);
				entityCol.Add(entityInfo as IDataDrivenOneToManyInfo);
			}

			entityInfo["Title"].Value = this.GetValidString(contact.Title, 10);
			entityInfo["First Name"].Value = contact.FirstName;
			entityInfo["Last Name"].Value = contact.LastName;
			entityInfo["Type"].Value = "Individual";

			// Contact category

			string cntCategory = CMS.Config.CMSConfigurationSettings.AppSettings["cms.diary.sync.contact.defaultcategory"];
			
			// Category choice: the configured default, or "General" when none is set, unless the
			// Outlook contact has categories.
			if (string.IsNullOrEmpty(cntCategory))
			{
				cntCategory = "General";
			}

			// Only the first comma-separated Outlook category is used, untrimmed: "Clients,
			// Friends" gives "Clients".
			if (!string.IsNullOrEmpty(contact.Categories))
			{
				cntCategory = contact.Categories.Split(new char[] { ',' })[0];
			}
			CMS.Business.Contact.ContactCategoryInfo category = CMS.Ui.Util.BusinessAdapter.Instance.ContactCategory.GetContactCategoryName(cntCategory);
			// An unknown category name gets a new ContactCategoryInfo that is not saved here, so
			// the Category attribute takes the ID that a new instance carries.
			if (category == null)
			{
				category = new CMS.Business.Contact.ContactCategoryInfo();
				category.Name = cntCategory;
				category.ReplacementPrefix = cntCategory;
			}

			contactInfo["Category"].Value = category.ID;

			return contactInfo;
		}
		#endregion

		#region Diary entry and outlook appointment convertion

		/// <summary>
		/// Copies a diary entry onto an Outlook appointment, including a recurrence pattern when
		/// the entry has one; errors are logged and rethrown with the item partly filled.
		/// </summary>
		private void SetDiaryEntryIntoOutlookAppointment(IDiaryAppointment diaryEntryInfo, ref AppointmentItem appItem)
		{
			try
			{
				appItem.Subject = diaryEntryInfo.Subject;
				appItem.Start = diaryEntryInfo.StartDate.ToLocalDt();
				appItem.End = diaryEntryInfo.EndDate.ToLocalDt();
				appItem.Body = diaryEntryInfo.Message;

				// As for tasks, the Outlook reminder is off exactly when the follow-up type is
				// None; a FollowUpReminder of -1 leaves Outlook's own minutes
				// unchanged.
				appItem.ReminderSet = !(diaryEntryInfo.FollowUp == CMS.Business.FollowUp.FollowUpType.None);

				if (appItem.ReminderSet == true && diaryEntryInfo.FollowUpReminder != -1)
				{
					appItem.ReminderMinutesBeforeStart = diaryEntryInfo.FollowUpReminder;
				}

				// A null RecurrencePattern leaves the Outlook item's recurrence untouched;
				// otherwise the pattern is rewritten from the diary values.
				if (diaryEntryInfo.RecurrencePattern != null)
				{
					RecurrencePattern recurrancePattern = appItem.GetRecurrencePattern();
					// The pattern start keeps only the date of RecurrenceStart, while StartTime
					// below uses its full local date and time.
					recurrancePattern.PatternStartDate = diaryEntryInfo.RecurrencePattern.RecurrenceStart.ToLocalDt().Date;
					// Duration.TotalMinutes is the whole length of the TimeSpan in minutes; a
					// 90-minute duration gives 90.
					recurrancePattern.Duration = (int)diaryEntryInfo.RecurrencePattern.Duration.TotalMinutes;
					recurrancePattern.StartTime = diaryEntryInfo.RecurrencePattern.RecurrenceStart.ToLocalDt();

					// The diary's Range, RecurrenceType and week values are stored as integers and
					// are cast to DevExpress scheduler enums for comparison.
					var endType = (DevExpress.XtraScheduler.RecurrenceRange) diaryEntryInfo.RecurrencePattern.Range;
                    recurrancePattern.EndTime = diaryEntryInfo.EndDate.ToLocalDt();
					recurrancePattern.Occurrences = diaryEntryInfo.RecurrencePattern.OccurrenceCount;
					// Any range other than NoEndDate sets an explicit pattern end date from
					// RecurrenceEnd, keeping only its date part.
					if (endType != DevExpress.XtraScheduler.RecurrenceRange.NoEndDate)
					{
						recurrancePattern.NoEndDate = false;
						recurrancePattern.PatternEndDate = diaryEntryInfo.RecurrencePattern.RecurrenceEnd.ToLocalDt().Date;
					}
					else
					{
						recurrancePattern.NoEndDate = true;
					}

					// Periodicity maps directly to Outlook's Interval, so a periodicity of 2 with
					// a weekly type repeats every second week.
					recurrancePattern.Interval = diaryEntryInfo.RecurrencePattern.Periodicity;
					if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)DevExpress.XtraScheduler.RecurrenceType.Daily)
					{
						recurrancePattern.RecurrenceType = OlRecurrenceType.olRecursDaily;
					}
					else if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)DevExpress.XtraScheduler.RecurrenceType.Weekly)
					{
						recurrancePattern.RecurrenceType = OlRecurrenceType.olRecursWeekly;
						recurrancePattern.DayOfWeekMask = ToOutlookDaysOfWeek((DevExpress.XtraScheduler.WeekDays) diaryEntryInfo.RecurrencePattern.WeekDays);
					}
					else if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)DevExpress.XtraScheduler.RecurrenceType.Monthly)
					{
                        var weekOfMonth = (DevExpress.XtraScheduler.WeekOfMonth) diaryEntryInfo.RecurrencePattern.WeekOfMonth;
						// WeekOfMonth None means a fixed day number in the month; any other value
						// selects the Nth weekday, with WeekOfMonth copied into Instance.
						if (weekOfMonth == DevExpress.XtraScheduler.WeekOfMonth.None)
						{
							recurrancePattern.RecurrenceType = OlRecurrenceType.olRecursMonthly;
							recurrancePattern.DayOfMonth = diaryEntryInfo.RecurrencePattern.DayNumber;
						}
						else
						{
							recurrancePattern.RecurrenceType = OlRecurrenceType.olRecursMonthNth;
							recurrancePattern.DayOfWeekMask = ToOutlookDaysOfWeek((DevExpress.XtraScheduler.WeekDays) diaryEntryInfo.RecurrencePattern.WeekDays);
							recurrancePattern.Instance = diaryEntryInfo.RecurrencePattern.WeekOfMonth;
						}
					}
					else if (diaryEntryInfo.RecurrencePattern.RecurrenceType == (int)DevExpress.XtraScheduler.RecurrenceType.Yearly)
					{
						// Yearly follows the monthly rule: a fixed day with the month number, or
						// the Nth weekday with WeekOfMonth as Instance.
						var weekOfMonth = (DevExpress.XtraScheduler.WeekOfMonth) diaryEntryInfo.RecurrencePattern.WeekOfMonth;
						if (weekOfMonth == DevExpress.XtraScheduler.WeekOfMonth.None)
						{
							recurrancePattern.RecurrenceType = OlRecurrenceType.olRecursYearly;
							recurrancePattern.DayOfMonth = diaryEntryInfo.RecurrencePattern.DayNumber;
							recurrancePattern.MonthOfYear = diaryEntryInfo.RecurrencePattern.Month;
						}
						else
						{
							recurrancePattern.RecurrenceType = OlRecurrenceType.olRecursYearNth;
							recurrancePattern.DayOfWeekMask = ToOutlookDaysOfWeek((DevExpress.XtraScheduler.WeekDays) diaryEntryInfo.RecurrencePattern.WeekDays);
							recurrancePattern.Instance = diaryEntryInfo.RecurrencePattern.WeekOfMonth;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				CMSLogger.Logger.Error("Failed to set appointment info from IxmeVex into outlook appointment");
				throw e;
			}
		}

		/// <summary>
		/// Converts a DevExpress weekday set to an Outlook day mask flag by flag; Monday plus
		/// Friday gives olMonday | olFriday.
		/// </summary>
		private OlDaysOfWeek ToOutlookDaysOfWeek(DevExpress.XtraScheduler.WeekDays deWeekDays)
		{
            OlDaysOfWeek? olDaysOfWeek = null;
            if ((deWeekDays & DevExpress.XtraScheduler.WeekDays.Monday) == DevExpress.XtraScheduler.WeekDays.Monday)
			{
                if (!olDaysOfWeek.HasValue)
                    olDaysOfWeek = OlDaysOfWeek.olMonday;
                else
                    olDaysOfWeek = olDaysOfWeek | OlDaysOfWeek.olMonday;
            }

			if ((deWeekDays & DevExpress.XtraScheduler.WeekDays.Tuesday) == DevExpress.XtraScheduler.WeekDays.Tuesday)
			{
                if (!olDaysOfWeek.HasValue)
                    olDaysOfWeek = OlDaysOfWeek.olTuesday;
                else
                    olDaysOfWeek = olDaysOfWeek | OlDaysOfWeek.olTuesday;
            }

			if ((deWeekDays & DevExpress.XtraScheduler.WeekDays.Wednesday) == DevExpress.XtraScheduler.WeekDays.Wednesday)
			{
                if (!olDaysOfWeek.HasValue)
                    olDaysOfWeek = OlDaysOfWeek.olWednesday;
                else
                    olDaysOfWeek = olDaysOfWeek | OlDaysOfWeek.olWednesday;
            }

			if ((deWeekDays & DevExpress.XtraScheduler.WeekDays.Thursday) == DevExpress.XtraScheduler.WeekDays.Thursday)
			{
                if (!olDaysOfWeek.HasValue)
                    olDaysOfWeek = OlDaysOfWeek.olThursday;
                else
                    olDaysOfWeek = olDaysOfWeek | OlDaysOfWeek.olThursday;
            }

			if ((deWeekDays & DevExpress.XtraScheduler.WeekDays.Friday) == DevExpress.XtraScheduler.WeekDays.Friday)
			{
                if (!olDaysOfWeek.HasValue)
                    olDaysOfWeek = OlDaysOfWeek.olFriday;
                else
                    olDaysOfWeek = olDaysOfWeek | OlDaysOfWeek.olFriday;
            }
			
			if ((deWeekDays & DevExpress.XtraScheduler.WeekDays.Saturday) == DevExpress.XtraScheduler.WeekDays.Saturday)
			{
                if (!olDaysOfWeek.HasValue)
                    olDaysOfWeek = OlDaysOfWeek.olSaturday;
                else
                    olDaysOfWeek = olDaysOfWeek | OlDaysOfWeek.olSaturday;
            }

			if ((deWeekDays & DevExpress.XtraScheduler.WeekDays.Sunday) == DevExpress.XtraScheduler.WeekDays.Sunday)
			{
                if (!olDaysOfWeek.HasValue)
                    olDaysOfWeek = OlDaysOfWeek.olSunday;
                else
                    olDaysOfWeek = olDaysOfWeek | OlDaysOfWeek.olSunday;
            }

			// If no day flag is set, the nullable stays empty and reading Value throws
			// InvalidOperationException.
			return olDaysOfWeek.Value;
		}

		/// <summary>
		/// Reverse of ToOutlookDaysOfWeek, returning the DevExpress weekday set as an int; an
		/// Outlook mask with no day bits leaves the nullable empty and Value throws.
		/// </summary>
		private int ToEvolveWeekDays(OlDaysOfWeek daysOfWeek)
		{
			DevExpress.XtraScheduler.WeekDays? deWeekDays = null;

			if ((daysOfWeek & OlDaysOfWeek.olMonday) == OlDaysOfWeek.olMonday)
			{
                if (!deWeekDays.HasValue)
                    deWeekDays = DevExpress.XtraScheduler.WeekDays.Monday;
                else
                    deWeekDays = deWeekDays | DevExpress.XtraScheduler.WeekDays.Monday;
            }

			if ((daysOfWeek & OlDaysOfWeek.olTuesday) == OlDaysOfWeek.olTuesday)
			{
                if (!deWeekDays.HasValue)
                    deWeekDays = DevExpress.XtraScheduler.WeekDays.Tuesday;
                else
                    deWeekDays = deWeekDays | DevExpress.XtraScheduler.WeekDays.Tuesday;
            }

			if ((daysOfWeek & OlDaysOfWeek.olWednesday) == OlDaysOfWeek.olWednesday)
			{
                if (!deWeekDays.HasValue)
                    deWeekDays = DevExpress.XtraScheduler.WeekDays.Wednesday;
                else
                    deWeekDays = deWeekDays | DevExpress.XtraScheduler.WeekDays.Wednesday;
            }

			if ((daysOfWeek & OlDaysOfWeek.olThursday) == OlDaysOfWeek.olThursday)
			{
                if (!deWeekDays.HasValue)
                    deWeekDays = DevExpress.XtraScheduler.WeekDays.Thursday;
                else
                    deWeekDays = deWeekDays | DevExpress.XtraScheduler.WeekDays.Thursday;
            }

			if ((daysOfWeek & OlDaysOfWeek.olFriday) == OlDaysOfWeek.olFriday)
			{
                if (!deWeekDays.HasValue)
                    deWeekDays = DevExpress.XtraScheduler.WeekDays.Friday;
                else
                    deWeekDays = deWeekDays | DevExpress.XtraScheduler.WeekDays.Friday;
            }

			if ((daysOfWeek & OlDaysOfWeek.olSaturday) == OlDaysOfWeek.olSaturday)
			{
                if (!deWeekDays.HasValue)
                    deWeekDays = DevExpress.XtraScheduler.WeekDays.Saturday;
                else
                    deWeekDays = deWeekDays | DevExpress.XtraScheduler.WeekDays.Saturday;
            }

			if ((daysOfWeek & OlDaysOfWeek.olSunday) == OlDaysOfWeek.olSunday)
			{
                if (!deWeekDays.HasValue)
                    deWeekDays = DevExpress.XtraScheduler.WeekDays.Sunday;
                else
                    deWeekDays = deWeekDays | DevExpress.XtraScheduler.WeekDays.Sunday;
            }

			return (int)deWeekDays.Value;
		}


		/// <summary>
		/// Builds a diary appointment from one Outlook recurrence exception using the same field
		/// limits, calendar lookup and reminder rules as BuildEvolveAppointment, without recurrence
		/// data.
		/// </summary>
		private IDiaryAppointment BuildException(Microsoft.Office.Interop.Outlook.Exception olexception)
		{
			IDiaryAppointment diaryEntryInfo = new DiaryAppointment();
			diaryEntryInfo.Subject = GetValidString(olexception.AppointmentItem.Subject, 100);
			diaryEntryInfo.StartDate = DateTimeUtil.AsLocalDt(olexception.AppointmentItem.Start);
			diaryEntryInfo.EndDate = DateTimeUtil.AsLocalDt(olexception.AppointmentItem.End);
			diaryEntryInfo.Message = GetValidString(olexception.AppointmentItem.Body, 1000);

            //Logic to get the users default calendar from database

            IDiaryCalendarMgmtSession diaryCalendarMgmtSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");

            // Entries from Outlook go into the logged-on user's default calendar, fetched through
            // the resolved calendar session.
            diaryEntryInfo.CalendarId = diaryCalendarMgmtSession.GetDefaultCalendarIdForUser(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);

			// A set Outlook reminder turns a None follow-up into Red and copies the minutes before
			// start; an unset one forces None.
			if (olexception.AppointmentItem.ReminderSet == true && diaryEntryInfo.FollowUp == CMS.Business.FollowUp.FollowUpType.None)
			{
				diaryEntryInfo.FollowUp = CMS.Business.FollowUp.FollowUpType.Red;

				diaryEntryInfo.FollowUpReminder = olexception.AppointmentItem.ReminderMinutesBeforeStart;
			}
			else if (olexception.AppointmentItem.ReminderSet == false)
			{
				diaryEntryInfo.FollowUp = CMS.Business.FollowUp.FollowUpType.None;
			}

			return diaryEntryInfo;
		}

		/// <summary>
		/// Converts an Outlook appointment into a diary appointment paired with an empty exception
		/// list; recurrence data is read only from a series master item.
		/// </summary>
		private AppointmentToExceptionCollection BuildEvolveAppointment(AppointmentItem olAppointment)
		{
			IDiaryAppointment diaryEntryInfo = new DiaryAppointment();
			diaryEntryInfo.Subject = GetValidString(olAppointment.Subject, 100);
			diaryEntryInfo.StartDate = DateTimeUtil.AsLocalDt(olAppointment.Start);
			diaryEntryInfo.EndDate = DateTimeUtil.AsLocalDt(olAppointment.End);
			diaryEntryInfo.Message = GetValidString(olAppointment.Body, 1000);

			// Only a master carries the series pattern; single appointments and occurrences are
			// converted as plain entries.
			if (olAppointment.RecurrenceState == OlRecurrenceState.olApptMaster)
			{
				RecurrencePattern pattern = olAppointment.GetRecurrencePattern();

				if (diaryEntryInfo.RecurrencePattern == null)
				{
					diaryEntryInfo.RecurrencePattern = new DiaryRecurrence();
				}

				diaryEntryInfo.RecurrencePattern.Duration = new TimeSpan(0, pattern.Duration, 0); ;
				// The series start joins the pattern's start date with the appointment's start
				// time of day, so a pattern starting on day D with a 09:30 appointment gives D at
				// 09:30; the end is joined the same way.
				diaryEntryInfo.RecurrencePattern.RecurrenceStart = DateTimeUtil.AsLocalDt(new DateTime(pattern.PatternStartDate.Year, pattern.PatternStartDate.Month, pattern.PatternStartDate.Day, olAppointment.Start.Hour, olAppointment.Start.Minute, olAppointment.Start.Second));
				diaryEntryInfo.RecurrencePattern.RecurrenceEnd = DateTimeUtil.AsLocalDt(new DateTime(pattern.PatternEndDate.Year, pattern.PatternEndDate.Month, pattern.PatternEndDate.Day, olAppointment.End.Hour, olAppointment.End.Minute, olAppointment.End.Second));
				diaryEntryInfo.RecurrencePattern.OccurrenceCount = pattern.Occurrences;

				// Any pattern with an end date is recorded as an occurrence-count range, and one
				// without an end date as NoEndDate.
				if (pattern.NoEndDate == false)
				{
					diaryEntryInfo.RecurrencePattern.Range = (int)DevExpress.XtraScheduler.RecurrenceRange.OccurrenceCount;
				}
				else
				{
					diaryEntryInfo.RecurrencePattern.Range = (int)DevExpress.XtraScheduler.RecurrenceRange.NoEndDate;
				}
				// Month defaults to the pattern start month and is replaced only by the yearly
				// branch below.
				diaryEntryInfo.RecurrencePattern.Month = pattern.PatternStartDate.Month;
				diaryEntryInfo.RecurrencePattern.Periodicity = pattern.Interval;
				
				if (pattern.RecurrenceType == OlRecurrenceType.olRecursDaily)
				{
					// A daily pattern without a day mask stores 127, which also keeps
					// ToEvolveWeekDays away from a zero mask it cannot convert.
					if (pattern.DayOfWeekMask != 0)
					{
						diaryEntryInfo.RecurrencePattern.WeekDays = ToEvolveWeekDays(pattern.DayOfWeekMask);
					}
					else
					{
						diaryEntryInfo.RecurrencePattern.WeekDays = 127;
					}
					diaryEntryInfo.RecurrencePattern.RecurrenceType = (int)DevExpress.XtraScheduler.RecurrenceType.Daily;
				}
				else if (pattern.RecurrenceType == OlRecurrenceType.olRecursWeekly)
				{
					diaryEntryInfo.RecurrencePattern.WeekDays = ToEvolveWeekDays(pattern.DayOfWeekMask);
					diaryEntryInfo.RecurrencePattern.RecurrenceType = (int)DevExpress.XtraScheduler.RecurrenceType.Weekly;
				}
				else if (pattern.RecurrenceType == OlRecurrenceType.olRecursMonthly)
				{
					diaryEntryInfo.RecurrencePattern.DayNumber = pattern.DayOfMonth;
					diaryEntryInfo.RecurrencePattern.WeekOfMonth = 0;
					diaryEntryInfo.RecurrencePattern.RecurrenceType = (int)DevExpress.XtraScheduler.RecurrenceType.Monthly;
				}
				else if (pattern.RecurrenceType == OlRecurrenceType.olRecursMonthNth)
				{
					diaryEntryInfo.RecurrencePattern.WeekDays = ToEvolveWeekDays(pattern.DayOfWeekMask);
					diaryEntryInfo.RecurrencePattern.WeekOfMonth = pattern.Instance;
					diaryEntryInfo.RecurrencePattern.RecurrenceType = (int)DevExpress.XtraScheduler.RecurrenceType.Monthly;
				}
				else if (pattern.RecurrenceType == OlRecurrenceType.olRecursYearly)
				{
					diaryEntryInfo.RecurrencePattern.DayNumber = pattern.DayOfMonth;
					diaryEntryInfo.RecurrencePattern.Month = pattern.MonthOfYear;
					diaryEntryInfo.RecurrencePattern.RecurrenceType = (int)DevExpress.XtraScheduler.RecurrenceType.Yearly;
				}
				else if (pattern.RecurrenceType == OlRecurrenceType.olRecursYearNth)
				{
					diaryEntryInfo.RecurrencePattern.WeekDays = ToEvolveWeekDays(pattern.DayOfWeekMask);
					diaryEntryInfo.RecurrencePattern.WeekOfMonth = pattern.Instance;
					diaryEntryInfo.RecurrencePattern.RecurrenceType = (int)DevExpress.XtraScheduler.RecurrenceType.Yearly;
				}

				foreach (Microsoft.Office.Interop.Outlook.Exception olexception in pattern.Exceptions)
				{

				}
			}

			//Logic to get the users default calendar from database

			IDiaryCalendarMgmtSession diaryCalendarMgmtSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");

			diaryEntryInfo.CalendarId = diaryCalendarMgmtSession.GetDefaultCalendarIdForUser(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);

			if (olAppointment.ReminderSet == true && diaryEntryInfo.FollowUp == CMS.Business.FollowUp.FollowUpType.None)
			{
				diaryEntryInfo.FollowUp = CMS.Business.FollowUp.FollowUpType.Red;

				diaryEntryInfo.FollowUpReminder = olAppointment.ReminderMinutesBeforeStart;
			}
			else if (olAppointment.ReminderSet == false)
			{
				diaryEntryInfo.FollowUp = CMS.Business.FollowUp.FollowUpType.None;
			}

			// Outlook exceptions are not carried across, so the returned collection always holds
			// an empty exception list.
			return new AppointmentToExceptionCollection(diaryEntryInfo, new List<IDiaryAppointment>());
		}

		#endregion

	}
}
