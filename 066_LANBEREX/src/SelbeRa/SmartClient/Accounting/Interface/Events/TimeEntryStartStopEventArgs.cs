/*
 * Event data for starting or stopping a time entry. Succeeded and Error are settable, so the
 * outcome can be written back on the same instance.
 */
using System;

namespace SelbeRa.SmartClient.Accounting.Interface.Events
{
    public class TimeEntryStartStopEventArgs : EventArgs
    {
        public TimeEntryAction Action { get; set; }
        public DateTime StartTime { get; set; }
        public string Narration { get; set; }
        public long? MatterID { get; set; }
        public LANBEREX.SmartClient.Accounting.BusinessEntities.FormattedWorkItemEntry Entry { get; set; }
        public bool Succeeded { get; set; }
        public Exception Error { get; set; }
    }
}
