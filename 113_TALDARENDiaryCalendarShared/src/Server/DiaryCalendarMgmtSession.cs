using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Email;
using CMS.Business.FollowUp;
using CMS.Business.Job;
using CMS.Business.Job.Appointment;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Data;
using CMS.Data.FollowUp;
using CMS.Data.User;
using CMS.Diary.Calendar.Shared;

namespace CMS.Diary.Calendar.Server
{
    /// <summary>
    /// Server session "DiaryCalendarMgmtSession": calendars with their per-user permissions and
    /// colours, and appointments with their recurrence, attachments, guests, follow-ups and SMS
    /// reminders. The tables diary_calendar, diary_calendar_permission, diary_appointment and
    /// diary_appointment_attachment are created on startup when they are missing; dates are stored
    /// as UTC ticks (decimal), as the other diary tables store them.
    /// A guest gets a copy of the appointment in the guest's default calendar. The copies and the
    /// organiser's appointment share a guest link id, the id of the organiser's appointment.
    /// </summary>
    public class DiaryCalendarMgmtSession : AMgmtSession, IDiaryCalendarMgmtSession
    {
        private const string APPOINTMENT_COLUMNS = "SELECT a.* FROM [diary_appointment] a";

        public override string Name { get { return DiaryCalendarMgmtSessionName.Name; } }

        public override bool ComponentStartupPhase1()
        {
            CreateTable("diary_calendar", @"CREATE TABLE [dbo].[diary_calendar](
                [id] [int] NOT NULL PRIMARY KEY, [name] [NVarChar](100) NOT NULL, [owner_id] [int] NOT NULL,
                [creator_id] [int] NOT NULL, [last_modified_by_id] [int] NOT NULL, [created_date] [DECIMAL](18) NOT NULL,
                [modified_date] [DECIMAL](18) NOT NULL, [is_public] [bit] NOT NULL, [deleted] [bit] NOT NULL,
                [default_color] [int] NOT NULL, [default_user_id] [int] NOT NULL)");
            CreateTable("diary_calendar_permission", @"CREATE TABLE [dbo].[diary_calendar_permission](
                [calendar_id] [int] NOT NULL, [user_id] [int] NOT NULL, [can_view] [bit] NOT NULL, [can_edit] [bit] NOT NULL,
                [can_share] [bit] NOT NULL, [color] [int] NOT NULL, PRIMARY KEY ([calendar_id], [user_id]))");
            CreateTable("diary_appointment", @"CREATE TABLE [dbo].[diary_appointment](
                [id] [int] NOT NULL PRIMARY KEY, [calendar_id] [int] NOT NULL, [subject] [NVarChar](100) NOT NULL,
                [location] [NVarChar](max) NULL, [message] [NVarChar](3000) NULL, [start_date] [DECIMAL](18) NOT NULL,
                [end_date] [DECIMAL](18) NOT NULL, [all_day] [bit] NOT NULL, [deleted] [bit] NOT NULL, [creator_id] [int] NOT NULL,
                [last_modified_by_id] [int] NOT NULL, [created_date] [DECIMAL](18) NOT NULL, [modified_date] [DECIMAL](18) NOT NULL,
                [guest_link_id] [int] NOT NULL, [guests_can_modify] [bit] NOT NULL, [guests_can_see_invite_list] [bit] NOT NULL,
                [guests_can_invite_others] [bit] NOT NULL, [recurrence_parent_id] [int] NOT NULL,
                [recurrence_exception_index] [int] NOT NULL, [time_zone] [NVarChar](200) NULL, [sms_reminder_id] [int] NOT NULL,
                [rec_type] [int] NULL, [rec_day_number] [int] NULL, [rec_start] [DECIMAL](18) NULL, [rec_end] [DECIMAL](18) NULL,
                [rec_duration] [bigint] NULL, [rec_week_days] [int] NULL, [rec_week_of_month] [int] NULL, [rec_month] [int] NULL,
                [rec_occurrence_count] [int] NULL, [rec_periodicity] [int] NULL, [rec_range] [int] NULL)");
            CreateTable("diary_appointment_attachment", @"CREATE TABLE [dbo].[diary_appointment_attachment](
                [appointment_id] [int] NOT NULL, [attachment_model_id] [NVarChar](100) NOT NULL, [attachment_id] [int] NOT NULL,
                [attachment_name] [NVarChar](max) NULL)");
            return true;
        }

        #region Calendars

        public int GetDefaultUserForCalendar(int calendarId)
        {
            IDiaryCalendar calendar = GetCalendar(calendarId);
            if (calendar == null)
                return InfoBase.INVALID_ID;
            return calendar.DefaultUserId != InfoBase.INVALID_ID ? calendar.DefaultUserId : calendar.OwnerId;
        }

        public List<IDiaryCalendarInfoDescriptor> GetAllCalendars()
        {
            return ReadCalendars("SELECT * FROM [diary_calendar] WHERE [deleted]=0 ORDER BY [name]", null)
                .Select(c => (IDiaryCalendarInfoDescriptor)new DiaryCalendarInfoDescriptor(CalendarConstants.ModelId, c.ID, c.Name, c.DefaultColor))
                .ToList();
        }

        /// <summary>
        /// The calendars the user may view, with the user's rights and colour.
        /// </summary>
        public List<IDiaryUserCalendar> GetCalendarsForUser(int userId)
        {
            return ReadCalendars("SELECT * FROM [diary_calendar] WHERE [deleted]=0 ORDER BY [name]", null)
                .Select(c => c.ToUserCalendar(userId))
                .Where(c => c.View)
                .ToList();
        }

