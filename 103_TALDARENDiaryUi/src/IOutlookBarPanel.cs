namespace CMS.Diary.Ui
{
    using CMS.Business.User;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The IOutlookBarPanel is used to share code and implemenatation between panel implementations
    /// </summary>
    public interface IOutlookBarPanel
    {
        /// <summary>
        /// Gets or sets the list of dates that are bolded in the MonthCalendar
        /// </summary>
        List<DateTime> BoldedDates { get; set; }

        /// <summary>
        /// Gets or sets the list of userinfos that is displayed on the diary schedule control
        /// </summary>
        List<IUserInfo> Users { get; set; }

        /// <summary>
        /// Gets the MonthCalendar which provides the date/time that the user wants to view or adjust the Appointment
        /// </summary>
        IMonthCalendar Calendar { get; }

        /// <summary>
        /// Gets the logged-in User
        /// </summary>
        IUserInfo User { get; }
    }
}
