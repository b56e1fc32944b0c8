/*
 * Turns stored SMS reminder jobs into Quartz jobs. GetJobs loads the oe_scheduled_job rows linked
 * to non-deleted appointments. ScheduledJobMgmtSession then calls CreateQuartzJobs for each job,
 * which finds the appointment, drops expired reminders, and builds an AppointmentSMSJob carrying
 * the appointment id plus its trigger. The job name "type-id" is the same key the management
 * session later uses to delete or replace the Quartz job. The private helpers turn DevExpress
 * week-of-month and weekday values into cron fragments.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Diary.Calendar.Shared;
using CMS.Business.Util;
using CMS.Business.Exceptions;
using System.Data.SqlClient;
using Quartz;
using DevExpress.XtraScheduler;
using CMS.Util;
using Quartz.Impl.Triggers;
using Quartz.Impl.Calendar;

namespace CMS.Business.Job
{
    public partial class SMSAppointmentReminderScheduledJobFactory : IOEScheduledJobFactory
    {
        /// <summary>
        /// The JobDataMap key shared with AppointmentSMSJob, which reads the appointment id back
        /// under it.
        /// </summary>
        public static readonly string AppointmentIdKey = "AppointmentId";

        #region IOEScheduledJobFactory Members

        /// <summary>
        /// ScheduledJobMgmtSession registers this factory under this type and routes stored jobs of
        /// the same type to it.
        /// </summary>
        public string Type
        {
            get { return AppointmentSMSReminderUtil.JobType; }
        }

        /// <summary>
        /// Only jobs referenced by diary_appointment.sms_reminder_id on an appointment with deleted
        /// = 0 are returned, so reminders of deleted appointments are not loaded here. DISTINCT
        /// removes the duplicate rows the join produces when several appointments share one
        /// reminder id.
        /// </summary>
        public List<IOEScheduledJob> GetJobs()
        {
            var jobs = new List<IOEScheduledJob>();


            // need to load jobs where not deleted appointments have SMS Reminder Ids

            const string sql =
                @"select DISTINCT(oe_scheduled_job.id), oe_scheduled_job.job_type, oe_scheduled_job.additional_information , oe_scheduled_job.start_time FROM 
                oe_scheduled_job INNER JOIN diary_appointment on diary_appointment.sms_reminder_id = oe_scheduled_job.id WHERE diary_appointment.deleted = 0";

            using (var connection = ConnectionManager.GetInstance().MakeSqlConnection())
            {
                using (var cmd = new SqlCommand { CommandText = sql })
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();

                    var reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Each row is read the same way as in OEScheduledJobDataSession.MakeJobs,
                        // converting the decimal start time to a UTC DateTime.
                        var id = (int)reader["id"];
                        var type = (string)reader["job_type"];
                        var additionalInformation = (string)reader["additional_information"];
                        var startTimeUtc = DateTimeUtil.AsUtcDt(DateTimeUtil.ToDateTime((decimal)reader["start_time"]));
                        jobs.Add(new OEScheduledJob(id, type, additionalInformation, startTimeUtc));
                    }
                }
            }
            return jobs;
        }


        /// <summary>
        /// Maps a week of the month to a cron day-of-week position: First to Fourth become "1" to
        /// "4", Last becomes "L", and None or any other value becomes an empty string.
        /// </summary>
        private string ToCronWeekOfMonth(DevExpress.XtraScheduler.WeekOfMonth weekOfMonth)
        {
            switch (weekOfMonth)
            {
                case DevExpress.XtraScheduler.WeekOfMonth.First:
                    return "1";
                case DevExpress.XtraScheduler.WeekOfMonth.Fourth:
                    return "4";
                case DevExpress.XtraScheduler.WeekOfMonth.Last:
                    return "L";
                case DevExpress.XtraScheduler.WeekOfMonth.None:
                    return String.Empty;
                case DevExpress.XtraScheduler.WeekOfMonth.Second:
                    return "2";
                case DevExpress.XtraScheduler.WeekOfMonth.Third:
                    return "3";
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// For Monday | Friday the result is "MON,FRI". Each selected day is appended with a
        /// trailing comma, and the final comma is trimmed. Days appear in the order EnumUtil yields
        /// them, and a selected item that is not one of the seven single days appends nothing.
        /// </summary>
        private string ToCronDays(DevExpress.XtraScheduler.WeekDays weekDas)
        {
            var retVal = new StringBuilder();

            foreach (DevExpress.XtraScheduler.WeekDays selectedItem in CMS.Util.EnumUtil.GetAllSelectedItems<DevExpress.XtraScheduler.WeekDays>(weekDas))
            {
                switch (selectedItem)
                {
                    case DevExpress.XtraScheduler.WeekDays.Monday:
                        retVal.Append("MON");
                        retVal.Append(",");
                        break;

                    case DevExpress.XtraScheduler.WeekDays.Tuesday:
                        retVal.Append("TUE");
                        retVal.Append(",");
                        break;

                    case DevExpress.XtraScheduler.WeekDays.Wednesday:
                        retVal.Append("WED");
                        retVal.Append(",");
                        break;

                    case DevExpress.XtraScheduler.WeekDays.Thursday:
                        retVal.Append("THU");
                        retVal.Append(",");
                        break;

                    case DevExpress.XtraScheduler.WeekDays.Friday:
                        retVal.Append("FRI");
                        retVal.Append(",");
                        break;

                    case DevExpress.XtraScheduler.WeekDays.Saturday:
                        retVal.Append("SAT");
                        retVal.Append(",");
                        break;

                    case DevExpress.XtraScheduler.WeekDays.Sunday:
                        retVal.Append("SUN");
                        retVal.Append(",");
                        break;
                }
            }

            return retVal.ToString().TrimEnd(new char[] { ',' });
        }

        /// <summary>
        /// Returns an empty list when the appointment for the job is missing or the reminder has
        /// expired, so nothing is scheduled for it. Otherwise it returns exactly one job and
        /// trigger pair.
        /// </summary>
        public List<QuartzJobAndTrigger> CreateQuartzJobs(IOEScheduledJob scheduledJob)
        {
            var diarySession = SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
            // Looks the appointment up by SMS reminder id, the column the GetJobs query joins on,
            // rather than by appointment id.
            var appointment = diarySession.GetAppointmentBySMSReminderId(scheduledJob.ID);

            if (appointment == null)
            {
                CMSLogger.Logger.WarnFormat("Cannot create SMS Appointment reminder job for job {0} as the appointment is null", scheduledJob.ID);
                return new List<QuartzJobAndTrigger>(0);
            }

            // A recurring appointment is kept until its recurrence end passes, since later
            // occurrences still need reminders. A single appointment expires once the job's own
            // start time is past. Both cases compare ticks against DateTime.UtcNow.
            if (appointment.RecurrencePattern != null)
            {
                //if the recurrence end is before now, then it has expired
                if (appointment.RecurrencePattern.RecurrenceEnd.Ticks < DateTime.UtcNow.Ticks)
                {
                    CMSLogger.Logger.WarnFormat("Ignoring SMS Appointment reminder job for appointment {0} as the start time is in the past", appointment.ID);
                    return new List<QuartzJobAndTrigger>(0);
                }
                
            }
            else
            {
                //if the taskStart is before now, then it has expired
                if (scheduledJob.StartTimeUtc.Ticks < DateTime.UtcNow.Ticks)
                {
                    CMSLogger.Logger.WarnFormat("Ignoring SMS Appointment reminder job for appointment {0} as the start time is in the past", appointment.ID);
                    return new List<QuartzJobAndTrigger>(0);
                }
            }

            // For type "AppointmentSMSReminder" and id 42 the name is "AppointmentSMSReminder-42".
            // ScheduledJobMgmtSession builds the identical string to delete or replace this job,
            // so the two formats must stay in step.
            var jobNameKey = String.Format("{0}-{1}", scheduledJob.Type, scheduledJob.ID);

            var job = JobBuilder.Create<AppointmentSMSJob>()
               .WithIdentity(jobNameKey).Build();

            //write everything that would be required
            job.JobDataMap[AppointmentIdKey] = appointment.ID;

            var trigger = CreateTrigger(scheduledJob, job, appointment);

            var retVal = new List<QuartzJobAndTrigger>();
            retVal.Add(new QuartzJobAndTrigger(job, trigger));
            return retVal;
        }

        #endregion
    }
}
