using CMS.Business.DataDriven;
using CMS.Ui.Timesheet;

namespace CMS.Ui.Util
{
    /// <summary>
    /// The progress dialog (020's CMS.Ui.Dialog.Progress.ProgressWindow) with the case and text
    /// that the time spent while it runs is recorded against.
    /// </summary>
    public class ProgressWindow : CMS.Ui.Dialog.Progress.ProgressWindow, ITimeTrackSource
    {
        public ICaseInfoDescriptor TimesheetCase { get; set; }

        public string TimesheetText { get; set; }
    }
}
