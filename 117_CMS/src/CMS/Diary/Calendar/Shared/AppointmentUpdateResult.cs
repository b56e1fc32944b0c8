using System;
using System.Collections.Generic;

namespace CMS.Diary.Calendar.Shared
{
    [Serializable]
    public class AppointmentUpdateResult
    {
        public IDiaryAppointment Appointment { get; private set; }
        /// <summary>
        /// The guest appoints that was created during guest update
        /// </summary>
        public List<IDiaryAppointment> NewGuestAppointments { get; private set; }
        /// <summary>
        /// The guest appointsts that was updated during guest update 
        /// </summary>
        public List<IDiaryAppointment> UpdatedGuestAppointments { get; private set; }
        /// <summary>
        /// The ids of the guests that was removed during guest update 
        /// </summary>
        public List<int> DeletedGuestAppointmentIds { get; private set; }

        /// <summary>
        /// The deletedGuests argument is stored as DeletedGuestAppointmentIds. None of the lists is
        /// checked or copied, so callers share the same list instances.
        /// </summary>
        public AppointmentUpdateResult(IDiaryAppointment appointment, List<IDiaryAppointment> newGuestAppointments, List<IDiaryAppointment> updatedGuestAppointments, List<int> deletedGuests)
        {
            Appointment = appointment;
            NewGuestAppointments = newGuestAppointments;
            UpdatedGuestAppointments = updatedGuestAppointments;
            DeletedGuestAppointmentIds = deletedGuests;
        }
    }
}
