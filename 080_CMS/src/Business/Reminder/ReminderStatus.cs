namespace CMS.Business.Reminder
{
    /// <summary>
    /// Handled is 0, so default(ReminderStatus) is Handled.
    /// </summary>
    public enum ReminderStatus
    {
        Handled,
        Unhandled,
        // The names the dashboard's tasks and reports widgets give the same states
        Pending = Unhandled,
        Completed = Handled,
        Shown = Handled
    }
}
