using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.Job.Appointment;
using CMS.Business.Util;

namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Session for calendars, calendar permissions and appointments, built on the follow up
    /// session.
    /// </summary>
    public interface IDiaryCalendarMgmtSession : IFollowUpMgmtSession
    {
        #region Methods

        /// <summary>
        /// Returns the user set as the calendar's default.
        /// </summary>
        int GetDefaultUserForCalendar(int calendarId);
        
        /// <summary>
        /// Gets all of the calendars that exist
        /// </summary>
        /// <returns>the collection of calendars</returns>
        List<IDiaryCalendarInfoDescriptor> GetAllCalendars();
        
        /// <summary>
        /// Gets a list of calendars that a user has access to
        /// </summary>
        /// <param name="userId">the relevant user</param>
        /// <returns>a list of user calendars</returns>
        List<IDiaryUserCalendar> GetCalendarsForUser(int userId);
        
        /// <summary>
        /// Gets the complete details for a single calendar
        /// </summary>
        /// <param name="calendarId">the relevant calendar</param>
        /// <returns>the calendar</returns>
        IDiaryCalendar GetCalendar(int calendarId);
        
        /// <summary>
        /// Gets the complete calendar details specific to a single user
        /// </summary>
        /// <param name="calendarId">the relevant calendar</param>
        /// <param name="userId">the relevant user</param>
        /// <returns>the calendar</returns>
        IDiaryUserCalendar GetUserCalendar(int calendarId, int userId);
        
        /// <summary>
        /// Creates a new calendar from the definition and the given owner id
        /// </summary>
        /// <param name="calendar">the calendar definition</param>
        /// <returns>the newly created calendar</returns>
        IDiaryCalendar CreateCalendar(IDiaryCalendar calendar);
        
        /// <summary>
        /// Updates a calendar
        /// </summary>
        /// <param name="calendar">the calendar to update</param>
        /// <returns>the updated calendar</returns>
        IDiaryCalendar UpdateCalendar(IDiaryCalendar calendar);
        
        /// <summary>
        /// Updates a user calendar
        /// </summary>
        /// <param name="userCalendar">the calendar to update</param>
        /// <returns>the updated user calendar</returns>
        IDiaryUserCalendar UpdateUserCalendar(IDiaryUserCalendar userCalendar);
        
        /// <summary>
        /// Deletes a calendar
        /// </summary>
        /// <param name="calendarId">id of the calendar to delete</param>
        void DeleteCalendar(int calendarId);

        /// <summary>
        /// Returns the calendar used for a user when none is chosen.
        /// </summary>
        int GetDefaultCalendarIdForUser(int userId);

        /// <summary>
        /// Looks up the reminder ID associated with an appointment
        /// </summary>
        /// <param name="reminderId">the appointment to lookup</param>
        /// <returns>the SMS reminder details for the requested appointment</returns>
        AppointmentSMSReminderDetails GetSMSReminder(int reminderId);

        /// <summary>
        /// Gets a collection of all the exceptions for a recurrence.
        /// </summary>
        /// <param name="recurrenceParentId">The ID of the parent appointment.</param>
        /// <returns>A collection of appointment ids.</returns>
        List<int> GetRecurrenceExceptionIds(int recurrenceParentId);

        /// <summary>
        /// Finds all days containing appointments for a given month.
        /// </summary>
        /// <param name="date">A <see cref="DateTime"/> object containing the month and year to search.</param>
        /// <param name="calendarIds">A list of calendars, to restrict the search to.</param>
        /// <returns>A collection of <see cref="DateTime"/> objects for the days which contain appointments.</returns>
        List<DateTime> FindDatesForMonth(DateTime date, List<int> calendarIds);

        /// <summary>
        /// Finds all appointments that have passed since the last attempted export time for the specified user.
        /// </summary>
        /// <param name="userId">The ID of the user to get the export records for.</param>
        /// <param name="fromDate">The date the last export was attempted for the specified user.</param>
        /// <returns>A collection of <see cref="IInfo"/> objects.</returns>
        List<IInfo> GetUnSynchronisedAppointments(int userId, DateTime fromDate);

        /// <summary>
        /// Finds all appointments associated with the given data driven object.
        /// </summary>
        /// <param name="des">The descriptor which has appointments linked to it.</param>
        /// <returns>A collection of <see cref="IDiaryAppointment"/> objects.</returns>
        List<IDiaryAppointment> GetAppointments(IDDInfoDescriptor des);

        /// <summary>
        /// Gets a single appointment
        /// </summary>
        /// <param name="id">Id for the appointment to retrieve</param>
        /// <returns>Returns the appointment, or null if it does not exist.</returns>
        IDiaryAppointment GetAppointmentById(int id);

        /// <summary>
        /// Gets a single appointment by SMSReminderId
        /// </summary>
        /// <param name="id">Id for the SMSReminderId</param>
        /// <returns>Returns the appointment, or null if it does not exist.</returns>
        IDiaryAppointment GetAppointmentBySMSReminderId(int id);

        /// <summary>
        /// Used to check if the calendar is in use and therefore cannot be deleted.
        /// </summary>
        /// <param name="calendarId">The id of the calendar to check for items to delete</param>
        /// <returns>The count of appointments in the calendar</returns>
        int GetAppointmentCountForCalendar(int calendarId);

        /// <summary>
        /// Creates a new appointment and sends the required emails.
        /// </summary>
        /// <param name="appointment">The appointment to create</param>
        /// <param name="smsReminder">The SMS reminder to create</param>
        /// <returns>The result of the creation process containing the appointment or any errors that occured.</returns>
        AppointmentCreateResult CreateAppointment(IDiaryAppointment appointment, AppointmentSMSReminderDetails smsReminder);

        /// <summary>
        /// Updates an appointment and sends the required emails
        /// </summary>
        /// <param name="appointment">The appointment to update</param>
        /// <param name="smsReminder">The SMS reminder to update</param>
        /// <returns>The result of the update process containing the updated appointment or any errors that occured.</returns>
        AppointmentUpdateResult UpdateAppointment(IDiaryAppointment appointment, AppointmentSMSReminderDetails smsReminder);

        /// <summary>
        /// Deletes a single appointment
        /// </summary>
        /// <param name="appointment">The appointment to be deleted</param>
        /// <param name="deleteGuestAppointments">If guest appointments should also be deleted</param>
        /// <param name="appointmentDeleteOptions">How to handle delete options for recurrence appointments</param>
        /// <returns>The result of the delete process.</returns>
        AppointmentDeleteResult DeleteAppointment(IDiaryAppointment appointment, bool deleteGuestAppointments, AppointmentDeleteOptions appointmentDeleteOptions);

        /// <summary>
        /// Gets the appointments per calendar for a given date range
        /// </summary>
        /// <param name="start">Start date for the calendar</param>
        /// <param name="end">end of the calendar</param>
        /// <param name="calendarIds">Calendars to retrieve appointments for</param>
        /// <returns>Returns all of the calendars that fit the description</returns>
        List<IDiaryAppointment> GetAppointments(DateTime start, DateTime end, List<int> calendarIds);

        /// <summary>
        /// Gets all recurring appointment exceptions for the date range concerned
        /// </summary>
        /// <param name="start">start of the appointment range</param>
        /// <param name="end">end of the appointment range</param>
        /// <param name="calendarIds">The calendars to retrieve the appointments from</param>
        /// <returns>the recurring appointments for the date range</returns>
        List<IDiaryAppointment> GetRecurringAppointments(DateTime start, DateTime end, List<int> calendarIds);
        #endregion
    }
}
