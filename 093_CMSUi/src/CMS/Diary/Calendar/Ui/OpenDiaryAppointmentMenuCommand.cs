using System;
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Calendar;
using CMS.Ui.MenuCommands;
using CMS.Ui.Util;

namespace CMS.Diary.Calendar.Ui
{
	/// <summary>
	/// Menu command to open a diary appointment
	/// </summary>
	public class OpenDiaryAppointmentMenuCommand : CMSMenuCommand
	{
		#region Member variables
		/// <summary>
		/// Kept from construction; the command always opens the appointment it was created with.
		/// </summary>
		private IDiaryAppointment _appointment = null;
		#endregion
        
		#region Construction
		/// <summary>
		/// Construction, requires the appointment to open.
		/// </summary>
		/// <param name="appointment"></param>
		public OpenDiaryAppointmentMenuCommand(IDiaryAppointment appointment) : base("Open..")
		{
			_appointment = appointment;
		}
		#endregion
        
		#region Overrides
		/// <summary>
		/// Called when the menu item is clicked
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClick(EventArgs e)
		{
			// call the base 
			base.OnClick(e);
            
			// show the form
			try
			{
				IDiaryCalendarMgmtSession diarySession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
				// The calendar list is fetched on each click, so calendars changed since the menu
				// was built are included.
				List<IDiaryUserCalendar> calendars = diarySession.GetCalendarsForUser(CMS.Ui.Util.Authentication.Instance.LoggedOnUser.ID);

				AppointmentEditForm form = new AppointmentEditForm(_appointment, calendars);
				// Opened modally, blocking the caller until closed, unlike OnLaunch in the
				// activity source which uses the MDI container.
				form.ShowDialog();
			}
			catch(Exception ex)
			{
				// Errors from resolving the session or showing the form are only logged, never
				// shown.
				CMSLogger.Logger.Error(ex);
			}
		}
		#endregion
	}
}
