/*
 * Serialisable holder for the data of one timesheet entry. The nullable properties let "not
 * supplied" differ from zero; only Finalised has no null state and defaults to false.
 */
using System;

namespace CMS.Business.Plugin
{
    /// <summary>
    /// Struct-like class that holds data that need to be recorded for a timesheet entry.
    /// </summary>
    [Serializable]
    public class TimesheetEntryAggregate
    {
        public string   EntryType { get; set; }
        public string   Narration { get; set; }
        public string   FileNote { get; set; }
        public decimal? Rate { get; set; }
        public int?     Units { get; set; }
        public long?    TaskTypeID { get; set; }
        public int?     UserID { get; set; }
        public int?     CaseID { get; set; }

        public bool     Finalised { get; set; }

        public DateTime? EntryDate { get; set; }
        /// <summary>
        /// Length of the entry as a tick count, so a TimeSpan round-trips through its Ticks value.
        /// </summary>
        public long? DurationTicks { get; set; }
    }
}
