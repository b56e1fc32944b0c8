/*
 * Client-side view of a scheduled job. It wraps a ScheduledJob and adds a display name, a cron
 * pattern read from the trigger data, and a notify entity kept in step with NotifySID. It can be
 * built empty, around an existing ScheduledJob, or from a ScheduledJobData whose fields are copied
 * one by one into a new ScheduledJob.
 */
using System;
using System.ComponentModel;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.Infrastructure.Library;
using IxmeVex.Infrastructure.Interface.DataTypes;
using Newtonsoft.Json;

namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
  public class UIScheduledJob : ScheduledJobDecorator
  {
    UISecurityEntity _notifyGroup;

    public UIScheduledJob()
      : this(new ScheduledJob())
    {
      // DateTime.Today is midnight of the current local date.
      StartAt = DateTime.Today;
    }

    public UIScheduledJob(ScheduledJob inner)
      : base(inner)
    { }

    public UIScheduledJob(ScheduledJobData scheduledData)
      : this(new ScheduledJob())
    {
      Timestamp = scheduledData.Timestamp;
      // DisplayName is seeded from JobName.
      DisplayName = scheduledData.JobName;
      JobCategory = scheduledData.JobCategory;
      JobName = scheduledData.JobName;
      ExecutesOnUI = scheduledData.ExecutesOnUI;
      NonInteractive = scheduledData.NonInteractive;
      Title = scheduledData.Title;
      Description = scheduledData.Description;
      NextRunTime = scheduledData.NextRunTime;
      TriggerData = scheduledData.TriggerData;
      ScheduledJobID = scheduledData.ScheduledJobID;
    }

    public string DisplayName { get; set; }

    public string CronPattern
    {
      get
      {
        // Text that starts with { is read as JSON; any other text goes through
        // SerializationUtils.GetObject. Any exception, including one from a null parse result,
        // makes the getter return null, as does blank trigger data.
        if (!string.IsNullOrWhiteSpace(this.TriggerData)) {
          try
          {
            IxmeVex.Infrastructure.Interface.DataTypes.TriggerData tr = null;
            if (TriggerData.StartsWith("{")) {

              tr = SerializationUtils.FromJson<IxmeVex.Infrastructure.Interface.DataTypes.TriggerData>(TriggerData);
            } else {

              tr = SerializationUtils.GetObject<IxmeVex.Infrastructure.Interface.DataTypes.TriggerData>(TriggerData);
            }
            return tr.CronPattern;
          }
          catch { }
        } 
        
        return null;

      }
    }
    public UISecurityEntity NotifyEntity
    {
      get
      {
        return _notifyGroup;
      }
      set
      {
        // Setting the entity also sets NotifySID to its SecurityGuid, or to null when the entity
        // is cleared, so this setter keeps the two in agreement.
        _notifyGroup = value;

        if (_notifyGroup != null)
          NotifySID = _notifyGroup.SecurityGuid;
        else
          NotifySID = null;

        NotifyPropertyChanged("NotifyEntity");
      }
    }

  }
}
