using CMS.Business.DataDriven;

namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Adds additional properties to a standard info descriptor for diary calendars
    /// </summary>
    public interface IDiaryCalendarInfoDescriptor : IDDInfoDescriptor
    {
        /// <summary>
        /// Colour shown for the calendar in listings.
        /// </summary>
        int Color { get; set; }
    }
}
