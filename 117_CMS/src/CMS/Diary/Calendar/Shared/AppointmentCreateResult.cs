/*
 * Carries the result of creating an appointment: the appointment plus the guest appointments made
 * with it, both set once through the constructor.
 */
using System;
using System.Collections.Generic;

namespace CMS.Diary.Calendar.Shared
{
    [Serializable]
    public class AppointmentCreateResult
    {
        public IDiaryAppointment Appointment { get; private set; }

        public List<IDiaryAppointment> GuestAppointments { get; private set; }

        public AppointmentCreateResult(IDiaryAppointment appointment, List<IDiaryAppointment> guestAppointments)
        {
            Appointment = appointment;
            GuestAppointments = guestAppointments;
        }
    }
}
