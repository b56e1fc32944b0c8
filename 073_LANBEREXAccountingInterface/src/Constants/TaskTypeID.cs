namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Holds the IDs for the different types of tasks that can occur on a timesheet like TELF, TELT, Annual Leave etc..
    /// </summary>
    public enum TaskTypeID
    {
        /// <summary>
        /// Called to.
        /// </summary>
        TelephoneTo = 1,

        /// <summary>
        /// Called from.
        /// </summary>
        TelephoneFrom = 2,

        /// <summary>
        /// Annual Leave.
        /// </summary>
        AnnualLeave = 3,

        /// <summary>
        /// Sick Leave.
        /// </summary>
        SickLeave = 4
    }
}
