namespace CMS.Business.Plugin
{
	/// <summary>
	///     Interface to be implemented by accounts system time entry controls.
	/// </summary>
	public interface IAccountsTimeEntryControl
	{
		bool Commit(TimesheetEntryAggregate entry);
	}
}
