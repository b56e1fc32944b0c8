/*
 * Opens an appointment editor prefilled from a workflow request. The appointment goes into the
 * request user's default calendar, takes the request name as its subject and the request data as
 * its message, and has the source object attached. Result is true only when the user confirms with
 * OK. A failed ping or an unknown instance returns false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using CMS.Ui.Calendar;
using CMS.Ui.Forms;
using CMS.Ui.Util;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class CreateAppointmentActivityRequestInvoker : IActivityRequestInvoker
    {
        public CreateAppointmentActivityRequestInvoker()
        {
        }

        #region IActivityRequestInvoker Members

        public bool Invoke(ref IActivityRequestInfo requestInfo)
        {
            WorkflowFeatureSession workflow = BusinessAdapter.Instance.GetFeature(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;

            try
            {
                workflow.Ping();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }

            WorkflowInstanceInfo instance = workflow.GetInstance(requestInfo.WorkflowInstanceId);

            if (instance == null)
                return false;

            List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>();
            // The request's source object is the only attachment.
            attachments.Add(requestInfo.SourceObject);

            IDiaryCalendarMgmtSession diaryCalendarSessionRemote = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
            // The default calendar and the list of choosable calendars both belong to the
            // request's User.
            int defaultCalendarId = diaryCalendarSessionRemote.GetDefaultCalendarIdForUser(requestInfo.User.ID);
            List<IDiaryUserCalendar> calendarItemList = diaryCalendarSessionRemote.GetCalendarsForUser(requestInfo.User.ID);

            IDiaryAppointment appointment = new DiaryAppointment();
            appointment.CalendarId = defaultCalendarId;
            appointment.Subject = requestInfo.Name;
            // Data that is empty or not a string gives an empty message. Otherwise the message is
            // Data's text.
            appointment.Message = String.IsNullOrEmpty(requestInfo.Data as string) ? string.Empty : requestInfo.Data.ToString();
            appointment.Attachments = attachments;
            // The appointment starts now and lasts 30 minutes, so a request opened at 10:00 gets
            // 10:00 to 10:30.
            appointment.StartDate = DateTime.Now;
            appointment.EndDate = DateTime.Now.AddMinutes(30);
            
            AppointmentEditForm form = new AppointmentEditForm(appointment, calendarItemList);
            form.StartPosition = FormStartPosition.CenterParent;
            DialogResult result = form.ShowDialog();
            // Result is set for every outcome, and the same value is returned.
            requestInfo.Result = (result == DialogResult.OK);

            return (bool)requestInfo.Result;
        }

        #endregion
    }
}
