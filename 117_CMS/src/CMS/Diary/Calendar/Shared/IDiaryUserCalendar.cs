namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Represents a user calendar with additional properties based on the requesting users security across the calendar
    /// </summary>
    public interface IDiaryUserCalendar : IDiaryCalendarBase
    {
        /// <summary>
        /// Can the user view the calendar
        /// </summary>
        bool View { get; }

        /// <summary>
        /// Can the user modify the calendar
        /// </summary>
        bool Edit { get; }

        /// <summary>
        /// Can the user share the calendar with others
        /// </summary>
        bool Share { get; }

        /// <summary>
        /// ID of the user (Useful for when the calendar definition is not available directly)
        /// </summary>
        int UserId { get; }

        /// <summary>
        /// What color should the calendar appear in for the requesting user
        /// </summary>
        int Color { get; set; }

        /// <summary>
        /// Creates a diary calendar info descriptor from this calendar
        /// </summary>
        /// <returns>the calendar descriptor</returns>
        IDiaryCalendarInfoDescriptor ToDescriptor(int userId);
    }
}
