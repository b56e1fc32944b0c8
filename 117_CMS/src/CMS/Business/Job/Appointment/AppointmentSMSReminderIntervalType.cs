/*
 * Units for an SMS reminder interval, with implicit values from Minutes at 0 to Weeks at 3.
 */
using System.ComponentModel;

namespace CMS.Business.Job.Appointment
{
	public enum AppointmentSMSReminderIntervalType
	{
		[Description("Minutes")]
		Minutes,
		[Description("Hours")]
		Hours,
		[Description("Days")]
		Days,
		[Description("Weeks")]
		Weeks
	}
}
