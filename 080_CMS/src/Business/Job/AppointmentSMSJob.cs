/*
 * Runs when Quartz fires an appointment reminder. It reads the appointment id from the job's data
 * map, loads the appointment through the diary session, and sends one SMS to the first phone
 * number found in the appointment's first attachment. A failed precondition ends the run, mostly
 * with a log entry; the daily-occurrence check ends it silently. The preconditions are: no sender,
 * sender not configured, no id, no appointment, no attachments, no daily occurrence today, or no
 * number. Successful sends are recorded through SMSSendResultsHelper. The async IJob entry point
 * delegates to the synchronous Execute, which logs every exception instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using Quartz;
using CMS.Diary.Calendar.Shared;
using CMS.Util;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.Exceptions;
using DevExpress.XtraScheduler;
using CMS.Business.DataDriven;
using CMS.SMS.Shared;
using CMS.Business.Client;
using CMS.Business.Job.Appointment;

namespace CMS.Business.Job
{
    /// <summary>
    /// A Quartz job built by SMSAppointmentReminderScheduledJobFactory through JobBuilder. It keeps
    /// no state between runs: everything comes from the JobDataMap and from sessions resolved on
    /// each call.
    /// </summary>
    public class AppointmentSMSJob : IJob
    {
        #region IJob Members

        /// <summary>
        /// Returns normally in every case, because the outer catch logs and swallows any exception,
        /// so a failing reminder never propagates to the scheduler.
        /// </summary>
        public void Execute(IJobExecutionContext context)
        {
            // Stays -1 until the id is read from the data map, so a failure before that point is
            // logged against appointment -1.
            int appointmentId = -1;
            try
            {
                // The sender comes from the lazily created SMSSenderUtil singleton; null here
                // means no ISMSSender plugin was loaded.
                if (SMSSenderUtil.Instance.SMSSender == null)
                {
                    CMSLogger.Logger.Error("Cannot send scheduled SMS Appointment reminder as no ISMSSender service found");
                    return;
                }

                if (!SMSSenderUtil.Instance.SMSSender.IsConfigured)
                {
                    CMSLogger.Logger.Error("Cannot send scheduled SMS Appointment reminder as the ISMSSender has not been configured");
                    return;
                }

                // AppointmentIdKey is written by
                // SMSAppointmentReminderScheduledJobFactory.CreateQuartzJobs. The cast below
                // expects the boxed int stored there; any other type raises InvalidCastException,
                // which the catch logs.
                if (!context.JobDetail.JobDataMap.Contains(SMSAppointmentReminderScheduledJobFactory.AppointmentIdKey))
                {
                    CMSLogger.Logger.Warn("Cannot send scheduled SMS Appointment reminder as no appointment id found");
                    return;
                }

                appointmentId = (int)(context.JobDetail.JobDataMap[SMSAppointmentReminderScheduledJobFactory.AppointmentIdKey]);

                var session = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
                var appointment = session.GetAppointmentById(appointmentId);

                if (appointment == null)
                {
                    var msg =
                        String.Format("Cannot send scheduled SMS Appointment reminder as appointment for id {0} was not found",appointmentId);
                    CMSLogger.Logger.Warn(msg);
                    return;
                }

                // Only the first attachment is read later, so an empty list ends the run here
                // instead of failing on index 0.
                if (appointment.Attachments == null || appointment.Attachments.Count == 0)
                {
                    var msg =
                        String.Format("Cannot send scheduled SMS Appointment reminder as appointment for id {0} has no attachments", appointmentId);
                    CMSLogger.Logger.Warn(msg);
                    return;
                }

                // Only daily patterns are checked against today; appointments with other
                // recurrence types, or with none, go straight on to sending.
                if (appointment.RecurrencePattern != null)
                {
                    if (appointment.RecurrencePattern.RecurrenceType == (int)RecurrenceType.Daily)
                    {
                        // recInfo feeds the OccurrenceCalculator. newAppointment is a Pattern
                        // appointment spanning the stored start and end converted to local time,
                        // and carries the same recurrence settings. Both are filled from the one
                        // stored pattern, so the calculator and the pattern agree.
                        RecurrenceInfo recInfo = new RecurrenceInfo();
                        recInfo.DayNumber = appointment.RecurrencePattern.DayNumber;
                        recInfo.Start = DateTimeUtil.ToLocalDt(appointment.RecurrencePattern.RecurrenceStart);
                        recInfo.End = DateTimeUtil.ToLocalDt(appointment.RecurrencePattern.RecurrenceEnd);
                        recInfo.Month = appointment.RecurrencePattern.Month;
                        recInfo.OccurrenceCount = appointment.RecurrencePattern.OccurrenceCount;
                        recInfo.Periodicity = appointment.RecurrencePattern.Periodicity;
                        recInfo.Range = (DevExpress.XtraScheduler.RecurrenceRange)appointment.RecurrencePattern.Range;
                        recInfo.Type = (DevExpress.XtraScheduler.RecurrenceType)appointment.RecurrencePattern.RecurrenceType;
                        recInfo.WeekDays = (DevExpress.XtraScheduler.WeekDays)appointment.RecurrencePattern.WeekDays;
                        recInfo.WeekOfMonth = (DevExpress.XtraScheduler.WeekOfMonth)appointment.RecurrencePattern.WeekOfMonth;

                        var newAppointment =
                            DevExpress.XtraScheduler.Compatibility.StaticAppointmentFactory.CreateAppointment(
                            AppointmentType.Pattern,DateTimeUtil.ToLocalDt(appointment.StartDate),DateTimeUtil.ToLocalDt(appointment.EndDate));
                        newAppointment.RecurrenceInfo.DayNumber = appointment.RecurrencePattern.DayNumber;
                        newAppointment.RecurrenceInfo.Start = DateTimeUtil.ToLocalDt(appointment.RecurrencePattern.RecurrenceStart);
                        newAppointment.RecurrenceInfo.End = DateTimeUtil.ToLocalDt(appointment.RecurrencePattern.RecurrenceEnd);
                        newAppointment.RecurrenceInfo.Month = appointment.RecurrencePattern.Month;
                        newAppointment.RecurrenceInfo.OccurrenceCount = appointment.RecurrencePattern.OccurrenceCount;
                        newAppointment.RecurrenceInfo.Periodicity = appointment.RecurrencePattern.Periodicity;
                        newAppointment.RecurrenceInfo.Range = (DevExpress.XtraScheduler.RecurrenceRange)appointment.RecurrencePattern.Range;
                        newAppointment.RecurrenceInfo.Type = (DevExpress.XtraScheduler.RecurrenceType)appointment.RecurrencePattern.RecurrenceType;
                        newAppointment.RecurrenceInfo.WeekDays = (DevExpress.XtraScheduler.WeekDays)appointment.RecurrencePattern.WeekDays;
                        newAppointment.RecurrenceInfo.WeekOfMonth = (DevExpress.XtraScheduler.WeekOfMonth)appointment.RecurrencePattern.WeekOfMonth;

                        var occurrenceCalculator =
                            OccurrenceCalculator.CreateInstance(recInfo);

                        // The interval covers today, from start to end of day by the server's
                        // local clock. For example, a daily pattern with Periodicity 2 starting on
                        // a Monday yields occurrences on Monday and Wednesday, so a run on Tuesday
                        // gets none.
                        var occurrences = occurrenceCalculator.CalcOccurrences(
                            new TimeInterval(DateTimeUtil.StartOfDay(DateTime.Now),DateTimeUtil.EndOfDay(DateTime.Now)),newAppointment);

                        // No occurrence today means no reminder is sent, and nothing is logged.
                        if (occurrences.Count == 0)
                        {
                            return;
                        }
                    }
                }


                // Sends and history entries are attributed to the user named "Admin", looked up by
                // name on each run.
                IUserInfo systemUser = UserMgmtSingleton.Session.GetUserByName("Admin");

                //find the attachment with the sms data
                IDDInfoDescriptor attachment = appointment.Attachments[0];

                // Guards against a null entry at index 0 of a non-empty attachment list.
                if (attachment == null)
                {
                    var msg = String.Format("Ignoring SMS Reminder attachment for appointment {0} as no valid attachment found",appointment.ID);
                    CMSLogger.Logger.Info(msg);
                    return;
                }

                var phoneNumberExtracter = new SMSNumberExtracter(ClientMgmtSession.Session);
                var phoneNumbers = phoneNumberExtracter.ExtractPhoneNumbers(attachment);

                // Only the first extracted recipient is used. If the first entry has no formatted
                // number, the list is treated as having none, even when later entries have one.
                if (phoneNumbers.Count == 0 || String.IsNullOrEmpty(phoneNumbers[0].FormatterNumber))
                {
                    var msg = String.Format("Ignoring SMS Reminder attachment for appointment {0} as no valid phone numbers found", appointment.ID);
                    CMSLogger.Logger.Info(msg);
                    return;
                }

                var toSend = new List<SMSRecipient>();
                toSend.Add(phoneNumbers[0]);

                // StartDate is taken as UTC and converted to the appointment's own time zone, so
                // the text shows the appointment's local time rather than the server's. For
                // example, 09:00 UTC in a zone at UTC+10 prints as 19:00. The short date and time
                // formats follow the current thread culture.
                var startTimeLocal = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(appointment.StartDate, TimeZoneInfo.Utc.Id, appointment.TimeZone.Id);
                var smsTextMsg = String.Format("Reminder: {0} @ {1}", appointment.Subject,
                    startTimeLocal.ToShortDateString() + " " + startTimeLocal.ToShortTimeString());

                // toSend holds a single recipient, but every returned result is walked, and each
                // one is logged separately as sent or failed.
                var results = SMSSenderUtil.Instance.SMSSender.SendSMS(toSend, smsTextMsg,systemUser);

                foreach (var smsResult in results)
                {
                    if(smsResult.Sent)
                    {
                        //log it
                        var historySession =
                            SessionResolver.Resolve<IClientHistoryMgmtSession>("ClientHistoryMgmtSession");
                        var smsSession = SessionResolver.Resolve<ISMSMgmtSession>("SMSMgmtSession");

                        // The helper turns the raw result data into per-recipient message details.
                        // Each detail is passed to AsynchLogSentAndActivity as an object array in
                        // this order: message, recipient info, number, user, root info.
                        var helper = new SMSSendResultsHelper(historySession, smsSession);

                        var sendMessageDetails = helper.GetSentMessageDetails(toSend, smsResult.ResultData, systemUser, smsTextMsg);

                        foreach (var messageDetails in sendMessageDetails)
                        {
                            helper.AsynchLogSentAndActivity(new object[] { messageDetails.SMSMessage,
                            messageDetails.RecipientInfo,messageDetails.RecipientNumber,systemUser,messageDetails.RootInfo});
                        }

                        // The log line reports the number from the first message detail only.
                        var msg = String.Format("Sent appointment sms reminder to number {0} for apointment {1}",
                            sendMessageDetails[0].RecipientNumber,appointment.ID);
                        CMSLogger.Logger.Info(msg);
                    }
                    else
                    {
                        var errorMsg = String.Format("Failed to send appointment sms reminder for appointment {0}",appointment.ID);
                        CMSLogger.Logger.Error(errorMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with whatever id was captured so far. The exception is not rethrown, so
                // Quartz treats the run as completed.
                CMSLogger.Logger.Error("Failed to execute Appointment SMS reminder for appointment " + appointmentId.ToString(), ex);
            }
        }

        /// <summary>
        /// Quartz calls this Task-returning interface method. It runs the whole reminder
        /// synchronously on the calling thread and then returns an already completed task.
        /// </summary>
        System.Threading.Tasks.Task IJob.Execute(IJobExecutionContext context)
        {
            Execute(context);
            return System.Threading.Tasks.Task.CompletedTask;
        }
        #endregion
    }
}
