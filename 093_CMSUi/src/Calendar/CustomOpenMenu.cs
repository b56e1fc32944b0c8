/*
 * Adds a menu item that opens AppointmentEditForm in the MDI container for the given appointment
 * and calendar list. An appointment whose ID is -1 is labelled and shown as a new one to create;
 * any other ID is shown as an edit. Any exception raised while opening the form is logged and not
 * shown to the user.
 */
using System.Collections.Generic;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Images;

namespace CMS.Ui.Calendar
{
    public class CustomOpenMenu : DevExpress.Utils.Menu.DXMenuItem
    {
        // Fields
        private IDiaryAppointment _appointment;
        private List<IDiaryUserCalendar> _calendars;

        // Methods
        public CustomOpenMenu(IDiaryAppointment appointment, List<IDiaryUserCalendar> calendars)
        {
            this._appointment = null;
            this._calendars = null;
            // The appointment must not be null, because its ID is read here. An ID of -1 selects
            // the Create caption and icon; any other ID selects Edit.
            base.Caption = (appointment.ID == -1) ? "Create Appointment" : "Edit Appointment";
            base.Image = (appointment.ID == -1) ? CMSImageList.Instance.Icons.Images[CMSImageList.Instance.CreateDiary] : CMSImageList.Instance.Icons.Images[CMSImageList.Instance.ModifyDiary];
            this._appointment = appointment;
            this._calendars = calendars;
        }

        protected override void OnClick()
        {
            try
            {
                base.OnClick();
                AppointmentEditForm form = new AppointmentEditForm(this._appointment, this._calendars);
                AppointmentFormMDIHelper.ShowInMDIContainer(form);
            }
            catch (System.Exception exception)
            {
                CMSLogger.Logger.Error(exception);
            }
        }
    }
}
