/*
 * Converts diary appointments from the business session into DevExpress scheduler appointments,
 * expands recurring ones into concrete occurrences, and turns create, update and delete requests
 * into session calls. The occurrence methods all build a control appointment with
 * ToControlAppointment on a throwaway SchedulerStorage, let OccurrenceCalculator expand its
 * RecurrenceInfo, then copy each occurrence's Start and End onto a clone of the diary appointment.
 * Every session write is followed by an EventSinkResponse notification for each affected
 * appointment, guest appointment or deleted id. The only shared state is the session resolved once
 * in the constructor. DeleteAppointment also asks the user through modal dialogs before it touches
 * the session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.FollowUp;
using CMS.Business.Job.Appointment;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Diary.Calendar.Shared;
using DevExpress.XtraScheduler;
using CMS.Ui.Notification;

namespace CMS.Diary.Calendar.Ui
{
    /// <summary>
    /// Holds no appointment state of its own, so one instance can serve any number of calls; all
    /// persistence and permission lookups go through the resolved session.
    /// </summary>
    public class AppointmentUiController
    {

        /// <summary>
        /// Set once in the constructor and used by the permission check and every create, update,
        /// delete and lookup call below.
        /// </summary>
        private IDiaryCalendarMgmtSession _session = null;

        public AppointmentUiController()
        {
            // Resolved by the service name string, so any session registered under that name is
            // the one all later calls use.
            _session = CMS.Business.Util.SessionResolver.Resolve<IDiaryCalendarMgmtSession>("DiaryCalendarMgmtSession");
        }

        /// <summary>
        /// Returns all dates covered by the occurrences of the recurring appointments within the interval
        /// </summary>
        public List<DateTime> GetDatesForRecurringAppointments(List<IDiaryAppointment> recurringAppointments, TimeInterval interval)
        {
            // Collects distinct calendar dates in the order they are first met, not sorted.
            List<DateTime> lstResult = new List<DateTime>();
            foreach (IDiaryAppointment recurringAppointment in recurringAppointments)
            {
                // GetOccurrences throws ArgumentException for an appointment without a
                // RecurrencePattern, so every entry in the list must be recurring.
                List<IDiaryAppointment> occurrences = GetOccurrences(recurringAppointment, interval);
                foreach (IDiaryAppointment occurrence in occurrences)
                {
                    // Only whole days of the span count. Example: start Mon 22:00, end Wed 01:00
                    // gives 1 day 3 hours, Days = 1, so the loop adds Mon and Tue; a same-day
                    // occurrence gives Days = 0 and adds just its start date.
                    TimeSpan difference = new TimeSpan(occurrence.EndDate.Ticks - occurrence.StartDate.Ticks);
                    for (int i = 0; i <= difference.Days; i++)
                    {
                        DateTime evaluatedDate = occurrence.StartDate.AddDays(i).Date;
                        // Contains is a linear scan, so the check costs more as the list grows; it
                        // keeps dates shared by several occurrences or appointments from being
                        // listed twice.
                        if (!lstResult.Contains(evaluatedDate))
                        {
                            lstResult.Add(evaluatedDate);
                        }
                    }
                }
            }
            return lstResult;
        }

        /// <summary>
        /// Indicates whether the appointment can be modified by a particular user
        /// </summary>
        public bool IsReadOnlyForUser(IDiaryAppointment appointment, int userId)
        {
            // An appointment whose ID is -1 skips the calendar lookup and is always reported as
            // editable.
            if (appointment.ID != -1)
            {
                IDiaryUserCalendar userCalendar = _session.GetUserCalendar(appointment.CalendarId, userId);
                // A user with no calendar entry for the appointment's calendar, or one whose entry
                // lacks Edit, gets read-only.
                if (userCalendar == null || (userCalendar != null && !userCalendar.Edit))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Maps 1 to 4 onto First to Fourth; every other value, including 0, 5 and negatives, falls
        /// through to Last.
        /// </summary>
        public WeekOfMonth ToDevExpressWeekOfMonth(int weekOfMonth)
        {
            if (weekOfMonth == 1)
                return WeekOfMonth.First;
            else if (weekOfMonth == 2)
                return WeekOfMonth.Second;
            else if (weekOfMonth == 3)
                return WeekOfMonth.Third;
            else if (weekOfMonth == 4)
                return WeekOfMonth.Fourth;
            else
                return WeekOfMonth.Last;
        }

        /// <summary>
        /// Builds a scheduler appointment from the diary appointment and, for a recurring one,
        /// attaches the given exceptions as changed or deleted occurrences of the pattern.
        /// </summary>
        public Appointment ToControlAppointment(SchedulerStorage schedulerStorage, IDiaryAppointment diaryAppointment, List<IDiaryAppointment> exceptions)
        {
            
            AppointmentType appointmentType = AppointmentType.Normal;
            // The type must be chosen before CreateAppointment, since the storage creates the
            // appointment with it.
            if (diaryAppointment.RecurrencePattern != null)
            {
                appointmentType = AppointmentType.Pattern;
            }
            Appointment controlAppointment = schedulerStorage.CreateAppointment(appointmentType);
            controlAppointment.Subject = diaryAppointment.Subject;
            controlAppointment.Description = diaryAppointment.Message;
            // Start and End are passed through ToLocalDt before assignment, so the control
            // appointment holds those converted values rather than the stored ones.
            controlAppointment.Start = diaryAppointment.StartDate.ToLocalDt();
            controlAppointment.End = diaryAppointment.EndDate.ToLocalDt();
            controlAppointment.AllDay = diaryAppointment.AllDay;

            if (diaryAppointment.RecurrencePattern != null)
            {
                // Every recurrence setting is copied one to one from the diary pattern.
                controlAppointment.RecurrenceInfo.DayNumber = diaryAppointment.RecurrencePattern.DayNumber;
                controlAppointment.RecurrenceInfo.Start = diaryAppointment.RecurrencePattern.RecurrenceStart.ToLocalDt();
                controlAppointment.RecurrenceInfo.End = diaryAppointment.RecurrencePattern.RecurrenceEnd.ToLocalDt();
                controlAppointment.RecurrenceInfo.Month = diaryAppointment.RecurrencePattern.Month;
                // the devexpress scheduler seems to have a problem if the occurrence is below 1
                controlAppointment.RecurrenceInfo.OccurrenceCount = diaryAppointment.RecurrencePattern.OccurrenceCount > 0 ? diaryAppointment.RecurrencePattern.OccurrenceCount : 1;
                controlAppointment.RecurrenceInfo.Periodicity = diaryAppointment.RecurrencePattern.Periodicity;
                // These casts rely on the stored integers having the same values as the DevExpress
                // enum members; an unmatched number becomes an undefined enum value.
                controlAppointment.RecurrenceInfo.Range = (RecurrenceRange)diaryAppointment.RecurrencePattern.Range;
                controlAppointment.RecurrenceInfo.Type = (RecurrenceType)diaryAppointment.RecurrencePattern.RecurrenceType;
                controlAppointment.RecurrenceInfo.WeekDays = (WeekDays)diaryAppointment.RecurrencePattern.WeekDays;
                controlAppointment.RecurrenceInfo.WeekOfMonth = (WeekOfMonth)diaryAppointment.RecurrencePattern.WeekOfMonth;

                // Exceptions are only used when a pattern exists; for a normal appointment the
                // list is never read, but for a recurring one it must not be null or the foreach
                // throws.
                foreach (IDiaryAppointment exception in exceptions)
                {
                    // An exception is a changed occurrence unless flagged Deleted, in which case
                    // the scheduler hides that occurrence.
                    AppointmentType exceptionAppointmentType = AppointmentType.ChangedOccurrence;
                    if (exception.Deleted)
                    {
                        exceptionAppointmentType = AppointmentType.DeletedOccurrence;
                    }
                    // RecurrenceExceptionIndex picks which occurrence of the pattern this
                    // exception replaces.
                    Appointment ctrlException = controlAppointment.CreateException(exceptionAppointmentType, exception.RecurrenceExceptionIndex);
                    ctrlException.Subject = exception.Subject;
                    ctrlException.Description = exception.Message;
                    ctrlException.Start = exception.StartDate.ToLocalDt();
                    ctrlException.End = exception.EndDate.ToLocalDt();
                    // The diary object is stored on the control appointment so code holding only
                    // the scheduler appointment can get back to the business object; the local
                    // time zone id is recorded alongside.
                    ctrlException.CustomFields["AppointmentObject"] = exception;
                    ctrlException.CustomFields["TimeZoneId"] = TimeZoneInfo.Local.Id;
                }
            }
            // Set after the exceptions loop; the pattern keeps its own diary object while each
            // exception keeps its own.
            controlAppointment.CustomFields["AppointmentObject"] = diaryAppointment;
            controlAppointment.CustomFields["TimeZoneId"] = TimeZoneInfo.Local.Id;
            return controlAppointment;
        }

        /// <summary>
        /// Builds the control appointment exactly as ToControlAppointment does and then, for
        /// appointments with a follow-up, adds a scheduler reminder.
        /// </summary>
        public Appointment ToControlAppointmentWithReminder(SchedulerStorage schedulerStorage, IDiaryAppointment diaryAppointment, List<IDiaryAppointment> exceptions)
        {
            AppointmentType appointmentType = AppointmentType.Normal;
            if (diaryAppointment.RecurrencePattern != null)
            {
                appointmentType = AppointmentType.Pattern;
            }
            Appointment controlAppointment = schedulerStorage.CreateAppointment(appointmentType);
            controlAppointment.Subject = diaryAppointment.Subject;
            controlAppointment.Description = diaryAppointment.Message;
            controlAppointment.Start = diaryAppointment.StartDate.ToLocalDt();
            controlAppointment.End = diaryAppointment.EndDate.ToLocalDt();
            controlAppointment.AllDay = diaryAppointment.AllDay;

            if (diaryAppointment.RecurrencePattern != null)
            {
                controlAppointment.RecurrenceInfo.DayNumber = diaryAppointment.RecurrencePattern.DayNumber;
                controlAppointment.RecurrenceInfo.Start = diaryAppointment.RecurrencePattern.RecurrenceStart.ToLocalDt();
                controlAppointment.RecurrenceInfo.End = diaryAppointment.RecurrencePattern.RecurrenceEnd.ToLocalDt();
                controlAppointment.RecurrenceInfo.Month = diaryAppointment.RecurrencePattern.Month;
                // the devexpress scheduler seems to have a problem if the occurrence is below 1
                controlAppointment.RecurrenceInfo.OccurrenceCount = diaryAppointment.RecurrencePattern.OccurrenceCount > 0 ? diaryAppointment.RecurrencePattern.OccurrenceCount : 1;
                controlAppointment.RecurrenceInfo.Periodicity = diaryAppointment.RecurrencePattern.Periodicity;
                controlAppointment.RecurrenceInfo.Range = (RecurrenceRange)diaryAppointment.RecurrencePattern.Range;
                controlAppointment.RecurrenceInfo.Type = (RecurrenceType)diaryAppointment.RecurrencePattern.RecurrenceType;
                controlAppointment.RecurrenceInfo.WeekDays = (WeekDays)diaryAppointment.RecurrencePattern.WeekDays;
                controlAppointment.RecurrenceInfo.WeekOfMonth = (WeekOfMonth)diaryAppointment.RecurrencePattern.WeekOfMonth;

                foreach (IDiaryAppointment exception in exceptions)
                {
                    AppointmentType exceptionAppointmentType = AppointmentType.ChangedOccurrence;
                    if (exception.Deleted)
                    {
                        exceptionAppointmentType = AppointmentType.DeletedOccurrence;
                    }
                    Appointment ctrlException = controlAppointment.CreateException(exceptionAppointmentType, exception.RecurrenceExceptionIndex);
                    ctrlException.Subject = exception.Subject;
                    ctrlException.Description = exception.Message;
                    ctrlException.Start = exception.StartDate.ToLocalDt();
                    ctrlException.End = exception.EndDate.ToLocalDt();
                    ctrlException.CustomFields["AppointmentObject"] = exception;
                    ctrlException.CustomFields["TimeZoneId"] = TimeZoneInfo.Local.Id;
                }
            }
            controlAppointment.CustomFields["AppointmentObject"] = diaryAppointment;
            controlAppointment.CustomFields["TimeZoneId"] = TimeZoneInfo.Local.Id;


            // reminder
            if (diaryAppointment.FollowUp != FollowUpType.None)
            {
                // A reminder is only created when FollowUp is not None; otherwise the appointment
                // carries no reminder at all.
                Reminder rem = controlAppointment.CreateNewReminder(); 
                // FollowUpReminder is read as minutes, since TimeSpan takes hours, minutes,
                // seconds: 15 gives 15 minutes before start, 90 gives 1 hour 30 minutes.
                rem.TimeBeforeStart = new TimeSpan(0, diaryAppointment.FollowUpReminder, 0); 
            }
            return controlAppointment;
        }

        /// <summary>
        /// Expands a recurring appointment into one cloned diary appointment per occurrence inside
        /// the interval.
        /// </summary>
        public List<IDiaryAppointment> GetOccurrences(IDiaryAppointment appointment, TimeInterval interval)
        {
            // Non-recurring appointments are rejected, since there is no RecurrenceInfo to expand.
            if (appointment.RecurrencePattern == null)
                throw new ArgumentException("appointment.RecurrencePattern must not be null");

            List<IDiaryAppointment> lstResult = new List<IDiaryAppointment>();

            // A new storage and an empty exception list are used, so the result is the bare
            // pattern: stored changed or deleted occurrences are not applied.
            Appointment controlAppointment = ToControlAppointment(new SchedulerStorage(), appointment, new List<IDiaryAppointment>());
            OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(controlAppointment.RecurrenceInfo);

            // calculate the occurrences of the pattern within the interval
            AppointmentBaseCollection results = calculator.CalcOccurrences(interval, controlAppointment);

            // determine the occurrences for today
            TimeInterval todayInterval = new TimeInterval(DateTimeUtil.StartOfDay(DateTime.Now), DateTimeUtil.EndOfDay(DateTime.Now));
            AppointmentBaseCollection today = calculator.CalcOccurrences(todayInterval, controlAppointment);



            foreach (Appointment occurrence in results)
            {
                // Each occurrence is a clone of the series appointment with only StartDate and
                // EndDate replaced, so ID, subject and pattern are shared with the series.
                IDiaryAppointment diaryAppointment = appointment.Clone() as IDiaryAppointment;
                // Start and End come from the control appointment, so they hold the
                // ToLocalDt-converted times, not the stored ones.
                diaryAppointment.StartDate = occurrence.Start;
                diaryAppointment.EndDate = occurrence.End;
                lstResult.Add(diaryAppointment);
            }

            return lstResult;
        }

        /// <summary>
        /// Finds the first occurrence of the pattern after the given time and returns it as a
        /// cloned diary appointment, or null if none is found.
        /// </summary>
        public IDiaryAppointment CalculateNextOccurrenceAfterTime(IDiaryAppointment appointment, DateTime afterTime)
        {
            if (appointment.RecurrencePattern == null)
                throw new ArgumentException("appointment.RecurrencePattern must not be null");

            // As in GetOccurrences, stored exceptions are left out, so a deleted or moved
            // occurrence can still be returned.
            Appointment controlAppointment = ToControlAppointment(new SchedulerStorage(), appointment, new List<IDiaryAppointment>());
            OccurrenceCalculator calculator = OccurrenceCalculator.CreateInstance(controlAppointment.RecurrenceInfo);

            // The calculator returns only a time; the occurrence object is fetched next to get its
            // end.
            DateTime occurrenceTime = calculator.FindNextOccurrenceTimeAfter(afterTime, controlAppointment);

            // A one-minute interval starting at the found time is enough to catch the occurrence
            // that begins there.
            AppointmentBaseCollection results = calculator.CalcOccurrences(new TimeInterval(occurrenceTime, new TimeSpan(0, 1, 0)), controlAppointment);

            // An empty result, for example when the series has no later occurrence, yields null
            // rather than an exception.
            if (results == null || results.Count == 0)
                return null;

            Appointment occurrence = results[0];
            IDiaryAppointment diaryAppointment = appointment.Clone() as IDiaryAppointment;
            diaryAppointment.StartDate = occurrence.Start;
            diaryAppointment.EndDate = occurrence.End;

            return diaryAppointment;
        }
        /// <summary>
        /// Reads the occurrence at the given index from an existing control appointment and returns
        /// a clone of the diary appointment carrying its times.
        /// </summary>
        public IDiaryAppointment GetOccurrence(Appointment controlAppointment, IDiaryAppointment appointment, int occurrenceIndex)
        {
            Appointment occurrence = controlAppointment.GetOccurrence(occurrenceIndex);
            IDiaryAppointment diaryAppointment = appointment.Clone() as IDiaryAppointment;
            diaryAppointment.StartDate = occurrence.Start;
            diaryAppointment.EndDate = occurrence.End;

            return diaryAppointment;
        }

        /// <summary>
        /// Saves the appointment through the session and announces what was created.
        /// </summary>
        public void CreateAppointment(IDiaryAppointment appointment, AppointmentSMSReminderDetails smsReminder)
        {
            AppointmentCreateResult result = _session.CreateAppointment(appointment, smsReminder);

            // With guests, each guest appointment from the result is announced as a creation and
            // result.Appointment is not announced on its own; without guests only
            // result.Appointment is announced.
            if (appointment.Guests.Count > 0)
            {
                foreach (IDiaryAppointment appt in result.GuestAppointments)
                {
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.CREATE, appt));
                }
            }
            else
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.CREATE, result.Appointment));
            }

        }

        /// <summary>
        /// Saves changes through the session and announces each change reported in the result.
        /// </summary>
        public void UpdateAppointment(IDiaryAppointment appointment, AppointmentSMSReminderDetails smsReminder)
        {
            AppointmentUpdateResult result = _session.UpdateAppointment(appointment, smsReminder);

            // The owner's appointment and changed guest appointments go out as UPDATE, new guest
            // appointments as CREATE, and removed guests as DELETE carrying only their integer
            // ids.
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.UPDATE, result.Appointment));
            foreach (IDiaryAppointment appt in result.UpdatedGuestAppointments)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.UPDATE, appt));
            }
            foreach (IDiaryAppointment appt in result.NewGuestAppointments)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.CREATE, appt));
            }
            foreach (int apptId in result.DeletedGuestAppointmentIds)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.DELETE, apptId));
            }

        }

        /// <summary>
        /// Asks the user what to delete and then either deletes a whole series or standalone
        /// appointment, or marks one occurrence deleted; recurrenceIndex is only used when a new
        /// deleted exception must be created.
        /// </summary>
        public void DeleteAppointment(IDiaryAppointment appointment, int recurrenceIndex)
        {
            bool deleteParent = false;
            AppointmentDeleteOptions deleteOption = AppointmentDeleteOptions.Full;
            if (appointment.RecurrencePattern != null)
            {
                // determine whether to delete just this instance or whether to delete whole series
                DialogResult result = MessageBox.Show("Do you wish to delete the series?\nClick Yes to delete the series, No to delete this instance or Cancel to return.", DomainManager.Instance.Domain, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk);
                // Cancel leaves everything unchanged.
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    deleteParent = true;
                }
                else if (result == DialogResult.No)
                {
                    deleteParent = false;
                }

                if (deleteParent)
                {
                    // check if there are exceptions
                    List<int> exceptions = _session.GetRecurrenceExceptionIds(appointment.ID);
                    // The options form is shown only when the series has stored exceptions; with
                    // none, deleteOption stays Full.
                    if (exceptions.Count > 0)
                    {
                        // determine what to do with exceptions
                        AppointmentDeleteOptionsForm options = new AppointmentDeleteOptionsForm(exceptions.Count);
                        options.StartPosition = FormStartPosition.CenterScreen;
                        options.ShowDialog();
                        // The option is read after the modal dialog closes; Exit aborts the whole
                        // deletion.
                        deleteOption = options.AppointmentDeleteOptions;

                        // if exit, return
                        if (deleteOption == AppointmentDeleteOptions.Exit)
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                // Answering No to the plain confirmation returns without deleting anything.
                if (MessageBox.Show("Do you wish to delete the Appointment?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    return;
                }
            }

            // proceed with deletion
            IDiaryAppointment appointmentForDeletion = null;
            // For a series deletion the target is the series parent, even when the user started
            // from one of its exceptions.
            if (deleteParent)
            {
                // A RecurrenceParentId of -1 means the appointment is used as the target itself;
                // otherwise the parent is loaded from the session by id.
                if (appointment.RecurrenceParentId == -1)
                {
                    appointmentForDeletion = appointment;
                }
                else
                {
                    appointmentForDeletion = _session.GetAppointmentById(appointment.RecurrenceParentId);
                }
            }
            else
            {
                // A non-recurring appointment reaches here only after the confirmation and is
                // deleted in full.
                if (appointment.RecurrencePattern == null)
                {
                    appointmentForDeletion = appointment;
                }
                else
                {
                    // An index of -1 means no exception record exists for this occurrence yet, so
                    // a new deleted exception is stored instead of removing anything. Example:
                    // deleting occurrence 3 of series 42 stores a clone with parent 42, index 3,
                    // Deleted true and no pattern.
                    if (appointment.RecurrenceExceptionIndex == -1)
                    {
                        // attempt to delete a parent with no children                        
                        // create a new exception                        
                        IDiaryAppointment newException = appointment.Clone() as IDiaryAppointment;
                        // The clone drops the pattern and points at the series, so it is stored as
                        // an exception rather than as a second series.
                        newException.RecurrencePattern = null;
                        newException.RecurrenceParentId = appointment.ID;
                        newException.RecurrenceExceptionIndex = recurrenceIndex;
                        newException.Deleted = true;
                        _session.CreateAppointment(newException, null);
                        // The notification carries the local clone, not an object returned from
                        // the session.
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.CREATE, newException));
                        return;
                    }
                    else
                    {
                        // An existing exception record is kept and flagged Deleted through an
                        // update, not removed.
                        appointment.Deleted = true;
                        _session.UpdateAppointment(appointment, null);
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.UPDATE, appointment));
                        return;
                    }
                }
            }
            // Reached only for full deletions; the option chosen in the form is passed so the
            // session decides what happens to stored exceptions.
            AppointmentDeleteResult deleteResult = _session.DeleteAppointment(appointmentForDeletion, true, deleteOption);
            EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.DELETE, appointmentForDeletion.ID));
            // Guest appointments removed with it are announced by id.
            foreach (int apptId in deleteResult.DeletedGuestAppointments)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.DELETE, apptId));
            }
            // Standalone appointments the session created during the deletion are announced as
            // creations.
            foreach (IDiaryAppointment appt in deleteResult.CreatedStandaloneAppointments)
            {
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DIARYAPPOINTMENT, NotificationType.CREATE, appt));
            }
        }

        /// <summary>
        /// Builds a readable summary of the pattern. Example: Weekly, periodicity 2, Monday gives
        /// "Repeats: Weekly every 2 week(s) on Monday. Effective from" plus the start date and, for
        /// a bounded range, the end date.
        /// </summary>
        public string GetRecurrenceDescription(IDiaryRecurrence recurrence)
        {
            if (recurrence == null)
                return "Does not repeat";

            StringBuilder text = new StringBuilder();
            text.Append("Repeats: ");
            RecurrenceType Type = (RecurrenceType)recurrence.RecurrenceType;
            RecurrenceRange Range = GetRange(recurrence);
            WeekDays WeekDays = GetWeekDays(recurrence);
            WeekOfMonth WeekOfMonth = GetWeekOfMonth(recurrence);
            // GetMonthName is called for every recurrence type, so Month must be a valid month
            // number even for weekly or daily patterns.
            string monthString = GetMonthName(recurrence.Month);
            switch (Type)
            {
                case RecurrenceType.Yearly:
                    text.Append("Yearly");
                    // With no week of month, the yearly text names a fixed date: the month, the
                    // day number and the suffix from GetDaySuffix.
                    if (WeekOfMonth == WeekOfMonth.None)
                    {
                        text.Append(" every ");
                        text.Append(monthString);
                        text.Append(" ");
                        text.Append(recurrence.DayNumber);
                        text.Append(CMS.Business.Util.DateTimeUtil.GetDaySuffix(recurrence.DayNumber));
                    }
                    else
                    {
                        text.Append(" every ");
                        text.Append(WeekOfMonth.ToString());
                        text.Append(" ");
                        text.Append(WeekDays.ToString());
                        text.Append(" of ");
                        text.Append(monthString);
                    }
                    break;

                case RecurrenceType.Monthly:
                    text.Append("Monthly on the ");
                    // Monthly patterns likewise choose between a fixed day number and a weekday in
                    // a given week, such as "Second Tuesday of every 1 month(s)".
                    if (WeekOfMonth == WeekOfMonth.None)
                    {
                        text.Append(string.Format("{0} day of every {1} month(s)", recurrence.DayNumber, recurrence.Periodicity));
                    }
                    else
                    {
                        text.Append(string.Format("{0} {1} of every {2} month(s)", WeekOfMonth.ToString(), WeekDays.ToString(), recurrence.Periodicity));
                    }
                    break;

                case RecurrenceType.Weekly:
                    text.Append("Weekly");
                    text.Append(string.Format(" every {0} week(s)", recurrence.Periodicity));
                    text.Append(" on ");
                    // WeekDays.ToString lists combined flags with commas, such as "Monday,
                    // Wednesday".
                    text.Append(WeekDays.ToString());
                    break;

                case RecurrenceType.Daily:
                    text.Append("Daily");
                    // A daily pattern on work days is described as every week day without a count;
                    // all other daily patterns use Periodicity.
                    if (WeekDays == WeekDays.WorkDays)
                    {
                        text.Append(string.Format(" every week day", recurrence.Periodicity));
                    }
                    else
                    {
                        text.Append(string.Format(" every {0} day(s)", recurrence.Periodicity));
                    }
                    break;
                // Any other recurrence type adds nothing here, so the text goes straight from
                // "Repeats: " to the effective date.
                default:

                    break;
            }

            text.Append(". Effective from ");
            text.Append(recurrence.RecurrenceStart.ToLocalDt().ToShortDateString());
            // Only bounded ranges show an end date; an open-ended range shows just the start. For
            // OccurrenceCount the stored RecurrenceEnd is printed, not the count.
            if (Range == RecurrenceRange.EndByDate || Range == RecurrenceRange.OccurrenceCount)
            {
                text.Append(string.Format(" until {0}", recurrence.RecurrenceEnd.ToLocalDt().ToShortDateString()));
            }

            return text.ToString();
        }
        #region Recurrence Help Methods
        /// <summary>
        /// Casts the stored range integer directly to the DevExpress enum.
        /// </summary>
        private RecurrenceRange GetRange(IDiaryRecurrence recurrence)
        {
            return (RecurrenceRange)recurrence.Range;
        }

        /// <summary>
        /// Casts the stored bit flags directly; the values must line up with the WeekDays flags for
        /// ToString to name the right days.
        /// </summary>
        private WeekDays GetWeekDays(IDiaryRecurrence recurrence)
        {
            return (WeekDays)recurrence.WeekDays;
        }

        /// <summary>
        /// Casts the stored integer, so 0 has to match WeekOfMonth.None for the fixed-date branches
        /// above to be taken.
        /// </summary>
        private WeekOfMonth GetWeekOfMonth(IDiaryRecurrence recurrence)
        {
            
            return (WeekOfMonth)recurrence.WeekOfMonth;
        }

        /// <summary>
        /// Uses the current culture's month names, so the text follows the user's locale; numbers
        /// outside 1 to 13 throw ArgumentOutOfRangeException.
        /// </summary>
        private string GetMonthName(int monthNumber)
        {
            return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(monthNumber);
        }
        #endregion

    }
}
