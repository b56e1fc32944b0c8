/*
 * Builds a new diary appointment for the contact the menu item was created for, then opens it in
 * the appointment editor. Execute resolves the diary calendar session and fetches the logged-on
 * user's calendars, which the editor offers as choices. It seeds a 30-minute slot starting now,
 * with the contact descriptor as the only attachment. It then picks a default calendar through a
 * configured default user and shows the form inside the MDI container.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Util;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.Contact;
using CMS.Business.Diary;
using CMS.Business.Archive.Util;

using CMS.Ui.Forms;
using CMS.Ui.Status;
using CMS.Ui.Images;
using CMS.Ui.Controls.Archive;
using CMS.Ui.OutlookAPI;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Calendar;
using CMS.Ui.Forms.Calendar;
using CMS.Diary.Calendar.Shared;

using CMS.Ui.Controls.Contact.TreeNodes;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class CreateDiaryEntryMenuItem : ContactMenuItem
    {
        public static String TITLE = "Create Diary Entry...";

        public CreateDiaryEntryMenuItem(IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = TITLE;
            ImageIndex = CMSImageList.Instance.CreateDiary;
        }

        public override void Execute(object sender, EventArgs e)
        {
            // The descriptor given to the constructor becomes the appointment's single attachment.
            List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>() { entityDes };

            IDiaryCalendarMgmtSession session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>(DiaryCalendarMgmtSessionName.Name);
            List<IDiaryUserCalendar> calendars = session.GetCalendarsForUser(Authentication.Instance.LoggedOnUser.ID);

            IDiaryAppointment appointment = new DiaryAppointment();
            appointment.StartDate = DateTime.Now;
            // DateTime.Now is read twice, so the end is 30 minutes after the second reading rather
            // than exactly 30 minutes after StartDate.
            appointment.EndDate = DateTime.Now.AddMinutes(30);
            appointment.Attachments = attachments;

            //Get default user associated with logged on user
            int defaultUserId = CMSConfigurationSettings.GetConfigInt(CMSUiLibraryConfigKeys.APPOINTMENT_DEFAULT_USER_KEY, Authentication.Instance.LoggedOnUser.ID);
            // A value of -1 is treated as no default user, and the calendar is then left
            // unassigned.
            if (defaultUserId != -1)
            {
                int defaultCalendarId = session.GetDefaultCalendarIdForUser(defaultUserId);
                // A -1 calendar ID also leaves CalendarId untouched, so the appointment keeps
                // whatever calendar DiaryAppointment starts with.
                if (defaultCalendarId != -1)
                {
                    appointment.CalendarId = defaultCalendarId;
                }
            }

            AppointmentEditForm apptForm = new AppointmentEditForm(appointment, calendars);
            // The editor gets both the prepared appointment and the user's calendar list, and the
            // MDI helper does the display.
            AppointmentFormMDIHelper.ShowInMDIContainer(apptForm);
        }
    }
}
