/*
 * Adds an "Edit Series" menu item that opens AppointmentEditForm in the MDI container on the
 * appointment exactly as given. Because the object is not changed, the recurring series as a whole
 * is edited, unlike the single-instance menu.
 */
using System.Collections.Generic;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Images;

namespace CMS.Ui.Calendar
{
    public class EditRecurringAppointmentMenu : DevExpress.Utils.Menu.DXMenuItem
    {
        // Fields
        private IDiaryAppointment _appointment = null;
        private List<IDiaryUserCalendar> _calendars = null;

        // Methods
        public EditRecurringAppointmentMenu(IDiaryAppointment appointment, List<IDiaryUserCalendar> calendars)
        {
            base.Caption = "Edit Series";
            base.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.ModifyDiary];
            this._appointment = appointment;
            this._calendars = calendars;
        }

        protected override void OnClick()
        {
            base.OnClick();
            // There is no try/catch here, so an error from the form goes back to whoever raised
            // the click.
            AppointmentEditForm form = new AppointmentEditForm(this._appointment, this._calendars);
            AppointmentFormMDIHelper.ShowInMDIContainer(form);
        }
    }
}
