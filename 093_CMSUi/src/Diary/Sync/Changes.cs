/*
 * Models one pending diary sync change, pairing an Outlook task, appointment or contact with its
 * matching internal record, along with the sync direction and change type. DiaryChange holds the
 * shared state: direction, change type, sync info and two untyped slots, one for the Outlook item
 * and one for the internal record. Each subclass reads those slots back through typed properties
 * that use `as` casts, so a slot holding the wrong type reads as null. Subclasses supply the
 * item-specific saving, deletion, entry ID, modification times and display text that the sync code
 * calls through the base type.
 */
#region

using System;
using CMS.Business.Diary;
using CMS.Business.DataDriven;
using CMS.Business.Reminder;
using CMS.Business.Util;
using CMS.Ui.OutlookApi;
using Microsoft.Office.Interop.Outlook;
using CMS.Ui.Images;
using CMS.Diary.Calendar.Shared;

#endregion


namespace CMS.Ui.Diary.Sync
{
  public abstract class DiaryChange : IDiarySummary
  {
    #region IDiarySummary Members

    /// <summary>
    /// Each subclass hands its Outlook item, cast to the concrete interop type, to the connector's
    /// SaveWithSyncDate.
    /// </summary>
    public abstract void SaveOutlookItem(OutlookConnector connector);

    public abstract string GetOutlookItemEntryID();

    public abstract DateTime GetOutlookItemLastModificationTime();

    public abstract DateTime GetOEItemLastModificationTime();

    public abstract void DeleteOutlookItem();

    public abstract int GetImageIndex();

    public abstract string GetDescription();

    #endregion

    #region Protected Fields

    protected DiarySyncChangeType syncChangeType;
    protected DiarySyncDirection syncDirection;
    /// <summary>
    /// Attached after construction; the factory sets it on every change it builds.
    /// </summary>
    protected DiarySyncInfo diarySyncInfo = null;

    #endregion

    #region Constructors

    /// <summary>
    /// Untyped slot for the Outlook item, shared by all subclasses; its typed property casts it
    /// with `as` on every read.
    /// </summary>
    protected object outlookDairyEntity = null;
    /// <summary>
    /// Slot for the internal record; the subclass's typed property returns null unless the stored
    /// object has the expected type.
    /// </summary>
    protected IInfo oeDiaryEntity = null;

    protected DiaryChange(DiarySyncDirection syncDirection, DiarySyncChangeType syncChangeType)
    {
      this.syncDirection = syncDirection;
      this.syncChangeType = syncChangeType;
    }

    #endregion

    #region Public Properties

    public IInfo OEDiaryEntity
    {
      get { return oeDiaryEntity; }
      set { oeDiaryEntity = value; }
    }

    public DiarySyncChangeType ChangeType
    {
      get { return syncChangeType; }
      set { syncChangeType = value; }
    }

    public DiarySyncDirection SyncDirection
    {
      get { return syncDirection; }
      set { syncDirection = value; }
    }

    public DiarySyncInfo DiarySyncInfo
    {
      get { return diarySyncInfo; }
      set { diarySyncInfo = value; }
    }

    #endregion
    
    public DiarySyncChangeType GetChangeType()
    {
      return syncChangeType;
    }

  }

  public class TaskChange : DiaryChange
  {
    public TaskChange(DiarySyncDirection syncDirection, DiarySyncChangeType syncChangeType)
      : base(syncDirection, syncChangeType)
    {
    }

    public TaskItem OutlookTask
    {
      get { return outlookDairyEntity as TaskItem; }
      set { outlookDairyEntity = value; }
    }

    public ReminderInfo Reminder
    {
      get { return oeDiaryEntity as ReminderInfo; }
      set { oeDiaryEntity = value; }
    }

    public override void SaveOutlookItem(OutlookConnector connector)
    {
      // If the slot holds something other than a TaskItem, the cast passes null to the connector.
      connector.SaveWithSyncDate(outlookDairyEntity as TaskItem);
    }

    public override string GetOutlookItemEntryID()
    {
      // With no Outlook task attached, an empty string is returned rather than null.
      if (OutlookTask == null)
      {
        return string.Empty;
      }
      CMSLogger.Logger.Info("Getting outlook task id " + OutlookTask.EntryID);
      return OutlookTask.EntryID;
    }

    public override DateTime GetOutlookItemLastModificationTime()
    {
      // This getter has no null check, so it needs an attached Outlook task.
      return OutlookTask.LastModificationTime;
    }

    public override DateTime GetOEItemLastModificationTime()
    {
      // Needs a ReminderInfo in the record slot.
      return Reminder.LastModifiedDate;
    }

    public override void DeleteOutlookItem()
    {
      if (OutlookTask != null)
        OutlookTask.Delete();
    }

    #region Description

    public override int GetImageIndex()
    {
      return CMSImageList.Instance.Task;
    }

    public override string GetDescription()
    {
      // For an add or modify, the subject comes from the source side of the sync. Otherwise the
      // reminder is preferred, then the Outlook task. For example, with direction
      // TalneViaToOutlook, a change type that is neither Add nor Modify, no reminder and an
      // Outlook task attached, the first three tests fail and the task's subject is returned.
      if (syncDirection == DiarySyncDirection.TalneViaToOutlook && Reminder != null && (ChangeType == DiarySyncChangeType.Add || ChangeType == DiarySyncChangeType.Modify))
      {
        return Reminder.Subject;
      }
      else if (syncDirection == DiarySyncDirection.OutlookToTalneVia && OutlookTask != null && (ChangeType == DiarySyncChangeType.Add || ChangeType == DiarySyncChangeType.Modify))
      {
        return OutlookTask.Subject;
      }
      else if (Reminder != null)
      {
        return Reminder.Subject;
      }
      else if (OutlookTask != null)
      {
        return OutlookTask.Subject;
      }
      return string.Empty;
    }

