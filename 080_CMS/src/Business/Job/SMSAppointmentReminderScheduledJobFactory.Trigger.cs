using System;
using CMS.Diary.Calendar.Shared;
using Quartz;

namespace CMS.Business.Job
{
    public partial class SMSAppointmentReminderScheduledJobFactory
    {
        /// <summary>
        /// A single appointment's reminder fires once, at the job's start time. A recurring one
        /// fires by a cron schedule in the appointment's time zone: at the reminder's time of day, on
        /// the days of the pattern (every day for a daily pattern, whose occurrences AppointmentSMSJob
        /// checks), from the job's start time until the recurrence end.
        /// </summary>
        private ITrigger CreateTrigger(IOEScheduledJob scheduledJob, IJobDetail job, IDiaryAppointment appointment)
        {
            DateTime startUtc = DateTime.SpecifyKind(scheduledJob.StartTimeUtc, DateTimeKind.Utc);
            TriggerBuilder trigger = TriggerBuilder.Create()
                .WithIdentity(job.Key.Name)
                .ForJob(job)
                .StartAt(new DateTimeOffset(startUtc));

            IDiaryRecurrence pattern = appointment.RecurrencePattern;
            if (pattern == null)
            {
                return trigger.Build();
            }

            TimeZoneInfo timeZone = appointment.TimeZone ?? TimeZoneInfo.Local;
            DateTime reminderLocal = TimeZoneInfo.ConvertTimeFromUtc(startUtc, timeZone);
            trigger.WithSchedule(CronScheduleBuilder.CronSchedule(ToCronExpression(pattern, reminderLocal)).InTimeZone(timeZone));

            DateTime endUtc = DateTime.SpecifyKind(pattern.RecurrenceEnd, DateTimeKind.Utc);
            if (pattern.Range != (int)DevExpress.XtraScheduler.RecurrenceRange.NoEndDate && endUtc > startUtc)
            {
                trigger.EndAt(new DateTimeOffset(endUtc));
            }
            return trigger.Build();
        }

        /// <summary>
        /// The cron expression (seconds minutes hours day-of-month month day-of-week) of a recurrence
        /// pattern at the given time of day: daily "0 30 8 * * ?", weekly "0 30 8 ? * MON,FRI",
        /// monthly on a day "0 30 8 15 * ?" or on a weekday of a week "0 30 8 ? * TUE#2" (last:
        /// "TUEL"), yearly the same with the month.
        /// </summary>
        private string ToCronExpression(IDiaryRecurrence pattern, DateTime reminderLocal)
        {
            string time = String.Format("0 {0} {1}", reminderLocal.Minute, reminderLocal.Hour);
            var weekDays = (DevExpress.XtraScheduler.WeekDays)pattern.WeekDays;
            var weekOfMonth = (DevExpress.XtraScheduler.WeekOfMonth)pattern.WeekOfMonth;
            string days = String.Format("{0} * ?", pattern.DayNumber);
            if (weekOfMonth != DevExpress.XtraScheduler.WeekOfMonth.None)
            {
                string week = ToCronWeekOfMonth(weekOfMonth);
                days = "? * " + ToCronDays(weekDays) + (week == "L" ? week : "#" + week);
            }

            switch ((DevExpress.XtraScheduler.RecurrenceType)pattern.RecurrenceType)
            {
                case DevExpress.XtraScheduler.RecurrenceType.Weekly:
                    return time + " ? * " + ToCronDays(weekDays);
                case DevExpress.XtraScheduler.RecurrenceType.Monthly:
                    return time + " " + days;
                case DevExpress.XtraScheduler.RecurrenceType.Yearly:
                    return time + " " + days.Replace(" * ", " " + pattern.Month + " ");
                default:
                    return time + " * * ?";
            }
        }
    }
}
