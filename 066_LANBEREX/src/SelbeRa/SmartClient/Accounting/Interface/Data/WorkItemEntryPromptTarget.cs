/*
 * Holds the values for a work item entry, such as matter, document, duration, employee, narration,
 * units and rate. MarkAsComplete is a callback the receiver can invoke.
 */
using System;

namespace SelbeRa.SmartClient.Accounting.Interface.Data
{
	public class WorkItemEntryPromptTarget
	{
		public long? MatterID { get; set; }
		public string DocumentID { get; set; }
		public TimeSpan? Duration { get; set; }
		public long? EmployeeID { get; set; }
		public string Narration { get; set; }
		public string FileNote { get; set; }
		public short WorkItemTypeID { get; set; }
		public long? TaskTypeID { get; set; }
		public int Units { get; set; }
		public decimal? Rate { get; set; }
		public short WorkItemStatus { get; set; }
		public Action MarkAsComplete { get; set; }
	}
}
