namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Class for holding appointment constants.
    /// </summary>
    public class AppointmentConstants
    {
        /// <summary>
        /// Maximum subject size.
        /// </summary>
        public const int SubjectSize = 100;

        /// <summary>
        /// Maximum message size.
        /// </summary>
        public const int MessageSize = 3000;
    }
}