        public IDiaryCalendar GetCalendar(int calendarId)
        {
            return ReadCalendars("SELECT * FROM [diary_calendar] WHERE [id]=@id", p => p.Add("@id", SqlDbType.Int).Value = calendarId).FirstOrDefault();
        }

        public IDiaryUserCalendar GetUserCalendar(int calendarId, int userId)
        {
            IDiaryCalendar calendar = GetCalendar(calendarId);
            return calendar == null ? null : calendar.ToUserCalendar(userId);
        }

        public IDiaryCalendar CreateCalendar(IDiaryCalendar calendar)
        {
            calendar.ID = UidGenerater.Instance.Next;
            calendar.CreatedDate = DateTime.UtcNow;
            calendar.ModifiedDate = calendar.CreatedDate;
            Execute(@"INSERT INTO [diary_calendar] ([id], [name], [owner_id], [creator_id], [last_modified_by_id], [created_date], [modified_date], [is_public], [deleted], [default_color], [default_user_id])
                VALUES (@id, @name, @owner, @creator, @modifier, @created, @modified, @public, 0, @color, @defaultUser)", p => CalendarParameters(p, calendar));
            SavePermissions(calendar);
            return GetCalendar(calendar.ID);
        }

        public IDiaryCalendar UpdateCalendar(IDiaryCalendar calendar)
        {
            calendar.ModifiedDate = DateTime.UtcNow;
            Execute(@"UPDATE [diary_calendar] SET [name]=@name, [owner_id]=@owner, [last_modified_by_id]=@modifier, [modified_date]=@modified,
                [is_public]=@public, [default_color]=@color, [default_user_id]=@defaultUser WHERE [id]=@id", p => CalendarParameters(p, calendar));
            SavePermissions(calendar);
            return GetCalendar(calendar.ID);
        }

        /// <summary>
        /// Keeps the user's colour for the calendar, with the rights the user has on it.
        /// </summary>
        public IDiaryUserCalendar UpdateUserCalendar(IDiaryUserCalendar userCalendar)
        {
            Execute("DELETE FROM [diary_calendar_permission] WHERE [calendar_id]=@calendar AND [user_id]=@user", p =>
            {
                p.Add("@calendar", SqlDbType.Int).Value = userCalendar.ID;
                p.Add("@user", SqlDbType.Int).Value = userCalendar.UserId;
            });
            InsertPermission(userCalendar.ID, new DiaryCalendarPermission(userCalendar.UserId, userCalendar.View, userCalendar.Edit, userCalendar.Share, userCalendar.Color));
            return GetUserCalendar(userCalendar.ID, userCalendar.UserId);
        }

        public void DeleteCalendar(int calendarId)
        {
            Execute("UPDATE [diary_calendar] SET [deleted]=1, [modified_date]=@modified WHERE [id]=@id", p =>
            {
                p.Add("@id", SqlDbType.Int).Value = calendarId;
                p.Add("@modified", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(DateTime.UtcNow);
            });
        }

        /// <summary>
        /// The user's own calendar (the first one the user owns). A user without one gets a calendar
        /// in the user's name, public as cms.calendar.default.public says.
        /// </summary>
        public int GetDefaultCalendarIdForUser(int userId)
        {
            IDiaryCalendar own = ReadCalendars("SELECT * FROM [diary_calendar] WHERE [deleted]=0 AND [owner_id]=@owner ORDER BY [id]",
                p => p.Add("@owner", SqlDbType.Int).Value = userId).FirstOrDefault();
            if (own != null)
                return own.ID;

            IUserInfo user = UserDataSession.Instance.FindByPrimaryKey(userId);
            DiaryCalendar calendar = new DiaryCalendar(InfoBase.INVALID_ID, user != null ? user.Name : userId.ToString(), userId, userId,
                DateTime.UtcNow, DateTime.UtcNow, CMSConfigurationSettings.GetConfigBoolean(TALDARENCalendarConfigurationKeys.CALENDAR_DEFAULT_PUBLIC,
                TALDARENCalendarConfigurationKeys.CALENDAR_DEFAULT_PUBLIC_DEFAULT), false, 0, userId);
            calendar.LastModifiedById = userId;
            return CreateCalendar(calendar).ID;
        }

        #endregion

        #region Appointments

        /// <summary>
        /// The interval and its unit of the appointment's SMS reminder job; null when there is no
        /// such job.
        /// </summary>
        public AppointmentSMSReminderDetails GetSMSReminder(int reminderId)
        {
            IOEScheduledJob job = reminderId == InfoBase.INVALID_ID ? null : JobSession.GetJob(reminderId);
            if (job == null)
                return null;
            return new AppointmentSMSReminderDetails(AppointmentSMSReminderUtil.ParseInterval(job.AdditionalInformation),
                AppointmentSMSReminderUtil.ParseIntervalType(job.AdditionalInformation), true);
        }

        public List<int> GetRecurrenceExceptionIds(int recurrenceParentId)
        {
            return ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[recurrence_parent_id]=@parent",
                p => p.Add("@parent", SqlDbType.Int).Value = recurrenceParentId).Select(a => a.ID).ToList();
        }

        /// <summary>
        /// The days of the month (in UTC) on which single appointments and moved occurrences of the
        /// calendars start; the occurrences of a series are the client's to work out.
        /// </summary>
        public List<DateTime> FindDatesForMonth(DateTime date, List<int> calendarIds)
        {
            DateTime start = new DateTime(date.Year, date.Month, 1, 0, 0, 0, DateTimeKind.Utc);
            return GetAppointments(start, start.AddMonths(1), calendarIds)
                .Select(a => a.StartDate.Date)
                .Distinct()
                .OrderBy(d => d)
                .ToList();
        }

        /// <summary>
        /// The appointments of the user's calendars changed since the given time.
        /// </summary>
        public List<IInfo> GetUnSynchronisedAppointments(int userId, DateTime fromDate)
        {
            List<int> calendarIds = GetCalendarsForUser(userId).Select(c => c.ID).ToList();
            return ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[modified_date]>@from", p => p.Add("@from", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(fromDate))
                .Where(a => calendarIds.Contains(a.CalendarId))
                .Cast<IInfo>()
                .ToList();
        }

        public List<IDiaryAppointment> GetAppointments(IDDInfoDescriptor des)
        {
            return ReadAppointments(APPOINTMENT_COLUMNS + @" WHERE a.[deleted]=0 AND a.[id] IN (SELECT [appointment_id] FROM [diary_appointment_attachment]
                WHERE [attachment_model_id]=@model AND [attachment_id]=@id)", p =>
            {
                p.Add("@model", SqlDbType.NVarChar, 100).Value = des.ModelId;
                p.Add("@id", SqlDbType.Int).Value = des.ID;
            });
        }

        public IDiaryAppointment GetAppointmentById(int id)
        {
            return ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[id]=@id", p => p.Add("@id", SqlDbType.Int).Value = id).FirstOrDefault();
        }

        public IDiaryAppointment GetAppointmentBySMSReminderId(int id)
        {
            return ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[deleted]=0 AND a.[sms_reminder_id]=@id", p => p.Add("@id", SqlDbType.Int).Value = id).FirstOrDefault();
        }

        public int GetAppointmentCountForCalendar(int calendarId)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM [diary_appointment] WHERE [deleted]=0 AND [calendar_id]=@calendar", connection))
            {
                command.Parameters.Add("@calendar", SqlDbType.Int).Value = calendarId;
                connection.Open();
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Stores the appointment and, when it has guests, a copy in each guest's default calendar;
        /// GuestAppointments then holds the organiser's appointment and the copies. The guests are
        /// told by e-mail, and the SMS reminder is scheduled.
        /// </summary>
        public AppointmentCreateResult CreateAppointment(IDiaryAppointment appointment, AppointmentSMSReminderDetails smsReminder)
        {
            appointment.ID = UidGenerater.Instance.Next;
            appointment.CreatedDate = DateTime.UtcNow;
            appointment.ModifiedDate = appointment.CreatedDate;
            List<int> guestUserIds = GuestUserIds(appointment);
            appointment.GuestLinkId = guestUserIds.Count > 0 ? appointment.ID : InfoBase.INVALID_ID;
            OEScheduledJob reminderJob = ScheduleSMSReminder(appointment, smsReminder);
            InsertAppointment(appointment);
            SubmitJob(reminderJob, false);

            List<IDiaryAppointment> guestAppointments = new List<IDiaryAppointment>();
            if (guestUserIds.Count > 0)
            {
                guestAppointments.Add(appointment);
                foreach (int guestUserId in guestUserIds)
                    guestAppointments.Add(CreateGuestAppointment(appointment, guestUserId));
                SendInvitations(appointment, guestUserIds, "Invitation");
            }
            IDiaryAppointment stored = GetAppointmentById(appointment.ID);
            return new AppointmentCreateResult(stored, guestAppointments.Select(a => GetAppointmentById(a.ID)).ToList());
        }

        /// <summary>
        /// Stores the changes; those of the organiser's appointment are carried to the guests'
        /// copies: guests still invited get the new details, new guests get a copy, and the copies of
        /// guests no longer invited are deleted.
        /// </summary>
        public AppointmentUpdateResult UpdateAppointment(IDiaryAppointment appointment, AppointmentSMSReminderDetails smsReminder)
        {
            appointment.ModifiedDate = DateTime.UtcNow;
            bool hadReminder = appointment.SMSReminderId != InfoBase.INVALID_ID;
            OEScheduledJob reminderJob = smsReminder != null ? ScheduleSMSReminder(appointment, smsReminder) : null;
            List<int> guestUserIds = IsOrganisers(appointment) ? GuestUserIds(appointment) : new List<int>();
            List<IDiaryAppointment> copies = GuestCopies(appointment);
            if (appointment.GuestLinkId == InfoBase.INVALID_ID && guestUserIds.Count > 0)
                appointment.GuestLinkId = appointment.ID;
            UpdateAppointmentRow(appointment);
            SubmitJob(reminderJob, hadReminder);

            List<IDiaryAppointment> updated = new List<IDiaryAppointment>();
            List<IDiaryAppointment> created = new List<IDiaryAppointment>();
            List<int> deleted = new List<int>();
            foreach (IDiaryAppointment copy in copies)
            {
                int guestUserId = CalendarOwner(copy.CalendarId);
                if (guestUserIds.Contains(guestUserId))
                {
                    IDiaryAppointment guestCopy = CopyFor(appointment, copy.ID, copy.CalendarId);
                    guestCopy.SMSReminderId = copy.SMSReminderId;
                    guestCopy.FollowUp = FollowUpType.None;
                    UpdateAppointmentRow(guestCopy);
                    updated.Add(GetAppointmentById(copy.ID));
                    guestUserIds.Remove(guestUserId);
                }
                else
                {
                    MarkDeleted(copy.ID);
                    deleted.Add(copy.ID);
                }
            }
            foreach (int guestUserId in guestUserIds)
                created.Add(CreateGuestAppointment(appointment, guestUserId));
            if (created.Count > 0)
                SendInvitations(appointment, created.Select(a => CalendarOwner(a.CalendarId)).ToList(), "Invitation");

            return new AppointmentUpdateResult(GetAppointmentById(appointment.ID), created.Select(a => GetAppointmentById(a.ID)).ToList(), updated, deleted);
        }

        /// <summary>
        /// Marks the appointment deleted, with its guests' copies when asked and its SMS reminder.
        /// The recurrence exceptions of a series are deleted with it, made stand-alone appointments,
        /// or left, as the options say.
        /// </summary>
        public AppointmentDeleteResult DeleteAppointment(IDiaryAppointment appointment, bool deleteGuestAppointments, AppointmentDeleteOptions appointmentDeleteOptions)
        {
            List<int> deletedGuests = new List<int>();
            List<IDiaryAppointment> standalone = new List<IDiaryAppointment>();
            MarkDeleted(appointment.ID);
            DeleteSMSReminder(appointment.SMSReminderId);

            if (deleteGuestAppointments)
            {
                foreach (IDiaryAppointment copy in GuestCopies(appointment))
                {
                    MarkDeleted(copy.ID);
                    deletedGuests.Add(copy.ID);
                }
            }

            foreach (IDiaryAppointment exception in ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[recurrence_parent_id]=@parent",
                p => p.Add("@parent", SqlDbType.Int).Value = appointment.ID))
            {
                if (appointmentDeleteOptions == AppointmentDeleteOptions.DeleteExceptions)
                {
                    MarkDeleted(exception.ID);
                }
                else if (appointmentDeleteOptions == AppointmentDeleteOptions.CreateStandaloneExceptions && !exception.Deleted)
                {
                    exception.RecurrenceParentId = InfoBase.INVALID_ID;
                    exception.RecurrenceExceptionIndex = -1;
                    exception.ModifiedDate = DateTime.UtcNow;
                    UpdateAppointmentRow(exception);
                    standalone.Add(GetAppointmentById(exception.ID));
                }
            }
            FollowUpDataSession.Instance.Delete(appointment.ID, AppointmentModel.ModelID);
            return new AppointmentDeleteResult(deletedGuests, standalone);
        }

        /// <summary>
        /// The single appointments and the recurrence exceptions of the calendars that overlap the
        /// range; deleted ones are left out.
        /// </summary>
        public List<IDiaryAppointment> GetAppointments(DateTime start, DateTime end, List<int> calendarIds)
        {
            return ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[deleted]=0 AND a.[rec_type] IS NULL AND a.[start_date]<@end AND a.[end_date]>=@start",
                p => RangeParameters(p, start, end)).Where(a => calendarIds.Contains(a.CalendarId)).ToList();
        }

