using System.Collections.Generic;

namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Represents a Diary Calendar. This is extended to cater for the Diary calendars use of security.
    /// </summary>
    public interface IDiaryCalendar : IDiaryCalendarBase
    {
        /// <summary>
        /// Creates a new user calendar from this definition
        /// </summary>
        /// <param name="userId">the user ID to base the user calendar on</param>
        /// <returns>the user calendar</returns>
        IDiaryUserCalendar ToUserCalendar(int userId);

        #region Properties

        /// <summary>
        /// Permissions associated to this diary
        /// </summary>
        List<IDiaryCalendarPermissions> Permissions { get; set; }

        #endregion Properties

        /// <summary>
        /// Gets the permissions a single user has to this calendar
        /// </summary>
        /// <param name="userId">the relevant user</param>
        /// <returns>the permissions for the user</returns>
        IDiaryCalendarPermissions GetPermissions(int userId);
    }
}
