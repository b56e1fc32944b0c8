/*
 * Two property-only data holders for time entries: a public appointment record with a subject,
 * start time, optional duration and matter details, and an internal IAvailableTimeEntry
 * implementation that carries matching matter fields.
 */
using System;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Accounting.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class AppointmentItem
	{
		public String Subject { get; set; }
		public DateTime Start { get; set; }
		/// <summary>
		/// This is nullable, so an appointment can exist with no duration set.
		/// </summary>
		public TimeSpan? Duration { get; set; }
		public bool IsAvailableAppointmentItem { get; set; }
		public long MatterID { get; set; }
		public string MatterName { get; set; }
		public string MatterReference { get; set; }
		public string TaskTypeName { get; set; }
		public string Narration { get; set; }
		public object TimeSheetInfoOject {get;set;}
	}

	/// <summary>
	/// Because this class is internal, only this assembly can create it, and other code sees it
	/// only through IAvailableTimeEntry.
	/// </summary>
	internal class AvailableTimeEntry : IAvailableTimeEntry
	{
		public DateTime Date { get; set; }
		/// <summary>
		/// This is a plain long, unlike the nullable TimeSpan on AppointmentItem.
		/// </summary>
		public long Duration { get; set; }
		public long EmployeeID { get; set; }
		public long MatterID { get; set; }
		public string Description { get; set; }
		public object TimeSheetInfoObject { get; set; }
		public string MatterName { get; set; }
		public string MatterReference { get; set; }
	}
}
