/*
 * Reports the outcome of a timer operation. It gives success and a message, the linked work item
 * entry, a duration and, while running, the running duration, with durations held as tick counts.
 */
using System;
using System.Runtime.Serialization;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  [DataContract] public class TimerStatus
  {
    [DataMember] public bool Success { get; set; }
    [DataMember] public string Message { get; set; }
    [DataMember] public Guid? WorkItemEntryUniqueId { get; set; }
    [DataMember] public long? DurationTicks { get; set; }
    [DataMember] public bool IsRunning { get; set; }
    [DataMember] public long? RunningDurationTicks { get; set; }
  }
}
