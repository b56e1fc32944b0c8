/*
 * Defines the Outlook interop operations behind diary synchronisation: resolving folders by entry
 * ID; creating, updating, fetching and deleting tasks, appointments and contacts; and sorting new
 * and modified items into DiaryChange lists. The folder getters supply the MAPIFolder that the
 * other methods take as an argument, and the SaveWithSyncDate overloads return the item that was
 * saved.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Reminder;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Diary.Sync;
using Microsoft.Office.Interop.Outlook;

namespace CMS.Ui.OutlookApi
{
    /// <summary>
    /// Provides access to the Outlook API
    /// </summary>
    public interface IOutlookConnector
    {
        /// <summary>
        /// Get the ENTRY ID for the currently selected folder.
        /// </summary>
        string GetEntryIdForSelectedFolder();

        /// <summary>
        /// Resolve Entry ID of folder to folder path ("FullFolderPath")
        /// </summary>
        string ResolveEntryIdToFolderPath(string folderEntryId);

        MAPIFolder ResolveEntryIdToFolder(string folderEntryId);

        MAPIFolder GetTaskFolder();

        MAPIFolder GetAppointmentFolder();

        MAPIFolder GetContactsFolder();

        TaskItem GenerateOutlookTaskFromReminder(ReminderInfo reminder, MAPIFolder taskFolder);

        ContactItem GenerateOutlookContact(IDataDrivenInfo contactInfo, MAPIFolder contactFolder);

        /// <summary>
        /// Each update method is given the target folder and the entryId of the existing item to
        /// change.
        /// </summary>
        TaskItem UpdateOutlookTaskFromReminder(MAPIFolder tasksFolder, ReminderInfo reminder, String entryId);

        AppointmentItem UpdateOutlookAppointment(MAPIFolder appointmentFolder, IDiaryAppointment diaryEntryInfo, string entryId);

        ContactItem UpdateOutlookContact(MAPIFolder contactFolder, IDataDrivenInfo contactInfo, string entryId);

        bool DeleteOutlookTask(MAPIFolder tasksFolder, String entryId);

        TaskItem GetOutlookTask(MAPIFolder tasksFolder, String entryId);

        /// <summary>
        /// Returns object, unlike the typed getters, so it can hand back any kind of Outlook item.
        /// </summary>
        object GetOutlookItem(MAPIFolder outlookFolder, String entryId);

        AppointmentItem GetOutlookAppointment(MAPIFolder appointmentFolder, string entryId);

        /// <summary>
        /// Each Populate method receives separate ref lists for new and for modified changes, so an
        /// implementation can fill either list or replace it.
        /// </summary>
        void PopulateOutlookTasksStatus(MAPIFolder taskFolder, ref List<DiaryChange> newTaskChangesList, ref List<DiaryChange> modifiedTaskChangesList);

        /// <summary>
        /// Only the appointment variant takes a searchStartTime argument.
        /// </summary>
        void PopulateOutlookAppointmentsStatus(MAPIFolder appFolder, ref List<DiaryChange> newAppChangesList, ref List<DiaryChange> modifiedAppChangesList, DateTime searchStartTime);

        void PopulateOutlookContactStatus(MAPIFolder contactFolder, ref List<DiaryChange> newContactChangesList, ref List<DiaryChange> modifiedContactChangesList);

        /// <summary>
        /// Three overloads, one for each item type; each returns the item after saving it with a
        /// sync date.
        /// </summary>
        TaskItem SaveWithSyncDate(TaskItem taskItem);

        ContactItem SaveWithSyncDate(ContactItem contactItem);

        AppointmentItem SaveWithSyncDate(AppointmentItem appointmentItem);
    }
}
