/*
 * Reports what an appointment deletion produced: the ids of removed guest appointments and any
 * stand-alone appointments created from recurrence exceptions, with both lists set once in the
 * constructor.
 */
using System;
using System.Collections.Generic;

namespace CMS.Diary.Calendar.Shared
{
    [Serializable]
    public class AppointmentDeleteResult
    {
        public List<int> DeletedGuestAppointments { get; private set; }

        /// <summary>
        /// Stand-alone appointments created when recurrene exceptions was converted to stand-alone
        /// </summary>
        public List<IDiaryAppointment> CreatedStandaloneAppointments { get; private set; }

        public AppointmentDeleteResult(List<int> deletedGuestAppointments, List<IDiaryAppointment> createdStandaloneAppointments)
        {
            DeletedGuestAppointments = deletedGuestAppointments;
            CreatedStandaloneAppointments = createdStandaloneAppointments;
        }
    }
}
