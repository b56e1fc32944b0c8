/*
 * Holds the filters for a task search. Nullable members and null arrays can be left unset, while
 * IncludeOverdue is a plain bool that defaults to false.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.BusinessCore.Interface.Constants;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract]
    public class TaskSearchCriteria
    {
        [DataMember]
        public long? ClientID { get; set; }

        [DataMember]
        public TaskTypes? TaskType { get; set; }

        [DataMember]
        public long? TaskID { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public long[] EmployeeIDs { get; set; }

        /// <summary>
        /// MinDateTime and MaxDateTime bound a date-time range, and either of them may be null.
        /// </summary>
        [DataMember]
        public DateTime? MinDateTime { get; set; }

        [DataMember]
        public DateTime? MaxDateTime { get; set; }

        [DataMember]
        public TaskStatusType[] TaskStatusTypes { get; set; }

        [DataMember]
        public bool IncludeOverdue { get; set; }

        /// <summary>
        /// WorkflowRequestID is an int, while the other IDs here are long.
        /// </summary>
        [DataMember]
        public int? WorkflowRequestID { get; set; }

        [DataMember]
        public string SearchPattern { get; set; }
    }
}