        /// <summary>
        /// The recurring appointments of the calendars whose recurrence overlaps the range, with
        /// their exceptions (an occurrence that was moved, or deleted: Deleted set).
        /// </summary>
        public List<IDiaryAppointment> GetRecurringAppointments(DateTime start, DateTime end, List<int> calendarIds)
        {
            List<IDiaryAppointment> series = ReadAppointments(APPOINTMENT_COLUMNS + @" WHERE a.[deleted]=0 AND a.[rec_type] IS NOT NULL
                AND a.[rec_start]<@end AND (a.[rec_range]=0 OR a.[rec_end]>=@start)", p => RangeParameters(p, start, end))
                .Where(a => calendarIds.Contains(a.CalendarId)).ToList();
            List<IDiaryAppointment> exceptions = new List<IDiaryAppointment>();
            foreach (IDiaryAppointment parent in series)
            {
                exceptions.AddRange(ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[recurrence_parent_id]=@parent",
                    p => p.Add("@parent", SqlDbType.Int).Value = parent.ID));
            }
            return series.Concat(exceptions).ToList();
        }

        #endregion

        #region IFollowUpMgmtSession

        public bool SetFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            return followUpInfo is IDiaryAppointment && FollowUpDataSession.Instance.Create(followUpInfo);
        }

