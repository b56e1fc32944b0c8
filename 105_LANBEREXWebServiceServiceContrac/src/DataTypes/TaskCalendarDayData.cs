/*
 * Holds two independent flags for one day, entries present and overdue tasks. Both are false by
 * default.
 */
using System;
using System.Runtime.Serialization;

namespace LANBEREX.WebService.ServiceContracts.DataTypes
{
    [DataContract, Serializable]
    public class TaskCalendarDayData
    {
        [DataMember]
        public bool HasEntries { get; set; }

        [DataMember]
        public bool HasOverdueTasks { get; set; }
    }
}
