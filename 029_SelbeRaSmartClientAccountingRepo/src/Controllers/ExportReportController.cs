/*
 * Produces a custom export as an .xlsx file instead of an on-screen report. PrepareCriteria reads
 * criteria from the parameter view. Execute streams the service's export into a timestamped file
 * in the temp folder and stores any exception instead of throwing it. DisplayReport then either
 * shows that stored error or opens the file. The state passes between the steps through
 * reportFullPath and error, so DisplayReport depends on Execute having run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using SelbeRa.SmartClient.Accounting.Report.Reports;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    public class ExportReportController : XtraReportController
    {
        #region Data Members
        private ExportReportParameterView _view;
        private ExportReport _report;

        //The criteria, taken from the view, which is sent to the core service for the data.
        private ExportReportCriteria criteria;
        /// <summary>
        /// Path of the file written by Execute, set before the download starts so it exists even
        /// when the download fails.
        /// </summary>
        private string reportFullPath;
        /// <summary>
        /// Failure from the last Execute; when it is set, DisplayReport shows a message and does
        /// not try to open the file.
        /// </summary>
        private Exception error;

        #endregion

        #region Properties

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IMessageBoxService MessageBoxService { get; set; }

        public override object ParameterView
        {
            get
            {
                if (null == _view)
                {
                    _view = WorkItem.SmartParts.AddNew<ExportReportParameterView>();
                }
                return _view;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Hands the path to Process.Start; DisplayReport catches any failure and shows it as a
        /// message.
        /// </summary>
        void OpenFile(string docLocation)
        {
            Process.Start(docLocation);
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // When the view was never created the method returns false; validation failure also
            // returns false and keeps the old criteria.
            if (null != _view)
            {
                if (!_view.ValidateChildren())
                    return false;

                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        public override void DisplayReport(ReportContext context)
        {
            // A stored Execute failure is reported here, on the display step, because Execute
            // swallows exceptions.
            if (null != error)
            {
                MessageBoxService.Show(
                    string.Format("Failed to generate the report: {0}", error.Message),
                    "Report Failed",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return;
            }
            
            try
            {
                OpenFile(reportFullPath);
            }
            catch (Exception exception)
            {
                MessageBoxService.Show(
                    string.Format("Failed to open the report: {0}", exception.Message),
                    "Report Failed",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }          
        }

        /// <summary>
        /// No report object is built; the output is the spreadsheet written by Execute and opened
        /// by DisplayReport.
        /// </summary>
        public override void ConstructReport(ReportContext context) { }

        public override void Execute(ReportContext context, System.Threading.CancellationToken cancellationToken)
        {
            // Cleared first so that a failure from an earlier run does not block this run's
            // display.
            error = null;
            try
            {
                var d = DateTime.Now;
                // The date and time parts are not zero-padded; for example, day 5, month 3 and
                // 14:07:09 give "Custom Report 5-3-YYYY 14-7-9.xlsx", with the four-digit year in
                // place of YYYY.
                var fileName = string.Format("{0} {1}-{2}-{3} {4}-{5}-{6}.xlsx", "Custom Report", d.Day, d.Month, d.Year, d.Hour, d.Minute, d.Second);
                reportFullPath = Path.Combine(Path.GetTempPath(), fileName);

                using (var stream = AccountingService.GetExportReport(criteria))
                {
                    // FileMode.Create overwrites a file of the same name, which happens when two
                    // exports finish in the same second.
                    using (var fileStream = new FileStream(reportFullPath, FileMode.Create))
                    {
                        var buffer = new byte[10000];
                        int bytesRead;
                        // Copies in 10000-byte chunks until Read returns 0, writing only the bytes
                        // actually read in each pass.
                        while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            fileStream.Write(buffer, 0, bytesRead);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the service call or from file I/O, is kept for DisplayReport
                // instead of being thrown.
                error = ex;
            }
        }

        public override object Report
        {
            get { return _report; }
        }
        #endregion

    }
}
