/*
 * A data contract for a scheduled job: its identity, the user it runs as, its start and end
 * window, trigger and job data, flags for UI execution, interactivity and suspension, and the
 * outcome and timing of its runs. The full constructor fills only the identity, run-as user,
 * window, trigger data and the two UI flags. Audit fields, JobData, results, NotifySID,
 * RepeatCount and Suspended keep their defaults until they are set.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface.DataTypes
{
    [DataContract]
    public class ScheduledJobData
    {
        /// <summary>
        /// Leaves every member at its default: null for references and nullables, false for flags,
        /// zero for numbers and Guid.Empty for ScheduledJobID.
        /// </summary>
        public ScheduledJobData()
        {
        }

        /// <summary>
        /// startAt is a non-nullable DateTime here although StartAt accepts null, so a job built
        /// through this constructor always has a start time, while endAt may be null.
        /// </summary>
        public ScheduledJobData(Guid jobId, string jobName, string jobTitle, long runAsUserId,
            DateTime startAt, DateTime? endAt, string triggerData, bool executesOnUi, bool nonInteractive)
        {
            ScheduledJobID = jobId;
            JobName = jobName;
            Title = jobTitle;
            RunAsUserID = runAsUserId;
            StartAt = startAt;
            EndAt = endAt;
            TriggerData = triggerData;
            ExecutesOnUI = executesOnUi;
            NonInteractive = nonInteractive;
        }
        
        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public short JobCategory { get; set; }

        [DataMember]
        public string JobData { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public DateTime? LastCompletedOn { get; set; }

        [DataMember]
        public DateTime? LastRunOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public DateTime? NextRunTime { get; set; }

        [DataMember]
        public string ResultMessage { get; set; }

        [DataMember]
        public long RunAsUserID { get; set; }

        [DataMember]
        public Guid? NotifySID { get; set; }

        [DataMember]
        public Guid ScheduledJobID { get; set; }

        [DataMember]
        public bool Succeeded { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string TriggerData { get; set; }

        [DataMember]
        public DateTime? StartAt { get; set; }

        [DataMember]
        public DateTime? EndAt { get; set; }

        [DataMember]
        public int? RepeatCount { get; set; }

        [DataMember]
        public bool ExecutesOnUI { get; set; }

        [DataMember]
        public bool NonInteractive { get; set; }

        [DataMember]
        public bool Suspended { get; set; }
    }
}
