using System;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.MenuCommands;

namespace CMS.Diary.Calendar.Ui
{
	/// <summary>
	/// Menu command to delete a diary appointment.
	/// </summary>
	public class DeleteDiaryAppointmentMenuCommand: CMSMenuCommand
	{
		#region Member variables
		/// <summary>
		/// Kept from construction; the command always deletes the appointment it was created with.
		/// </summary>
		private IDiaryAppointment _appointment = null;
		#endregion
     
		#region Construction
		/// <summary>
		/// Construction, requires the appointment to delete.
		/// </summary>
		/// <param name="appointment"></param>
		public DeleteDiaryAppointmentMenuCommand(IDiaryAppointment appointment) : base("Delete..")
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
            
			// delete the appointment
			try
			{
				AppointmentUiController controller = new AppointmentUiController();
				// The recurrence exception index goes with the appointment so the controller can
				// tell a single occurrence from the whole series.
				controller.DeleteAppointment(_appointment, _appointment.RecurrenceExceptionIndex);
			}
			catch(Exception ex)
			{
				// Failures are only logged; the user sees no error from this menu item.
				CMSLogger.Logger.Error(ex);
			}
		}
		#endregion
	}
}
