/*
 * A read-write case and text pair that timesheet tracking draws from.
 */
using CMS.Business.DataDriven;

namespace CMS.Ui.Timesheet
{
    public interface ITimeTrackSource
    {
        ICaseInfoDescriptor TimesheetCase { get; set; }
        string TimesheetText { get; set; }
    }
}
