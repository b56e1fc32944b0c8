using System;

namespace CMS.Business.Job.Appointment
{
    /// <summary>
    /// DTO to hold all the required details for SMS reminders
    /// </summary>
    [Serializable]
    public class AppointmentSMSReminderDetails
    {
        /// <summary>
        /// The time offset at which CMS should trigger the processing of the
        /// jobs
        /// </summary>
        public int Interval { get; private set; }

        /// <summary>
        /// The type of the time interval. Could either be the offset at minutes,
        /// hours, days or weeks
        /// </summary>
        public AppointmentSMSReminderIntervalType IntervalType { get; private set; }

        /// <summary>
        /// The flag to enable or disable the sms notifications during this time window
        /// </summary>
        public bool ReminderEnabled { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="interval"></param>
        /// <param name="intervalType"></param>
        /// <param name="reminderEnabled"></param>
        public AppointmentSMSReminderDetails( int interval, AppointmentSMSReminderIntervalType intervalType, bool reminderEnabled )
        {
            // The values are stored unchecked; Interval is read together with IntervalType, so 2
            // with hours means a two-hour offset.
            Interval = interval;
            IntervalType = intervalType;
            ReminderEnabled = reminderEnabled;
        }
    }
}
