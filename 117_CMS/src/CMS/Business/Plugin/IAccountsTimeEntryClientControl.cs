namespace CMS.Business.Plugin
{
	/// <summary>
	/// Extends core timesheet entry control for an external account plugin
	/// </summary>
	public interface IAccountsTimeEntryClientControl
	{
		/// <summary>
		/// Prompt returns a bool for the entry it is given.
		/// </summary>
		bool Prompt(TimesheetEntryAggregate entry);
	}
}
