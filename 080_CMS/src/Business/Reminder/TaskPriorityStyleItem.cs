/*
 * Holds the display style of one task priority: bold, italic and colours for the normal, overdue
 * and handled states, with strikethrough for the handled state only. It also carries the sort
 * order, a deleted flag and its edit status.
 */
using System;

namespace CMS.Business.Reminder
{
	[Serializable]
	public class TaskPriorityStyleItem
	{
		/// <summary>
		/// Each alias shares the value of its state, so Add == New and Update == Modified compare
		/// equal.
		/// </summary>
		public enum TaskPriorityStatus
		{
			Deleted,
			Existing,
			FirstTime,
			Modified,
			New,
			// The names the priority editor gives the same states
			Add = New, Update = Modified, Delete = Deleted, Unchanged = Existing, False = FirstTime
		}

		public int Id { get; set; }
		public string Name { get; set; }

		public bool NormalBold { get; set; }
		public bool NormalItalics { get; set; }
		public int NormalForeColour { get; set; }
		public int NormalBackColour { get; set; }

		public bool OverdueBold { get; set; }
		public bool OverdueItalics { get; set; }
		public int OverdueForeColour { get; set; }
		public int OverdueBackColour { get; set; }

		public bool HandledBold { get; set; }
		public bool HandledItalics { get; set; }
		public int HandledForeColour { get; set; }
		public int HandledBackColour { get; set; }
		public bool HandledStrikethrough { get; set; }
		public int Order { get; set; }
		public bool Deleted { get; set; }
		public TaskPriorityStatus Status { get; set; }
	}
}
