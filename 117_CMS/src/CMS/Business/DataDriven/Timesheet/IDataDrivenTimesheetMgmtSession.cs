/*
 * Timesheet session: creates, deletes and updates entries on behalf of a user, and lists them. The
 * GetAll overloads select entries either by user and date range or by case, and each form has a
 * variant that also takes a bool state filter.
 */
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Timesheet
	{
	public interface IDataDrivenTimesheetMgmtSession
		{
		ITimesheetInfo					MakeTimesheetInstance();

		/// <summary>
		/// The ref parameter allows Create to replace the caller's timesheet reference with another
		/// instance.
		/// </summary>
		bool							Create(
											ref ITimesheetInfo timesheetInfo,
											IUserInfo userInfo
											);

		bool							Delete(
											ITimesheetInfo timesheetInfo,
											IUserInfo userInfo
											);

		bool							Update(
											ITimesheetInfo timesheetInfo,
											IUserInfo userInfo
											);

		TimesheetIterator				GetAll(IUserInfo userInfo, System.DateTime start, System.DateTime end);
		TimesheetIterator				GetAll(IUserInfo userInfo, System.DateTime start, System.DateTime end, bool state);

		TimesheetIterator				GetAll(ICaseInfo caseInfo);
		TimesheetIterator				GetAll(ICaseInfo caseInfo, bool state);

		/// <summary>
		/// Returns a user without taking any input.
		/// </summary>
		IUserInfo				GetDefaultTimesheetUser();
		}
	}
