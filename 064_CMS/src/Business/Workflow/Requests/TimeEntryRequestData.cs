/*
 * Holds a time entry's narration, file note, type, finalised flag, task type, units, rate,
 * duration and mandatory flag, plus optional billing user and case IDs. The parameterless
 * constructor supplies non-null text, Finalised true, Rate 0 and a zero Duration. The full
 * constructor sets the same defaults and then assigns every argument over them.
 */
using System;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class TimeEntryRequestData
    {
        public TimeEntryRequestData() 
        {
            Narration = string.Empty;
            FileNote = string.Empty;
            EntryType = string.Empty;
            Finalised = true;
            Rate = new decimal();
            Duration = TimeSpan.Zero;
        }
        public TimeEntryRequestData(string narration, string fileNote
            , string entryType, bool finalised, TaskTypeAggregate taskType, int units, System.TimeSpan duration, decimal? rate, bool mandatory)
        {
            Narration = string.Empty;
            FileNote = string.Empty;
            EntryType = string.Empty;
            Finalised = true;
            Rate = new decimal();
            Duration = TimeSpan.Zero;
            Narration = narration;
            FileNote = fileNote;
            EntryType = entryType;
            Finalised = finalised;
            TaskType = taskType;
            Units = units;
            Duration = duration;
            // Example: passing a null rate gives Rate null, whereas the parameterless form gives
            // 0, so readers must handle both.
            Rate = rate;
            Mandatory = mandatory;
        }

        public int? BillingUserID { get; set; }
        public int? CaseID { get; set; }
        public string Narration;
        public string FileNote;
        public string EntryType;
        public bool Finalised;
        public TaskTypeAggregate TaskType;
        public int Units;
        public decimal? Rate;
        public bool Mandatory;
        public TimeSpan Duration;
    }
}
