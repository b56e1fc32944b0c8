namespace CMS.Ui.Timesheet
{
    /// <summary>
    /// Marks a time-tracked window that records no time against a matter of its own (a task or an
    /// appointment that is not about one matter): AutoTimesheetForm starts no time tracking for it.
    /// </summary>
    public interface ITimeTrackOrphan
    {
    }
}
