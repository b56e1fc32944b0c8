/*
 * One diary appointment: its calendar, subject, location and message, its start and end, who
 * created and last changed it, guests and their rights, attachments, recurrence, time zone and an
 * SMS reminder ID. It combines ICloneable, IFollowUpInfo and IInfo.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.Util;
namespace CMS.Diary.Calendar.Shared
{
    public interface IDiaryAppointment : ICloneable, IFollowUpInfo, IInfo
    {
        int CalendarId { get; set; }
        string Subject { get; set; }
        string Location { get; set; }
        string Message { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        bool Deleted { get; set; }
        int CreatorId { get; set; }
        int LastModifiedById { get; set; }
        int GuestLinkId { get; set; }
        bool AllDay { get; set; }
        bool GuestsCanModify { get; set; }
        bool GuestsCanSeeInviteList { get; set; }
        bool GuestsCanInviteOthers { get; set; }
        DateTime CreatedDate { get; set; }
        DateTime ModifiedDate { get; set; }
        List<IDDInfoDescriptor> Attachments { get; set; }
        List<AppointmentGuest> Guests { get; set; }
        /// <summary>
        /// Removes a guest by user ID, while Guests holds AppointmentGuest objects.
        /// </summary>
        void RemoveGuest(int guestUserId);
        /// <summary>
        /// RecurrencePattern holds the rule for the series. RecurrenceParentId and
        /// RecurrenceExceptionIndex tie an exception to its parent appointment.
        /// </summary>
        IDiaryRecurrence RecurrencePattern { get; set; }
        int RecurrenceExceptionIndex { get; set; }
        int RecurrenceParentId { get; set; }
        TimeZoneInfo TimeZone { get; set; }
        /// <summary>
        /// This is the ID that GetAppointmentBySMSReminderId looks an appointment up by.
        /// </summary>
        int SMSReminderId { get; set; }
    }
}