        public bool RemoveFollowUp(IFollowUpInfo followUpInfo, IUserInfo userInfo)
        {
            return followUpInfo is IDiaryAppointment && FollowUpDataSession.Instance.Delete(followUpInfo);
        }

        /// <summary>
        /// The appointments of the user's calendars whose follow-up is active for the user in the
        /// range.
        /// </summary>
        public FollowUpIterator GetFollowUps(IUserInfo userInfo, DateTime start, DateTime end)
        {
            List<int> calendarIds = GetCalendarsForUser(userInfo.ID).Select(c => c.ID).ToList();
            ArrayList active = new ArrayList();
            foreach (IDiaryAppointment appointment in ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[deleted]=0", null))
            {
                if (calendarIds.Contains(appointment.CalendarId) && appointment.IsActive(userInfo, start, end))
                    active.Add(appointment);
            }
            return new FollowUpIterator(active);
        }

        #endregion

        #region Guests, reminders and e-mail

        private static List<int> GuestUserIds(IDiaryAppointment appointment)
        {
            int organiser = CalendarOwner(appointment.CalendarId);
            return (appointment.Guests ?? new List<AppointmentGuest>()).Select(g => g.UserId).Where(u => u != organiser).Distinct().ToList();
        }

        private static bool IsOrganisers(IDiaryAppointment appointment)
        {
            return appointment.GuestLinkId == InfoBase.INVALID_ID || appointment.GuestLinkId == appointment.ID;
        }

        /// <summary>
        /// The guests' copies of the organiser's appointment: those with its guest link, but itself.
        /// A guest's copy has none.
        /// </summary>
        private List<IDiaryAppointment> GuestCopies(IDiaryAppointment appointment)
        {
            if (!IsOrganisers(appointment) || appointment.GuestLinkId == InfoBase.INVALID_ID)
                return new List<IDiaryAppointment>();
            return ReadAppointments(APPOINTMENT_COLUMNS + " WHERE a.[deleted]=0 AND a.[guest_link_id]=@link AND a.[id]<>@id", p =>
            {
                p.Add("@link", SqlDbType.Int).Value = appointment.GuestLinkId;
                p.Add("@id", SqlDbType.Int).Value = appointment.ID;
            });
        }

        private IDiaryAppointment CreateGuestAppointment(IDiaryAppointment appointment, int guestUserId)
        {
            IDiaryAppointment copy = CopyFor(appointment, UidGenerater.Instance.Next, GetDefaultCalendarIdForUser(guestUserId));
            copy.SMSReminderId = InfoBase.INVALID_ID;
            copy.FollowUp = FollowUpType.None;
            InsertAppointment(copy);
            return copy;
        }

        private static IDiaryAppointment CopyFor(IDiaryAppointment appointment, int id, int calendarId)
        {
            IDiaryAppointment copy = (IDiaryAppointment)appointment.Clone();
            copy.ID = id;
            copy.CalendarId = calendarId;
            copy.GuestLinkId = appointment.GuestLinkId;
            return copy;
        }

        /// <summary>
        /// The appointment's SMS reminder job, to hand to the scheduled job session once the
        /// appointment row holds its id (the job's factory looks the appointment up by it): it fires
        /// the given interval before the start. Only while cms.appointment.reminder.sms is on; else
        /// the appointment's job is removed and null returned.
        /// </summary>
        private static OEScheduledJob ScheduleSMSReminder(IDiaryAppointment appointment, AppointmentSMSReminderDetails smsReminder)
        {
            if (smsReminder == null || !smsReminder.ReminderEnabled || !SMSRemindersOn)
            {
                DeleteSMSReminder(appointment.SMSReminderId);
                appointment.SMSReminderId = InfoBase.INVALID_ID;
                return null;
            }

            if (appointment.SMSReminderId == InfoBase.INVALID_ID)
                appointment.SMSReminderId = UidGenerater.Instance.Next;
            return new OEScheduledJob(appointment.SMSReminderId, AppointmentSMSReminderUtil.JobType,
                String.Format("IntervalType;{0}|Interval;{1}", (int)smsReminder.IntervalType, smsReminder.Interval),
                ReminderTime(appointment.StartDate, smsReminder));
        }

        /// <summary>
        /// The UTC time that is the reminder's interval before the appointment's start.
        /// </summary>
        public static DateTime ReminderTime(DateTime startUtc, AppointmentSMSReminderDetails smsReminder)
        {
            switch (smsReminder.IntervalType)
            {
                case AppointmentSMSReminderIntervalType.Hours:
                    return startUtc.AddHours(-smsReminder.Interval);
                case AppointmentSMSReminderIntervalType.Days:
                    return startUtc.AddDays(-smsReminder.Interval);
                case AppointmentSMSReminderIntervalType.Weeks:
                    return startUtc.AddDays(-7 * smsReminder.Interval);
                default:
                    return startUtc.AddMinutes(-smsReminder.Interval);
            }
        }

        private static bool SMSRemindersOn
        {
            get { return CMSConfigurationSettings.GetConfigBoolean("cms.appointment.reminder.sms", false); }
        }

        /// <summary>
        /// Removes the reminder job; while SMS reminders are off, no job is scheduled to remove.
        /// </summary>
        private static void DeleteSMSReminder(int reminderId)
        {
            if (reminderId != InfoBase.INVALID_ID && SMSRemindersOn)
                JobSession.DeleteScheduledJob(AppointmentSMSReminderUtil.JobType, reminderId);
        }

        private static void SubmitJob(OEScheduledJob job, bool update)
        {
            if (job == null)
                return;
            if (update)
                JobSession.UpdateScheduledJob(job);
            else
                JobSession.CreateScheduledJob(job);
        }

        private static ScheduledJobMgmtSession JobSession
        {
            get { return (ScheduledJobMgmtSession)SessionResolver.Resolve(typeof(ScheduledJobMgmtSession), "ScheduledJobMgmtSession"); }
        }

        /// <summary>
        /// Tells each guest with an e-mail address of the appointment; a failed send is logged.
        /// </summary>
        private static void SendInvitations(IDiaryAppointment appointment, List<int> guestUserIds, string what)
        {
            IUserInfo organiser = UserDataSession.Instance.FindByPrimaryKey(appointment.CreatorId);
            foreach (int guestUserId in guestUserIds)
            {
                IUserInfo guest = UserDataSession.Instance.FindByPrimaryKey(guestUserId);
                if (guest == null || String.IsNullOrEmpty(guest.Email))
                    continue;
                try
                {
                    EmailUtil.Instance.SendEmail(new EmailPluginArgs
                    {
                        From = organiser != null ? organiser.Email : null,
                        To = guest.Email,
                        Subject = String.Format("{0}: {1}", what, appointment.Subject),
                        Message = String.Format("{0}\r\n{1:u} - {2:u}\r\n{3}\r\n{4}", appointment.Subject, appointment.StartDate, appointment.EndDate,
                            appointment.Location, appointment.Message)
                    });
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.Error("Failed to send the appointment e-mail to user " + guestUserId, ex);
                }
            }
        }

        #endregion

        #region SQL

        private static void CreateTable(string table, string sql)
        {
            if (!SqlUtil.VerifyTableExists(table))
                Execute(sql, null);
        }

        private static void Execute(string sql, Action<SqlParameterCollection> parameters)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                parameters?.Invoke(command.Parameters);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        private static void RangeParameters(SqlParameterCollection p, DateTime start, DateTime end)
        {
            p.Add("@start", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(start);
            p.Add("@end", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(end);
        }

        private static int CalendarOwner(int calendarId)
        {
            using (SqlConnection connection = ConnectionManager.NewConnection)
            using (SqlCommand command = new SqlCommand("SELECT [owner_id] FROM [diary_calendar] WHERE [id]=@id", connection))
            {
                command.Parameters.Add("@id", SqlDbType.Int).Value = calendarId;
                connection.Open();
                object owner = command.ExecuteScalar();
                return owner == null ? InfoBase.INVALID_ID : (int)owner;
            }
        }

        private static void CalendarParameters(SqlParameterCollection p, IDiaryCalendar calendar)
        {
            p.Add("@id", SqlDbType.Int).Value = calendar.ID;
            p.Add("@name", SqlDbType.NVarChar, 100).Value = calendar.Name ?? string.Empty;
            p.Add("@owner", SqlDbType.Int).Value = calendar.OwnerId;
            p.Add("@creator", SqlDbType.Int).Value = calendar.CreatorId;
            p.Add("@modifier", SqlDbType.Int).Value = calendar.LastModifiedById;
            p.Add("@created", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(calendar.CreatedDate);
            p.Add("@modified", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(calendar.ModifiedDate);
            p.Add("@public", SqlDbType.Bit).Value = calendar.IsPublic;
            p.Add("@color", SqlDbType.Int).Value = calendar.DefaultColor;
            p.Add("@defaultUser", SqlDbType.Int).Value = calendar.DefaultUserId;
        }

        private static void SavePermissions(IDiaryCalendar calendar)
        {
            Execute("DELETE FROM [diary_calendar_permission] WHERE [calendar_id]=@calendar", p => p.Add("@calendar", SqlDbType.Int).Value = calendar.ID);
            foreach (IDiaryCalendarPermissions permission in calendar.Permissions ?? new List<IDiaryCalendarPermissions>())
                InsertPermission(calendar.ID, permission);
        }

        private static void InsertPermission(int calendarId, IDiaryCalendarPermissions permission)
        {
            Execute(@"INSERT INTO [diary_calendar_permission] ([calendar_id], [user_id], [can_view], [can_edit], [can_share], [color])
                VALUES (@calendar, @user, @view, @edit, @share, @color)", p =>
            {
                p.Add("@calendar", SqlDbType.Int).Value = calendarId;
                p.Add("@user", SqlDbType.Int).Value = permission.UserId;
                p.Add("@view", SqlDbType.Bit).Value = permission.View;
                p.Add("@edit", SqlDbType.Bit).Value = permission.Edit;
                p.Add("@share", SqlDbType.Bit).Value = permission.Share;
                p.Add("@color", SqlDbType.Int).Value = permission.Color;
            });
        }

        private static List<IDiaryCalendar> ReadCalendars(string sql, Action<SqlParameterCollection> parameters)
        {
            List<DiaryCalendar> calendars = new List<DiaryCalendar>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    parameters?.Invoke(command.Parameters);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            DiaryCalendar calendar = new DiaryCalendar((int)reader["id"], (string)reader["name"], (int)reader["owner_id"],
                                (int)reader["creator_id"], DateTimeUtil.ToDateTime((decimal)reader["created_date"]), DateTimeUtil.ToDateTime((decimal)reader["modified_date"]),
                                (bool)reader["is_public"], (bool)reader["deleted"], (int)reader["default_color"], (int)reader["default_user_id"]);
                            calendar.LastModifiedById = (int)reader["last_modified_by_id"];
                            calendars.Add(calendar);
                        }
                    }
                }
                foreach (DiaryCalendar calendar in calendars)
                {
                    using (SqlCommand command = new SqlCommand("SELECT * FROM [diary_calendar_permission] WHERE [calendar_id]=@calendar", connection))
                    {
                        command.Parameters.Add("@calendar", SqlDbType.Int).Value = calendar.ID;
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                                calendar.Permissions.Add(new DiaryCalendarPermission((int)reader["user_id"], (bool)reader["can_view"],
                                    (bool)reader["can_edit"], (bool)reader["can_share"], (int)reader["color"]));
                        }
                    }
                }
            }
            return calendars.Cast<IDiaryCalendar>().ToList();
        }

