namespace CMS.Diary.Ui
{
    using System;

    /// <summary>
    /// The IMonthCalendar provides a generic interface to a monthcalendar control
    /// </summary>
    public interface IMonthCalendar
    {
        /// <summary>
        /// Gets the start of the selection
        /// </summary>
        DateTime SelectionStart { get; }

        /// <summary>
        /// Gets the end of the selection
        /// </summary>
        DateTime SelectionEnd { get; }
    }
}
