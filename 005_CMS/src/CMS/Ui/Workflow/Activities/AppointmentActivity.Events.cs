/*
 * Runs an appointment activity once its users have been resolved. It first substitutes workflow
 * data into the subject and message. With Prompt on, it issues a confirmation request to each
 * resolved user; with Prompt off, it books a one-hour diary appointment straight away for the
 * first user. Every failure path ends with the activity Closed, and any exception that escapes the
 * inner method is logged and also closes the activity. Executing is returned only when every
 * request was issued and every confirmation came back Executing, which leaves the activity waiting
 * on replies.
 */
using System;
using System.Workflow.ComponentModel;
using CMS.Business.Job.Appointment;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Diary.Calendar.Shared;

namespace CMS.Ui.Workflow.Activities
{
    public partial class AppointmentActivityV2
    {
        /// <summary>
        /// Makes sure a status always comes back: any exception from the inner method is logged and
        /// turned into Closed.
        /// </summary>
        protected override ActivityExecutionStatus ContinueAfterUserResolve(ActivityExecutionContext context)
        {

            try
            {
                return ContinueAfterUserResolveSafe(context);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return ActivityExecutionStatus.Closed;
            }
        }

        private ActivityExecutionStatus ContinueAfterUserResolveSafe(ActivityExecutionContext context)
        {
            var users = Users;
            // With no resolved users there is nothing to request or book, so the activity closes
            // at once.
            if (users == null || users.Count == 0)
            {
                return ActivityExecutionStatus.Closed;
            }
            WorkflowInstanceData instance =
                WorkflowInstanceDataManager.Instance.GetInstance(WorkflowInstanceId);

            if (instance == null)
                return ActivityExecutionStatus.Closed;

            // Subject and Message are substituted together against the instance's source object
            // and read back by position: index 0 is the title and index 1 is the message.
            var list = new System.Collections.Generic.List<string>() {Subject, Message};
            list = Business.DataDriven.Archive.DocumentLibraryUtil.Instance.TextSubstitution(
                instance.SourceObject,
                list,
                null,
                null);
            string title = list[0];
            string message = list[1];
            if (Prompt)
            {
                // A broadcastId of -1 is the non-broadcast case and is tracked against the first
                // user; in any other case tracking is recorded against the instance owner.
                if (broadcastId == -1)
                {
                    TrackData(new UserActionTrackData(users[0], Name, title,
                                                      string.Format(
                                                          "Requesting the meeting '{0}' and waiting on '{1}' for confirmation.",
                                                          title,
                                                          users[0].FriendlyName)));
                }
                else
                {
                    TrackData(new UserActionTrackData(instance.InstanceOwner,
                                                      Name, title,
                                                      string
                                                          .Format(
                                                              "Broadcasting request for meeting '{0}' to '{1}' users.",
                                                              title,
                                                              User)));
                }

                // Each user gets a separate request with a newly generated ID. The loop stops at
                // the first request that can't be issued (the activity closes) or whose
                // confirmation returns anything other than Executing (that status is passed back).
                foreach (IUserInfo user in users)
                {
                    IActivityRequestInfo activityRequest = new CreateAppointmentActivityRequestInfo(
                        UidGenerater.Instance.Next,
                        title, message, WorkflowInstanceId, instance.SourceObject,
                        Broadcast, broadcastId, user);

                    if (!WorkflowInstanceDataManager.Instance.IssueRequest(this, activityRequest, message))
                    {
                        return ActivityExecutionStatus.Closed;
                    }

                    var status = ConfirmRequest(context, activityRequest);
                    if (status != ActivityExecutionStatus.Executing)
                    {
                        return status;
                    }
                }

                // Every request is now pending, so the activity stays Executing until replies
                // arrive.
                return ActivityExecutionStatus.Executing;
            }
            TrackData(new UserActionTrackData(instance.InstanceOwner,
                                              Name, title,
                                              string.Format("Creating the meeting '{0}' for '{1}'.",
                                                            title,
                                                            users[0].FriendlyName)));

            // Booking errors are logged and not rethrown; the activity closes whether or not the
            // appointment was created.
            try
            {
                var session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                if (session == null)
                {
                    CMSLogger.Logger.Error("It was not possible to get a reference to the Appointment Session.");
                    return ActivityExecutionStatus.Closed;
                }

                IDiaryAppointment appointment = new DiaryAppointment();
                appointment.Subject = title;
                appointment.Message = string.Empty;
                // The slot covers the current hour: at 10:25 it runs from the start to the end of
                // the 10 o'clock hour, converted to local time.
                appointment.StartDate = DateTimeUtil.AsLocalDt(DateTimeUtil.StartOfHour(DateTime.Now));
                appointment.EndDate = DateTimeUtil.AsLocalDt(DateTimeUtil.EndOfHour(DateTime.Now));

                // Only the first resolved user gets the appointment, and it goes into that user's
                // default calendar.
                appointment.CalendarId = session.GetDefaultCalendarIdForUser(users[0].ID);

                session.CreateAppointment(appointment, null);

            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }

            return ActivityExecutionStatus.Closed;
        }

    }
}