        private void InsertAppointment(IDiaryAppointment appointment)
        {
            Execute(@"INSERT INTO [diary_appointment] ([id], [calendar_id], [subject], [location], [message], [start_date], [end_date], [all_day], [deleted],
                [creator_id], [last_modified_by_id], [created_date], [modified_date], [guest_link_id], [guests_can_modify], [guests_can_see_invite_list],
                [guests_can_invite_others], [recurrence_parent_id], [recurrence_exception_index], [time_zone], [sms_reminder_id], [rec_type], [rec_day_number],
                [rec_start], [rec_end], [rec_duration], [rec_week_days], [rec_week_of_month], [rec_month], [rec_occurrence_count], [rec_periodicity], [rec_range])
                VALUES (@id, @calendar, @subject, @location, @message, @start, @end, @allDay, @deleted, @creator, @modifier, @created, @modified, @link,
                @canModify, @canSee, @canInvite, @parent, @exceptionIndex, @timeZone, @sms, @recType, @recDay, @recStart, @recEnd, @recDuration, @recWeekDays,
                @recWeekOfMonth, @recMonth, @recCount, @recPeriodicity, @recRange)", p => AppointmentParameters(p, appointment));
            SaveAttachments(appointment);
            SaveFollowUp(appointment);
        }

        private void UpdateAppointmentRow(IDiaryAppointment appointment)
        {
            Execute(@"UPDATE [diary_appointment] SET [calendar_id]=@calendar, [subject]=@subject, [location]=@location, [message]=@message, [start_date]=@start,
                [end_date]=@end, [all_day]=@allDay, [deleted]=@deleted, [last_modified_by_id]=@modifier, [modified_date]=@modified, [guest_link_id]=@link,
                [guests_can_modify]=@canModify, [guests_can_see_invite_list]=@canSee, [guests_can_invite_others]=@canInvite, [recurrence_parent_id]=@parent,
                [recurrence_exception_index]=@exceptionIndex, [time_zone]=@timeZone, [sms_reminder_id]=@sms, [rec_type]=@recType, [rec_day_number]=@recDay,
                [rec_start]=@recStart, [rec_end]=@recEnd, [rec_duration]=@recDuration, [rec_week_days]=@recWeekDays, [rec_week_of_month]=@recWeekOfMonth,
                [rec_month]=@recMonth, [rec_occurrence_count]=@recCount, [rec_periodicity]=@recPeriodicity, [rec_range]=@recRange WHERE [id]=@id",
                p => AppointmentParameters(p, appointment));
            SaveAttachments(appointment);
            SaveFollowUp(appointment);
        }

