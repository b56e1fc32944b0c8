/*
 * Offers an Add Appointment entry on a case and, when run, opens the calendar's appointment edit
 * dialog pre-filled for that case. Execute resolves the diary management session, loads the
 * logged-on user's calendars, and builds a new appointment attached to the case with a default
 * subject and a 30-minute slot. It can also point the appointment at a configured user's default
 * calendar, then shows the dialog modally. Any exception is logged, and the status text is reset
 * to Ready afterwards.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Images;
using CMS.Business.Util;
using CMS.Ui.Util;
using CMS.Ui.Status;
using CMS.Business.DataDriven;
using CMS.Diary.Calendar.Shared;
using System.Collections.Generic;
using CMS.Diary.Calendar.Ui;
using CMS.Ui.Calendar;
using CMS.Config;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// </summary>
    public class CreateAppointmentMenuCommand : CaseMenuCommand
    {
        /// <summary>
        /// </summary>
        /// <param name="caseDes"></param>
        public CreateAppointmentMenuCommand(ICaseInfoDescriptor caseDes)
        {
            Text = "Add Appointment...";
            ImageIndex = CMSImageList.Instance.Diary;
            CaseDescriptor = caseDes;
        }

        /// <summary>
        /// Create an appointment via the existing CMS Calendar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Adding Appointment.";

                // The case is the appointment's only attachment, which links the new entry back to
                // it.
                List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>();
                attachments.Add(CaseDescriptor);

                var mgmtSession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                List<IDiaryUserCalendar> users = mgmtSession.GetCalendarsForUser(Authentication.Instance.LoggedOnUser.ID);
                CalendarUiController calCtrl = new CalendarUiController();
                IDiaryAppointment app = new DiaryAppointment();
                // The slot begins now and lasts half an hour, e.g. invoked at 10:00 it runs from
                // 10:00 to 10:30.
                app.StartDate = DateTime.Now;
                app.EndDate = DateTime.Now.AddMinutes(30);
                app.Attachments = attachments;
                app.Subject = calCtrl.GetDefaultAppointmentSubject(caseDescriptor);

                // When the setting is absent the logged-on user's own ID is used; a configured
                // value of -1 skips the default calendar lookup altogether.
                int defaultUserId = CMSConfigurationSettings.GetConfigInt("cms.app.default.user", Authentication.Instance.LoggedOnUser.ID);
                if (defaultUserId != -1)
                {
                    int defaultUsersDefaultCalId = mgmtSession.GetDefaultCalendarIdForUser(defaultUserId);
                    // A result of -1 is treated as no default calendar, so CalendarId keeps
                    // whatever value the new DiaryAppointment started with.
                    if (defaultUsersDefaultCalId != -1)
                    {
                        app.CalendarId = defaultUsersDefaultCalId;
                    }
                }

                // The calendars loaded above are handed to the dialog; nothing after the dialog
                // closes persists the appointment in this method.
                AppointmentEditForm appForm = new AppointmentEditForm(app, users);
                appForm.StartPosition = FormStartPosition.CenterParent;
                appForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
            finally
            {
                Cursor.Current = Cursors.WaitCursor;
                CMSStatus.Instance.Text = "Ready.";
            }
        }
    }
}
