using CMS.Business.Localisation;
using CMS.Business.Reports;
using CMS.Ui.Forms;
using System.Windows.Forms;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// The reports window: the report tree beside the preview that a chosen report runs into. The
    /// Reports tool shows one such window in the desktop; the dashboard's reports widget hosts its
    /// own, and uses another as the picker of the reports it lists.
    /// </summary>
    public class ReportsForm : CMSForm
    {
        private static ReportsForm instance = null;
        private readonly SplitContainer splitContainer = new SplitContainer();
        private readonly ReportsTreeView reportTreeView = new ReportsTreeView();
        private readonly ReportPreviewControl preview = new ReportPreviewControl();

        public BaseTreeView ReportTreeView
        {
            get { return reportTreeView; }
        }

        public ReportsForm()
        {
            Text = Local.Instance.GetText(1100005);
            Width = 900;
            Height = 600;
            reportTreeView.Dock = DockStyle.Fill;
            reportTreeView.Preview = preview;
            reportTreeView.OnReportInvoked += (reportInfo) => new RunReportMenuCommand(reportInfo, preview).PerformClick();
            reportTreeView.OnCustomReportInvoked += (reportSnapIn) => new RunReportMenuCommand(reportSnapIn, preview).PerformClick();
            preview.Dock = DockStyle.Fill;
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.Panel1.Controls.Add(reportTreeView);
            splitContainer.Panel2.Controls.Add(preview);
            Controls.Add(splitContainer);
            splitContainer.SplitterDistance = 250;
        }

        /// <summary>
        /// Shows the one reports window of the desktop, bringing it forward when it is open.
        /// </summary>
        public static void ShowInstance(Form mdiParent)
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new ReportsForm();
                instance.MdiParent = mdiParent;
            }
            instance.Show();
            instance.Activate();
        }

        /// <summary>
        /// Fits the window to the dashboard's reports widget: the tree's own double-click and menu
        /// go; with allowToRunReport its menu keeps the run command and the preview stays, without
        /// it the tree alone is a picker.
        /// </summary>
        public void CustomizeForm(bool allowToRunReport)
        {
            reportTreeView.RemoveEventHandlers(allowToRunReport);
            splitContainer.Panel2Collapsed = !allowToRunReport;
        }
    }
}
