/*
 * Members shared by calendar definitions and per-user calendars: ID, name, owner, creator and
 * modifier IDs with their dates, a public flag, a default color and a default user.
 */
using System;

namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Represents a Diary Calendar
    /// </summary>
    public interface IDiaryCalendarBase
    {
        int ID { get; set; }
        string Name { get; set; }
        int OwnerId { get; set; }
        int CreatorId { get; set; }
        int LastModifiedById { get; set; }
        DateTime CreatedDate { get; set; }
        DateTime ModifiedDate { get; set; }
        bool IsPublic { get; set; }
        /// <summary>
        /// Deleted has no setter here, unlike every other member.
        /// </summary>
        bool Deleted { get; }
        int DefaultColor { get; set; }
        int DefaultUserId { get; set; }        
    }
}
