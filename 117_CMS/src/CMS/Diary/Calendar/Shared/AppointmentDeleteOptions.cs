namespace CMS.Diary.Calendar.Shared
{
    /// <summary>
    /// Options to provide for deleting an appointment that is part of a recurring series
    /// </summary>
    public enum AppointmentDeleteOptions
    {
        /// <summary>
        /// Deletes the recurring series of appointments and exceptions
        /// </summary>
        DeleteExceptions,

        /// <summary>
        /// Converts the exception to a standalone appointment and removes the reference to the recurrence pattern from the
        /// cloned appointment
        /// </summary>
        CreateStandaloneExceptions,

        /// <summary>
        /// Does not perform any actions on the recurrence pattern and exceptions
        /// </summary>
        DoNotDelete,

        // The names the appointment controller and its delete options dialog give the same choices: a
        // series deleted whole, exceptions made standalone, the deletion given up.
        Full = DeleteExceptions,
        CreateStandalone = CreateStandaloneExceptions,
        Exit = DoNotDelete
    }
}
