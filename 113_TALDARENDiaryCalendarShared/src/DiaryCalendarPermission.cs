namespace CMS.Diary.Calendar.Shared
{
    using CMS.Business.Util;

    /// <summary>
    /// Class containing permissions for a specific diary calendar and a specific user.
    /// </summary>
    [System.Serializable]
    public class DiaryCalendarPermission : IDiaryCalendarPermissions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryCalendarPermission"/> class.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="view">if set to <c>true</c> [view].</param>
        /// <param name="edit">if set to <c>true</c> [edit].</param>
        /// <param name="share">if set to <c>true</c> [share].</param>
        /// <param name="color">The color.</param>
        public DiaryCalendarPermission(int userId, bool view, bool edit, bool share, int color)
        {
            // This class only holds values; it does not check the rights against each other, so
            // edit can be true while view is false.
            this.UserId = userId;
            this.View = view;
            this.Edit = edit;
            this.Share = share;
            // The colour is an ARGB integer in the same form as the palette keys, so
            // CalendarColors.Color can turn it back into an item.
            this.Color = color;
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [view].
        /// </summary>
        public bool View { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [edit].
        /// </summary>
        public bool Edit { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [share].
        /// </summary>
        public bool Share { get; set; }

        /// <summary>
        /// Gets or sets Color.
        /// </summary>
        public int Color { get; set; }
    }
}
