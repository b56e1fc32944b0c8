namespace CMS.Diary.Calendar.Shared
{
    using System.Collections.Generic;
    using CMS.Business.DataDriven;

    /// <summary>
    /// Class containing information regarding a diary calendar.
    /// </summary>
    [System.Serializable]
    public class DiaryCalendar : DiaryCalendarBase, IDiaryCalendar
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryCalendar"/> class.
        /// </summary>
        public DiaryCalendar()
        {
            // Permissions start empty, so every user gets the default rights from GetPermissions
            // until entries are added.
            Permissions = new List<IDiaryCalendarPermissions>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryCalendar"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="ownerId">The owner id.</param>
        /// <param name="creatorId">The creator id.</param>
        /// <param name="createdDate">The created date.</param>
        /// <param name="modifiedDate">The modified date.</param>
        /// <param name="isPublic">if set to <c>true</c> [is public].</param>
        /// <param name="deleted">if set to <c>true</c> [deleted].</param>
        /// <param name="defaultColor">The default color.</param>
        /// <param name="defaultUserId">The default user id.</param>
        public DiaryCalendar(int id, string name, int ownerId, int creatorId, System.DateTime createdDate, System.DateTime modifiedDate, bool isPublic, bool deleted, int defaultColor, int defaultUserId) : base(id, name, ownerId, creatorId, createdDate, modifiedDate, isPublic, deleted, defaultColor, defaultUserId)
        {
            Permissions = new List<IDiaryCalendarPermissions>();
        }

        /// <summary>
        /// Gets the calendar permissions.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The calendar permissions.
        /// </returns>
        public IDiaryCalendarPermissions GetPermissions(int userId)
        {
            // The first entry with a matching user id wins, so a duplicate entry for the same user
            // is never used.
            foreach (IDiaryCalendarPermissions perm in Permissions)
            {
                if (perm.UserId == userId)
                {
                    // An explicit entry overrides the defaults, even when it grants less than a
                    // public calendar would.
                    return perm;
                }
            }

            // User doesn't have a specific set of permissions, return default instead.
            return new DiaryCalendarPermission(userId, IsPublic || (OwnerId == userId), IsPublic || (OwnerId == userId), IsPublic || (OwnerId == userId), DefaultColor);
        }

        /// <summary>
        /// Gets or sets the permissions.
        /// </summary>
        public List<IDiaryCalendarPermissions> Permissions { get; set; }

        /// <summary>
        /// Converts this calendar to a user calendar.
        /// </summary>
        /// <param name="userId">
        /// The user id.
        /// </param>
        /// <returns>
        /// The converted user calendar.
        /// </returns>
        public IDiaryUserCalendar ToUserCalendar(int userId)
        {
            // The rights follow the same rule as GetPermissions, so the two methods must be
            // changed together to stay in step.
            bool view = false;
            bool edit = false;
            bool share = false;
            int color = 0;
            IDiaryCalendarPermissions permission = null;
            foreach (IDiaryCalendarPermissions perm in Permissions)
            {
                if (perm.UserId == userId)
                {
                    permission = perm;
                    break;
                }
            }

            if (permission == null)
            {
                view = (IsPublic || OwnerId == userId);
                edit = (IsPublic || OwnerId == userId);
                share = (IsPublic || OwnerId == userId);
                color = DefaultColor;
            }
            else
            {
                view = permission.View;
                edit = permission.Edit;
                share = permission.Share;
                color = permission.Color;
            }
            // The argument order must match the DiaryUserCalendar constructor, which takes the
            // last-modified id before the dates.
            return new DiaryUserCalendar(
                ID, // Id
                Name, // Name
                OwnerId, // Owner
                CreatorId, // Creator
                LastModifiedById, // Last modified
                CreatedDate, // Created date
                ModifiedDate, // Modified
                IsPublic, // Is public?
                Deleted, // Deleted?
                view, // Read permission for the given user
                edit, // Write permission for the given user
                share, // Share permission for the given user
                color, // Chosen color for the given user
                DefaultColor, // Chosen default color for calendar
                userId,
                DefaultUserId);
        }
    }
}