        private static void MarkDeleted(int appointmentId)
        {
            Execute("UPDATE [diary_appointment] SET [deleted]=1, [modified_date]=@modified WHERE [id]=@id", p =>
            {
                p.Add("@id", SqlDbType.Int).Value = appointmentId;
                p.Add("@modified", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(DateTime.UtcNow);
            });
        }

        private static void SaveFollowUp(IDiaryAppointment appointment)
        {
            if (appointment.FollowUp != FollowUpType.None)
                FollowUpDataSession.Instance.Create(appointment);
        }

        private static void SaveAttachments(IDiaryAppointment appointment)
        {
            Execute("DELETE FROM [diary_appointment_attachment] WHERE [appointment_id]=@id", p => p.Add("@id", SqlDbType.Int).Value = appointment.ID);
            foreach (IDDInfoDescriptor attachment in appointment.Attachments ?? new List<IDDInfoDescriptor>())
            {
                Execute(@"INSERT INTO [diary_appointment_attachment] ([appointment_id], [attachment_model_id], [attachment_id], [attachment_name])
                    VALUES (@id, @model, @attachment, @name)", p =>
                {
                    p.Add("@id", SqlDbType.Int).Value = appointment.ID;
                    p.Add("@model", SqlDbType.NVarChar, 100).Value = attachment.ModelId ?? string.Empty;
                    p.Add("@attachment", SqlDbType.Int).Value = attachment.ID;
                    p.Add("@name", SqlDbType.NVarChar).Value = (object)attachment.Name ?? DBNull.Value;
                });
            }
        }

        private static void AppointmentParameters(SqlParameterCollection p, IDiaryAppointment a)
        {
            IDiaryRecurrence r = a.RecurrencePattern;
            p.Add("@id", SqlDbType.Int).Value = a.ID;
            p.Add("@calendar", SqlDbType.Int).Value = a.CalendarId;
            p.Add("@subject", SqlDbType.NVarChar, AppointmentConstants.SubjectSize).Value = a.Subject ?? string.Empty;
            p.Add("@location", SqlDbType.NVarChar).Value = (object)a.Location ?? DBNull.Value;
            p.Add("@message", SqlDbType.NVarChar, AppointmentConstants.MessageSize).Value = (object)a.Message ?? DBNull.Value;
            p.Add("@start", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(a.StartDate);
            p.Add("@end", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(a.EndDate);
            p.Add("@allDay", SqlDbType.Bit).Value = a.AllDay;
            p.Add("@deleted", SqlDbType.Bit).Value = a.Deleted;
            p.Add("@creator", SqlDbType.Int).Value = a.CreatorId;
            p.Add("@modifier", SqlDbType.Int).Value = a.LastModifiedById;
            p.Add("@created", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(a.CreatedDate);
            p.Add("@modified", SqlDbType.Decimal).Value = DateTimeUtil.ToDecimal(a.ModifiedDate);
            p.Add("@link", SqlDbType.Int).Value = a.GuestLinkId;
            p.Add("@canModify", SqlDbType.Bit).Value = a.GuestsCanModify;
            p.Add("@canSee", SqlDbType.Bit).Value = a.GuestsCanSeeInviteList;
            p.Add("@canInvite", SqlDbType.Bit).Value = a.GuestsCanInviteOthers;
            p.Add("@parent", SqlDbType.Int).Value = a.RecurrenceParentId;
            p.Add("@exceptionIndex", SqlDbType.Int).Value = a.RecurrenceExceptionIndex;
            p.Add("@timeZone", SqlDbType.NVarChar, 200).Value = a.TimeZone != null ? a.TimeZone.Id : DBNull.Value;
            p.Add("@sms", SqlDbType.Int).Value = a.SMSReminderId;
            p.Add("@recType", SqlDbType.Int).Value = r != null ? r.RecurrenceType : DBNull.Value;
            p.Add("@recDay", SqlDbType.Int).Value = r != null ? r.DayNumber : DBNull.Value;
            p.Add("@recStart", SqlDbType.Decimal).Value = r != null ? DateTimeUtil.ToDecimal(r.RecurrenceStart) : DBNull.Value;
            p.Add("@recEnd", SqlDbType.Decimal).Value = r != null ? DateTimeUtil.ToDecimal(r.RecurrenceEnd) : DBNull.Value;
            p.Add("@recDuration", SqlDbType.BigInt).Value = r != null ? r.Duration.Ticks : DBNull.Value;
            p.Add("@recWeekDays", SqlDbType.Int).Value = r != null ? r.WeekDays : DBNull.Value;
            p.Add("@recWeekOfMonth", SqlDbType.Int).Value = r != null ? r.WeekOfMonth : DBNull.Value;
            p.Add("@recMonth", SqlDbType.Int).Value = r != null ? r.Month : DBNull.Value;
            p.Add("@recCount", SqlDbType.Int).Value = r != null ? r.OccurrenceCount : DBNull.Value;
            p.Add("@recPeriodicity", SqlDbType.Int).Value = r != null ? r.Periodicity : DBNull.Value;
            p.Add("@recRange", SqlDbType.Int).Value = r != null ? r.Range : DBNull.Value;
        }

        /// <summary>
        /// The appointments of the query, with their attachments, guests and follow-ups. The query
        /// must select the calendar's owner as calendar_owner_id.
        /// </summary>
        private static List<IDiaryAppointment> ReadAppointments(string sql, Action<SqlParameterCollection> parameters)
        {
            List<DiaryAppointment> appointments = new List<DiaryAppointment>();
            using (SqlConnection connection = ConnectionManager.NewConnection)
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(sql, connection))
                {
                    parameters?.Invoke(command.Parameters);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            appointments.Add(MakeAppointment(reader));
                    }
                }
                foreach (DiaryAppointment appointment in appointments)
                {
                    appointment.Attachments = ReadAttachments(connection, appointment.ID);
                    appointment.Guests = ReadGuests(connection, appointment);
                    appointment.CopyFollowUp(FollowUpDataSession.Instance.GetFollowUpByID(appointment.ID, AppointmentModel.ModelID));
                }
            }
            return appointments.Cast<IDiaryAppointment>().ToList();
        }

        private static DiaryAppointment MakeAppointment(SqlDataReader reader)
        {
            DiaryAppointment appointment = new DiaryAppointment();
            appointment.ID = (int)reader["id"];
            appointment.CalendarId = (int)reader["calendar_id"];
            appointment.Subject = (string)reader["subject"];
            appointment.Location = reader["location"] as string ?? string.Empty;
            appointment.Message = reader["message"] as string ?? string.Empty;
            appointment.StartDate = DateTimeUtil.ToDateTime((decimal)reader["start_date"]);
            appointment.EndDate = DateTimeUtil.ToDateTime((decimal)reader["end_date"]);
            appointment.AllDay = (bool)reader["all_day"];
            appointment.Deleted = (bool)reader["deleted"];
            appointment.CreatorId = (int)reader["creator_id"];
            appointment.LastModifiedById = (int)reader["last_modified_by_id"];
            appointment.CreatedDate = DateTimeUtil.ToDateTime((decimal)reader["created_date"]);
            appointment.ModifiedDate = DateTimeUtil.ToDateTime((decimal)reader["modified_date"]);
            appointment.GuestLinkId = (int)reader["guest_link_id"];
            appointment.GuestsCanModify = (bool)reader["guests_can_modify"];
            appointment.GuestsCanSeeInviteList = (bool)reader["guests_can_see_invite_list"];
            appointment.GuestsCanInviteOthers = (bool)reader["guests_can_invite_others"];
            appointment.RecurrenceParentId = (int)reader["recurrence_parent_id"];
            appointment.RecurrenceExceptionIndex = (int)reader["recurrence_exception_index"];
            appointment.SMSReminderId = (int)reader["sms_reminder_id"];
            appointment.TimeZone = FindTimeZone(reader["time_zone"] as string);
            if (!(reader["rec_type"] is DBNull))
            {
                appointment.RecurrencePattern = new DiaryRecurrence((int)reader["rec_day_number"], DateTimeUtil.ToDateTime((decimal)reader["rec_start"]),
                    DateTimeUtil.ToDateTime((decimal)reader["rec_end"]), new TimeSpan((long)reader["rec_duration"]), (int)reader["rec_type"],
                    (int)reader["rec_week_days"], (int)reader["rec_week_of_month"], (int)reader["rec_month"], (int)reader["rec_occurrence_count"],
                    (int)reader["rec_periodicity"], (int)reader["rec_range"]);
            }
            return appointment;
        }

        private static TimeZoneInfo FindTimeZone(string id)
        {
            try
            {
                return String.IsNullOrEmpty(id) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            catch (TimeZoneNotFoundException)
            {
                return TimeZoneInfo.Local;
            }
        }

        private static List<IDDInfoDescriptor> ReadAttachments(SqlConnection connection, int appointmentId)
        {
            List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>();
            using (SqlCommand command = new SqlCommand("SELECT * FROM [diary_appointment_attachment] WHERE [appointment_id]=@id", connection))
            {
                command.Parameters.Add("@id", SqlDbType.Int).Value = appointmentId;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        attachments.Add(new DataDrivenInfoDescriptor((string)reader["attachment_model_id"], (int)reader["attachment_id"], reader["attachment_name"] as string ?? string.Empty));
                }
            }
            return attachments;
        }

        /// <summary>
        /// The users who have a copy of the appointment, each with the id of that copy.
        /// </summary>
        private static List<AppointmentGuest> ReadGuests(SqlConnection connection, DiaryAppointment appointment)
        {
            List<AppointmentGuest> guests = new List<AppointmentGuest>();
            if (appointment.GuestLinkId == InfoBase.INVALID_ID)
                return guests;
            using (SqlCommand command = new SqlCommand(@"SELECT a.[id], c.[owner_id] FROM [diary_appointment] a INNER JOIN [diary_calendar] c ON c.[id]=a.[calendar_id]
                WHERE a.[deleted]=0 AND a.[guest_link_id]=@link AND a.[id]<>a.[guest_link_id]", connection))
            {
                command.Parameters.Add("@link", SqlDbType.Int).Value = appointment.GuestLinkId;
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        guests.Add(new AppointmentGuest((int)reader["id"], (int)reader["owner_id"], appointment.GuestLinkId));
                }
            }
            return guests;
        }

        #endregion
    }
}
