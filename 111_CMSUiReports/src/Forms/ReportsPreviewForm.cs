using CMS.Ui.Forms;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;

namespace CMS.Ui.Reports.Forms
{
    /// <summary>
    /// A window that shows one report that has already been run, in the report preview control.
    /// The workflow's run-report task opens one in the desktop for the report it ran.
    /// </summary>
    public class ReportsPreviewForm : CMSForm
    {
        private readonly ReportPreviewControl preview = new ReportPreviewControl();

        public ReportsPreviewForm()
        {
            Width = 900;
            Height = 600;
            preview.Dock = DockStyle.Fill;
            Controls.Add(preview);
        }

        /// <summary>
        /// The report shown; the preview control owns it from then on.
        /// </summary>
        public XtraReport Report
        {
            get { return preview.Report; }
            set { preview.Report = value; }
        }
    }
}
