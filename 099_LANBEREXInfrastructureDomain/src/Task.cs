/*
 * Stores one task or calendar appointment. It records the employee who assigned it, an optional
 * assignee, optional client, matter and work-item task type, and due and reminder dates. It also
 * holds appointment fields: end date, all-day flag, recurrence and reminder text, and location.
 * Reminder events hang off it in Events, which Initialise creates. Because the class is named
 * Task, code that also imports System.Threading.Tasks must qualify one of the two names.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Domain
{
    /// <summary>
    /// A task or appointment for an employee, optionally for a client or matter and of a work item task type.
    /// </summary>
    [DataContract]
    public class Task : EntityBase
    {
        public Task()
        {
            Initialise();
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialise();
        }

        private void Initialise()
        {
            Events = new ObservableSet<ReminderEvent>();
        }

        [DataMember]
        public long TaskID { get; set; }

        /// <summary>
        /// This short TaskType is a code stored on the task. It is separate from the TaskType
        /// entity that WorkItemTaskType refers to through WorkItemTaskTypeID.
        /// </summary>
        [DataMember]
        public short TaskType { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public long? EmployeeID { get; set; }

        [DataMember]
        public long? WorkItemTaskTypeID { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public DateTime DueOn { get; set; }

        [DataMember]
        public DateTime? RemindOn { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// TaskStatus (short) and Status (nullable int) are separate columns, and setting one does
        /// not change the other.
        /// </summary>
        [DataMember]
        public short TaskStatus { get; set; }

        [DataMember]
        public int WorkflowTaskID { get; set; }

        [DataMember]
        public long AssignerEmployeeID { get; set; }

        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public string CreatedBy { get; set; }

        [DataMember]
        public DateTime LastUpdatedOn { get; set; }

        [DataMember]
        public string LastUpdatedBy { get; set; }

        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public int? AppointmentType { get; set; }

        [DataMember]
        public bool? AllDay { get; set; }

        [DataMember]
        public long? Label { get; set; }

        [DataMember]
        public string RecurrenceInfo { get; set; }

        [DataMember]
        public string ReminderInfo { get; set; }

        [DataMember]
        public string Location { get; set; }

        [DataMember]
        public int? Status { get; set; }

        /// <summary>
        /// Task has two Employee navigations, so [ForeignKey] ties this one to the required
        /// AssignerEmployeeID. The unattributed Employee below is left to match EmployeeID by
        /// convention.
        /// </summary>
        [ForeignKey("AssignerEmployeeID")]
        public virtual Employee AssignerEmployee { get; set; }

        public virtual Client Client { get; set; }

        public virtual Employee Employee { get; set; }

        public virtual ObservableSet<ReminderEvent> Events { get; set; }

        public virtual Matter Matter { get; set; }

        [ForeignKey("WorkItemTaskTypeID")]
        public virtual TaskType WorkItemTaskType { get; set; }
    }
}
