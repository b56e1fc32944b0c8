namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Represents the permissions a user has to a calendar
    /// </summary>
    public interface IDiaryCalendarPermissions
    {
        /// <summary>
        /// The ID of the user
        /// </summary>
        int UserId { get; set; }
        /// <summary>
        /// can user view calendar
        /// </summary>
        bool View { get; set; }
        /// <summary>
        /// can user edit the calendar
        /// </summary>
        bool Edit { get; set; }
        /// <summary>
        /// can the calendar have others viewing it
        /// </summary>
        bool Share { get; set; }
        /// <summary>
        /// which color to use for this calendar for the user
        /// </summary>
        int Color { get; set; }
    }
}
