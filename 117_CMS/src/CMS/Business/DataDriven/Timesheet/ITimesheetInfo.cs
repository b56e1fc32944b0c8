/*
 * One time entry: a subject, the case and user it belongs to, start and end dates, a body, and
 * flags for confirmed and converted.
 */
using System;
using CMS.Business.Case;
using CMS.Business.User;

namespace CMS.Business.DataDriven.Timesheet
	{
	/// <summary>
	/// Summary description for ITimesheetInfo.
	/// </summary>
	public interface ITimesheetInfo : IDataDrivenInfo
		{
		string Subject			{ get; set; }
		ICaseInfoDescriptor	Case 	{ get; set; }
		IUserInfo			User 	{ get; set; }
		DateTime			StartDate { get; set; }
		DateTime			EndDate	{ get; set; }
		/// <summary>
		/// Get-only, unlike StartDate and EndDate, so it cannot be assigned directly.
		/// </summary>
		TimeSpan			Duration { get; }
		string				MessageBody{ get; set; }
		bool				Confirmed { get; set; }
		DateTime			Modified { get; set; }
		DateTime			Created { get; set; }
		/// <summary>
		/// Holds the creating user as an int id, whereas User holds a full IUserInfo.
		/// </summary>
		int					CreatedByUser { get; set; }
		bool				Converted { get; set; }
		}
	}
