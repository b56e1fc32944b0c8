/*
 * Builds the DiaryChange subclass that matches an entity kind. It stores the given Outlook item
 * and internal record in that subclass's typed slots, then attaches the sync info. The Outlook
 * item and record are cast with `as`, so values of the wrong type end up stored as null.
 */
#region

using System.Collections.Generic;
using CMS.Business.Diary;
using CMS.Business.DataDriven;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using Microsoft.Office.Interop.Outlook;

#endregion


namespace CMS.Ui.Diary.Sync
{
  public static class DiaryChangeFactory
  {
    public static DiaryChange Create(DiarySyncDirection syncDirection, DiaryEntity diaryEntity, DiarySyncChangeType changeType, DiarySyncInfo diarySyncInfo, object outlookItem)
    {
      // Used when no internal record exists, so the record passed on is null.
      return Create(syncDirection, diaryEntity, changeType, diarySyncInfo, outlookItem, null);
    }

    public static DiaryChange Create(DiarySyncDirection syncDirection, DiaryEntity diaryEntity, DiarySyncChangeType changeType, DiarySyncInfo diarySyncInfo, object outlookItem, IInfo iInfo)
    {
      DiaryChange diaryEntityChange = null;

      // REMINDER maps to TaskChange, APPOINTMENT to AppointmentChange and CONTACT to
      // ContactChange.
      switch (diaryEntity)
      {
        case DiaryEntity.REMINDER:
          {
            TaskChange taskChange = new TaskChange(syncDirection, changeType);
            taskChange.OutlookTask = outlookItem as TaskItem;
            taskChange.Reminder = iInfo as ReminderInfo;
            diaryEntityChange = taskChange;
            break;
          }
        case DiaryEntity.APPOINTMENT:
          {
            AppointmentChange appointmentChange = new AppointmentChange(syncDirection, changeType);
            appointmentChange.OutlookAppointment = outlookItem as AppointmentItem;
            // The appointment is always wrapped in a new collection with an empty exception list,
            // even when iInfo is null or is not an IDiaryAppointment. As a result, the Appointment
            // property of a factory-built change is never null.
            appointmentChange.Appointment = new AppointmentToExceptionCollection((iInfo as IDiaryAppointment), new List<IDiaryAppointment>());
            diaryEntityChange = appointmentChange;
            break;
          }
        case DiaryEntity.CONTACT:
          {
            ContactChange contactChange = new ContactChange(syncDirection, changeType);
            contactChange.OutlookContact = outlookItem as ContactItem;
            contactChange.Contact = iInfo as IDataDrivenInfo;
            diaryEntityChange = contactChange;
            break;
          }

        default:
          {
            CMSLogger.Logger.Error("Unknown DiaryEntity type found.");
            break;
          }
      }
      // The sync info is attached after the switch, so every subclass receives it the same way.
      diaryEntityChange.DiarySyncInfo = diarySyncInfo;
      return diaryEntityChange;
    }
  }
}
