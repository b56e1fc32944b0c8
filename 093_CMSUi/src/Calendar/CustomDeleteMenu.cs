/*
 * Adds a "Delete Appointment" menu item. When clicked, it passes its stored appointment and
 * recurrence index to a new AppointmentUiController to delete it.
 */
using CMS.Diary.Calendar.Shared;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Images;

namespace CMS.Ui.Calendar
{
    public class CustomDeleteMenu : DevExpress.Utils.Menu.DXMenuItem
    {
        // Fields
        private IDiaryAppointment _appointment = null;
        private int _recurrenceIndex = -1;

        // Methods
        public CustomDeleteMenu(IDiaryAppointment appointment, int recurrenceIndex)
        {
            this._appointment = appointment;
            base.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.DeleteDiary];
            this._recurrenceIndex = recurrenceIndex;
            base.Caption = "Delete Appointment";
        }

        protected override void OnClick()
        {
            base.OnClick();
            AppointmentUiController controller = new AppointmentUiController();
            // A new controller is made on every click. There is no exception handling here, so any
            // error goes back to whoever raised the click.
            controller.DeleteAppointment(this._appointment, this._recurrenceIndex);
        }
    }
}
