namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Configuration keys for the TALDAREN Calendar
    /// </summary>
    public class TALDARENCalendarConfigurationKeys
    {
        /// <summary>
        /// Should new calendars default to being public
        /// </summary>
        public const string CALENDAR_DEFAULT_PUBLIC = "cms.calendar.default.public";

        /// <summary>
        /// The default value for default public calendars
        /// </summary>
        public const bool CALENDAR_DEFAULT_PUBLIC_DEFAULT = true;
    }
}
