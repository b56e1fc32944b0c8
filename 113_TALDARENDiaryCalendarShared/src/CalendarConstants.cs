namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Class containing constants belonging to the DDMdlDiaryCalendar model.
    /// </summary>
    public class CalendarConstants
    {
        /// <summary>
        /// Constant containing the ID of the model.
        /// </summary>
        public const string ModelId = "oe.diarycalendar";
    }
}
