namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Class that contains permission information about a diary calendar summarized for a specific user.
    /// </summary>
    [System.Serializable]
    public class DiaryUserCalendar : DiaryCalendarBase, IDiaryUserCalendar
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryUserCalendar"/> class.
        /// Default constructor.
        /// </summary>
        public DiaryUserCalendar()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryUserCalendar"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="ownerId">The owner id.</param>
        /// <param name="creatorId">The creator id.</param>
        /// <param name="modifiedId">The modified id.</param>
        /// <param name="createdDate">The created date.</param>
        /// <param name="modifiedDate">The modified date.</param>
        /// <param name="isPublic">if set to <c>true</c> [is public].</param>
        /// <param name="deleted">if set to <c>true</c> [deleted].</param>
        /// <param name="view">if set to <c>true</c> [view].</param>
        /// <param name="edit">if set to <c>true</c> [edit].</param>
        /// <param name="share">if set to <c>true</c> [share].</param>
        /// <param name="color">The color.</param>
        /// <param name="defaultColor">The default color.</param>
        /// <param name="userId">The user id.</param>
        public DiaryUserCalendar(int id, string name, int ownerId, int creatorId, int modifiedId, System.DateTime createdDate, System.DateTime modifiedDate, bool isPublic, bool deleted, bool view, bool edit, bool share, int color, int defaultColor, int userId, int defaultUserId) : base(id, name, ownerId, creatorId, createdDate, modifiedDate, isPublic, deleted, defaultColor, defaultUserId)
        {
            // Set data
            this.View = view;
            // View, edit, share and user id are fixed once the object is built; only Color can
            // change afterwards.
            this.Edit = edit;
            this.Share = share;
            // Color is this user's chosen colour; the calendar-wide default is kept separately in
            // DefaultColor.
            this.Color = color;
            this.UserId = userId;
        }

        /// <summary>
        /// Gets a value indicating whether read rights.
        /// </summary>
        public bool View { get; private set; }
        
        /// <summary>
        /// Gets a value indicating whether write rights.
        /// </summary>
        public bool Edit { get; private set; }

        /// <summary>
        /// Gets a value indicating whether share rights.
        /// </summary>
        public bool Share { get; private set; }

        /// <summary>
        /// Gets the user id that the permission belongs to.
        /// </summary>
        public int UserId { get; private set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        public int Color { get; set; }

        /// <summary>
        /// Converts this diary user calendar to its descriptor type. I.e the main diary calendar for the given user (Actually, this converts to a descriptor with the color of the diary calendar).
        /// </summary>
        /// <param name="userId">
        /// The user id. 
        /// </param>
        /// <returns>
        /// The converted descriptor.
        /// </returns>
        public IDiaryCalendarInfoDescriptor ToDescriptor(int userId)
        {
            // The userId argument is not used; the descriptor takes the id, name and colour
            // already held by this object.
            return new DiaryCalendarInfoDescriptor(CalendarConstants.ModelId, this.ID, this.Name, this.Color);
        }
    }
}
