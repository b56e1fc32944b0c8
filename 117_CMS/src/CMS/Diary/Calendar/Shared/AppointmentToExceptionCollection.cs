/*
 * Pairs an appointment with its recurrence exceptions and exposes the pair as IInfo by forwarding
 * ID, ModelId, Name and NamingAttributes to the wrapped appointment.
 */
using CMS.Business.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business;

namespace CMS.Diary.Calendar.Shared
{
    [Serializable]
    public class AppointmentToExceptionCollection : IInfo
    {
        public IDiaryAppointment Appointment { get; set; }

        public List<IDiaryAppointment> RecurrenceExceptions { get; set; }

        public AppointmentToExceptionCollection(IDiaryAppointment appointment, List<IDiaryAppointment> recurrenceExceptions)
        {
            Appointment = appointment;
            RecurrenceExceptions = recurrenceExceptions;
        }

        #region IInfo Members

        /// <summary>
        /// Reads and writes go straight to Appointment, so setting ID here changes the wrapped
        /// appointment's own ID; Appointment must be non-null for every IInfo member.
        /// </summary>
        public int ID
        {
            get { return this.Appointment.ID; }
            set { this.Appointment.ID = value; }
        }

        public string ModelId
        {
            get { return this.Appointment.ModelId; }
        }

        public string Name
        {
            get { return this.Appointment.Name; }
            set { throw new NotImplementedException(); }
        }

        public ArrayList NamingAttributes
        {
            get { return this.Appointment.NamingAttributes; }
        }
        #endregion
    }
}
