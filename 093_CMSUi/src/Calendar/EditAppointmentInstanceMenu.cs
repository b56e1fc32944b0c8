/*
 * Adds a menu item that edits one occurrence of a recurring appointment. It does this by turning
 * the given appointment object into a new exception appointment in place. The recurrence pattern
 * is cleared, the current ID becomes the parent ID, and the ID is set to -1 so the edit form
 * treats it as new. The object is then opened in AppointmentEditForm in the MDI container.
 */
using System.Collections.Generic;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Forms.Calendar;
using CMS.Ui.Images;

namespace CMS.Ui.Calendar
{
    public class EditAppointmentInstanceMenu : DevExpress.Utils.Menu.DXMenuItem
    {
        // Fields
        private IDiaryAppointment _appointment = null;
        private List<IDiaryUserCalendar> _calendars = null;
        private int _recurrenceIndex = -1;

        // Methods
        public EditAppointmentInstanceMenu(IDiaryAppointment appointment, List<IDiaryUserCalendar> calendars, int recurrenceIndex)
        {
            base.Caption = "Edit This Instance";
            base.Image = CMSImageList.Instance.Icons.Images[CMSImageList.Instance.ModifyDiary];
            this._appointment = appointment;
            this._calendars = calendars;
            this._recurrenceIndex = recurrenceIndex;
        }

        protected override void OnClick()
        {
            base.OnClick();
            // These changes are made to the object the caller passed in, so every other holder of
            // that reference sees them too.
            this._appointment.RecurrencePattern = null;
            // The parent link must be taken from ID before the next step overwrites ID with -1.
            this._appointment.RecurrenceParentId = this._appointment.ID;
            this._appointment.ID = -1;
            // An appointment that is already an exception keeps its own index, for example 3.
            // Otherwise it gets the index of the occurrence the menu was built for.
            if (this._appointment.RecurrenceExceptionIndex == -1)
            {
                this._appointment.RecurrenceExceptionIndex = this._recurrenceIndex;
            }
            AppointmentEditForm form = new AppointmentEditForm(this._appointment, this._calendars);
            AppointmentFormMDIHelper.ShowInMDIContainer(form);
        }
    }
}
