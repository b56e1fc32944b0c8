using CMS.Ui.Reports.Forms;
using CMS.Business.User;

namespace CMS.Ui.Reports
{
    /// <summary>
    /// All Report Snap Ins will implement this interface.
    /// </summary>
    public interface IReportSnapIn
    {
        string Category { get; }
		string Title { get; }
		int Group { get; }
        int Importance { get; }
        string IconName { get; }
        /// <summary>
        /// Decides whether the report is offered to this user.
        /// </summary>
        bool IsSupported(IUserInfo userInfo);
        /// <summary>
        /// Runs the report and shows it in the given preview control.
        /// </summary>
        bool Invoke(IUserInfo userInfo, ReportPreviewControl previewControl);
    }
}
