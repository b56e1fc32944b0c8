namespace CMS.Diary.Calendar.Shared
{
    using CMS.Business.Configuration;
    using CMS.Business.Util;

    /// <summary>
    /// For provding appointment sms reminder configuration
    /// </summary>
    public class AppointmentSMSReminderConfiguration
    {
        /// <summary>
        /// The instance.
        /// </summary>
        private static AppointmentSMSReminderConfiguration _instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        public static AppointmentSMSReminderConfiguration Instance
        {
            get
            {
                // The instance is created lazily on first read, so the configuration is fetched
                // once and kept for the life of the process; later changes to the setting are not
                // picked up. The check is not locked, so two threads reading it at once can each
                // build an instance.
                if (_instance == null)
                {
                    _instance = new AppointmentSMSReminderConfiguration();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentSMSReminderConfiguration"/> class.
        /// </summary>
        public AppointmentSMSReminderConfiguration()
        {
            var mainConfiguration = SessionResolver.Resolve<IRemoteConfiguration>(ConfigurationMgmtSessionName.NAME);
            // The reminder flag defaults to false when the setting is absent.
            RemindersEnabled = mainConfiguration.GetConfigBoolean("cms.appointment.reminder.sms", false);
        }

        /// <summary>
        /// Gets a value indicating whether [reminders enabled].
        /// </summary>
        public bool RemindersEnabled { get; private set; }
    }
}
