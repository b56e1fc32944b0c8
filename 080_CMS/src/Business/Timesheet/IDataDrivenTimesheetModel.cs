namespace CMS.Business.DataDriven.Timesheet
{
    /// <summary>
    /// The data-driven model whose instances are timesheet entries (TimesheetInfo).
    /// </summary>
    public interface IDataDrivenTimesheetModel : IDataDrivenModel
    {
    }
}
