/*
 * Time-entry details that the add-in proxies pass to NewTimeEntry, marked Serializable so they
 * travel as one object.
 */
using System;

namespace ValvaTor
{
    [Serializable()]
    public class AddinCostObject
    {
        public TimeSpan? OpenedDuration { get; set; }
        public string Narration { get; set; }
        public int? DocumentID { get; set; }
        public int? MatterID { get; set; }
        public string TaskTypeName { get; set; }
    }
}