    #endregion
  }

  public class AppointmentChange : DiaryChange
  {
    public AppointmentChange(DiarySyncDirection syncDirection, DiarySyncChangeType syncChangeType)
      : base(syncDirection, syncChangeType)
    {
    }

    public AppointmentItem OutlookAppointment
    {
      get { return outlookDairyEntity as AppointmentItem; }
      set { outlookDairyEntity = value; }
    }

    public AppointmentToExceptionCollection Appointment
    {
      get { return oeDiaryEntity as AppointmentToExceptionCollection; }
      set { oeDiaryEntity = value; }
    }

    public override void SaveOutlookItem(OutlookConnector connector)
    {
			connector.SaveWithSyncDate(outlookDairyEntity as AppointmentItem);
    }

    public override string GetOutlookItemEntryID()
    {
      if (OutlookAppointment == null)
      {
        return string.Empty;
      }
      return OutlookAppointment.EntryID;
    }

    public override DateTime GetOutlookItemLastModificationTime()
    {
      return OutlookAppointment.LastModificationTime;
    }

    public override DateTime GetOEItemLastModificationTime()
    {
      // Reads through the wrapper to the wrapped appointment, so both must be set.
      return Appointment.Appointment.ModifiedDate;
    }


    public override void DeleteOutlookItem()
    {
      if (OutlookAppointment != null)
        OutlookAppointment.Delete();
    }

    #region Description

    public override int GetImageIndex()
    {
      return CMSImageList.Instance.Diary;
    }

    public override string GetDescription()
    {
      // Unlike the task and contact versions, the fallback after the directional cases uses only
      // the Outlook appointment. When it is missing, the result is an empty string.
      if (syncDirection == DiarySyncDirection.TalneViaToOutlook && Appointment != null && (ChangeType == DiarySyncChangeType.Add || ChangeType == DiarySyncChangeType.Modify))
      {
        return Appointment.Appointment.Subject;
      }
      else if (syncDirection == DiarySyncDirection.OutlookToTalneVia && OutlookAppointment != null && (ChangeType == DiarySyncChangeType.Add || ChangeType == DiarySyncChangeType.Modify))
      {
        return OutlookAppointment.Subject;
      }
      else if (OutlookAppointment != null)
      {
        return OutlookAppointment.Subject;
      }
      return string.Empty;
    }

    #endregion
  }

  public class ContactChange : DiaryChange
  {
    public ContactChange(DiarySyncDirection syncDirection, DiarySyncChangeType syncChangeType)
      : base(syncDirection, syncChangeType)
    {
    }

    public ContactItem OutlookContact
    {
      get { return outlookDairyEntity as ContactItem; }
      set { outlookDairyEntity = value; }
    }

    public IDataDrivenInfo Contact
    {
      get { return oeDiaryEntity as IDataDrivenInfo; }
      set { oeDiaryEntity = value; }
    }

    public override void SaveOutlookItem(OutlookConnector connector)
    {
      connector.SaveWithSyncDate(outlookDairyEntity as ContactItem);
    }

    public override string GetOutlookItemEntryID()
    {
      if (OutlookContact == null)
      {
        return string.Empty;
      }
      return OutlookContact.EntryID;
    }

    public override DateTime GetOutlookItemLastModificationTime()
    {
      return OutlookContact.LastModificationTime;
    }

    public override DateTime GetOEItemLastModificationTime()
    {
      // The record's "Last Modified" field must hold a boxed DateTime for this unboxing cast to
      // succeed.
      return (DateTime)Contact["Last Modified"].Value;
    }

    public override void DeleteOutlookItem()
    {
      if (OutlookContact != null)
        OutlookContact.Delete();
    }

    #region Description

    public override int GetImageIndex()
    {
      return CMSImageList.Instance.Contact;
    }

    public override string GetDescription()
    {
      if (syncDirection == DiarySyncDirection.TalneViaToOutlook && Contact != null && (ChangeType == DiarySyncChangeType.Add || ChangeType == DiarySyncChangeType.Modify))
      {
        return Contact.ToString();
      }
      else if (syncDirection == DiarySyncDirection.OutlookToTalneVia && OutlookContact != null && (ChangeType == DiarySyncChangeType.Add || ChangeType == DiarySyncChangeType.Modify))
      {
        // The company name is appended in brackets with no space when present. For example, full
        // name "A B" and company "C" give "A B(C)", and an empty company gives "A B".
        return string.IsNullOrEmpty(OutlookContact.CompanyName) ?
          OutlookContact.FullName : OutlookContact.FullName + "(" + OutlookContact.CompanyName + ")";
      }
      else if (Contact != null)
      {
        return Contact.ToString();
      } 
      else if (OutlookContact != null)
      {
        return string.IsNullOrEmpty(OutlookContact.CompanyName) ?
          OutlookContact.FullName : OutlookContact.FullName + "(" + OutlookContact.CompanyName + ")";
      }

      return string.Empty;
    }

    #endregion
  }
}
