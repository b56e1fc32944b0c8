namespace CMS.Diary.Ui
{
    /// <summary>
    /// The AppointmentView is a generic description for the scheduler views, so developers do not have to include that code
    /// in their projects, we can switch out the WinForms control easily in the future, and it makes it easier for translations.
    /// </summary>
    public enum AppointmentViews
    {
        /// <summary>
        /// The Day view shows one column of Appointments for each day.
        /// </summary>
        Day,

        /// <summary>
        /// The WorkWeek view shows one column of Appointments for each working day.
        /// </summary>
        WorkWeek,

        /// <summary>
        /// The FullWeek view shows seven columns of Appointments for each day.
        /// </summary>
        FullWeek,

        /// <summary>
        /// The Month view shows the Appointments of a whole month.
        /// </summary>
        Month,

        /// <summary>
        /// Used only to flag a type that does not exist.
        /// </summary>
        None,
        // The names the diary's appointment control gives the same views
        DayView = Day, WeekView = FullWeek, WholeWeek = FullWeek, MonthView = Month, UserDef = None
    }
}
