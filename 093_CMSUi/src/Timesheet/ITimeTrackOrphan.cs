namespace CMS.Ui.Timesheet
{
    /// <summary>
    /// Marks a form that belongs to no case of its own: AutoTimesheetForm starts no time tracking for it.
    /// </summary>
    public interface ITimeTrackOrphan
    {
    }
}
