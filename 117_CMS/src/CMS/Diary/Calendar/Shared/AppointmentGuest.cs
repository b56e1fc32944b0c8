/*
 * Links one user to an appointment as a guest; the user id is fixed at construction, while the
 * appointment and guest link ids stay settable.
 */
using System;

namespace CMS.Diary.Calendar.Shared
{
    [Serializable]
    public class AppointmentGuest
    {
        public int AppointmentId { get; set; }
        public int UserId { get; private set; }
        public int GuestLinkId { get; set; }

        public AppointmentGuest(int appointmentId, int userId, int linkId)
        {
            AppointmentId = appointmentId;
            UserId = userId;
            GuestLinkId = linkId;
        }
    }
}
