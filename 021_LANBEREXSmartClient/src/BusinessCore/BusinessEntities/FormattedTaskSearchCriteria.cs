/*
 * Holds the filter values for a task search as a data-contract type built on the shared
 * SearchCriteria base. It can be serialized with the base's own members. The nullable IDs and date
 * bounds let a field stay unset. The two flags default to false.
 */
using System;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
    [DataContract]
    public class FormattedTaskSearchCriteria : SearchCriteria
    {
        [DataMember]
        public long? MatterID
        {
            get;
            set;
        }

        [DataMember]
        public long? EmployeeID
        {
            get;
            set;
        }

        /// <summary>
        /// The two date bounds are independent nullable values, so a search can give only a lower
        /// bound, only an upper bound, both, or neither.
        /// </summary>
        [DataMember]
        public DateTime? MinDateTime
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? MaxDateTime
        {
            get;
            set;
        }

        [DataMember]
        public bool ShowCompleted
        {
            get;
            set;
        }

        [DataMember]
        public bool IncludeOverdue
        {
            get;
            set;
        }
    }
}
