/*
 * Names of the timesheet attributes for each role; MODIFIED and CREATED hold lowercase names,
 * unlike the rest.
 */
namespace CMS.Business.DataDriven.Timesheet
{
	public static class TimesheetAttributeRoles
	{
		public static string SUBJECT = "Name";
		public static string START_DATE = "StartDate";
		public static string END_DATE = "EndDate";
		public static string CASE = "Case";
		public static string USER = "User";
		public static string MESSAGE_BODY = "Message";
		public static string CONFIRMED = "Confirmed";
		public static string MODIFIED = "modified";
		public static string CREATED = "created";
		public static string CONVERTED = "Converted";
	}
}
