/*
 * Builds a call log spreadsheet for a date range the user picks, then opens it. Invoke runs
 * GenerateLegacyReport, which asks for start and end dates and fetches the call logs in that
 * range. It sorts them by their When time and writes a bold title in row 1 and bold column
 * headings in row 3 of the first worksheet. RenderCallLogInformation then writes one row per call
 * log from row 4 onward, using LocalisedTime for the time column. The workbook is saved to a
 * temporary .xls file that is then opened, and IsSupported makes the report depend on the legacy
 * reports configuration setting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Images;
using CMS.Ui.Reports.Forms;
using CMS.Ui.Util;

using Aspose.Cells;

using CMS.Business.User;
using CMS.Ui.Reports;
using CMS.Business.CallLog;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Config;
using System.Windows.Forms;
using CMSButton = DevExpress.XtraEditors.SimpleButton;
using System.Linq;
using CMS.Util;
using System.Reflection;
using CMS.Documents.Legacy.UI;

namespace CMS.Ui.Reports.CallLog
{
    /// <summary>
    /// Report plug-in whose descriptive properties are fixed constants; all of the report work
    /// happens in GenerateLegacyReport.
    /// </summary>
    public class CallLogReportSnapIn : IReportSnapIn
    {
        public CallLogReportSnapIn()
        {
        }

        public string Category
        {
            get { return "Call Logs"; }
        }

        public int Group
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string Title
        {
            // The doubled backslash is a C# escape, so the title reads Messages\Call Logs.
            get { return "Messages\\Call Logs"; }
        }

        #region IReportSnapIn Members

        /// <summary>
        /// Ignores both arguments and always returns true, even when the user cancels the date
        /// dialog, because GenerateLegacyReport returns nothing that could signal it.
        /// </summary>
        public bool Invoke(IUserInfo userInfo, ReportPreviewControl previewControl)
        {
            this.GenerateLegacyReport();
            return true;
        }

        #endregion

        private void GenerateLegacyReport()
        {
            StartAndEndDateDialog dlg = new StartAndEndDateDialog();
            // Cancelling the dialog ends the report before any data is fetched or any file is
            // written.
            if (dlg.ShowDialog() == DialogResult.Cancel) { return; }

            // Loads the call logs between the dialog's From and To dates, collected into an
            // ArrayList.
            ArrayList retArr = IteratorUtil.GetAllAndRelease(BusinessAdapter.Instance.CallLog.GetAllCallLogs(dlg.From, dlg.To));

            Cursor.Current = Cursors.WaitCursor;

            // Start constructing the report
            AsposeLicenceHelper.SetLicences();
            Workbook workbook = new Workbook();
            workbook.Worksheets.Add();
            // Every value below is written only to Worksheets[0].
            Cells cells = workbook.Worksheets[0].Cells;

            workbook.Worksheets[0].Name = "Call Log Report";
            // Cast throws if any element is not a CallLogInfo; OrderBy sorts ascending by When, so
            // the earliest entry lands on the first data row.
            List<CallLogInfo> callLogs = retArr.Cast<CallLogInfo>().OrderBy(x => x.When).ToList();

            // rowIndex is a 1-based spreadsheet row number, so "A" + rowIndex forms addresses such
            // as A1.
            int rowIndex = 1;
            // Generate titles and styles
            Aspose.Cells.Style tableStyle = cells["A" + (rowIndex.ToString())].GetStyle();
            tableStyle.Font.IsBold = true;

            cells["A" + rowIndex.ToString()].PutValue("Messages\\Call Log Information between " + dlg.From.ToLongDateString() + " and " + dlg.To.ToLongDateString());
            cells["A" + rowIndex.ToString()].SetStyle(tableStyle);

            // Jumping from row 1 to row 3 leaves row 2 blank between the title and the headings.
            rowIndex += 2;
            // Write summary information
            cells["A" + rowIndex.ToString()].PutValue("To");
            cells["A" + rowIndex.ToString()].SetStyle(tableStyle);
            // SetColumnWidth takes a zero-based column index, so index 0 is column A.
            cells.SetColumnWidth(0, 16);

            cells["B" + rowIndex.ToString()].PutValue("From");
            cells["B" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(1, 16);

            cells["C" + rowIndex.ToString()].PutValue("Subject");
            cells["C" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(2, 30.0);

            cells["D" + rowIndex.ToString()].PutValue("Date");
            cells["D" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(4, 15.0);

            cells["E" + rowIndex.ToString()].PutValue("Time");
            cells["E" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(5, 12.0);

            cells["F" + rowIndex.ToString()].PutValue("Message");
            cells["F" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(3, 20.0);


            cells["G" + rowIndex.ToString()].PutValue("Attachment");
            cells["G" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(6, 15.0);

            cells["H" + rowIndex.ToString()].PutValue("Category");
            cells["H" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(7, 13.0);

            cells["I" + rowIndex.ToString()].PutValue("Status");
            cells["I" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(8, 8.0);

            cells["J" + rowIndex.ToString()].PutValue("Type");
            cells["J" + rowIndex.ToString()].SetStyle(tableStyle);
            cells.SetColumnWidth(9, 8.0);
           

            // Data starts at row 4, directly under the headings.
            rowIndex++;

            // rowIndex is passed by ref and comes back one past the last row written.
            RenderCallLogInformation(callLogs, ref rowIndex, cells);

            // Save and open the document
            string path = FileSystemLayer.GetTempDocumentName(string.Format("Call Log Report - {0:dd-MM-yy HHmm}", DateTime.Now), ".xls");
            // The file name uses the current time only to the minute (dd-MM-yy HHmm), so the same
            // name can come up twice; any file already at that path is removed before saving.
            FileSystemLayer.TryDeleteIfExists(path);

            workbook.Save(path);

            // Logs the class name, method name and temp file path at debug level.
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + path + "'");
            DocumentOpenHelper.OpenDocument(path);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Writes columns A to J for each call log in list order and moves rowIndex on by one per
        /// log; an empty list writes nothing and leaves rowIndex unchanged.
        /// </summary>
        private void RenderCallLogInformation(List<CallLogInfo> callLogs, ref int rowIndex, Cells cells)
        {
            // Iterate through each call log
            foreach (CallLogInfo callLog in callLogs)
            {
                // Each log needs non-null To and From, because FriendlyName is read from them
                // directly.
                cells["A" + rowIndex.ToString()].PutValue(callLog.To.FriendlyName);
                cells["B" + rowIndex.ToString()].PutValue(callLog.From.FriendlyName);
                cells["C" + rowIndex.ToString()].PutValue(callLog.Subject);
                // The date is written as text in the long date format, not as a spreadsheet date
                // value; the time goes in its own column through LocalisedTime.
                cells["D" + rowIndex.ToString()].PutValue(callLog.When.ToLongDateString());
                cells["E" + rowIndex.ToString()].PutValue(LocalisedTime(callLog.When));
                cells["F" + rowIndex.ToString()].PutValue(callLog.MessageBody);
                cells["G" + rowIndex.ToString()].PutValue(callLog.Attachment);
                cells["H" + rowIndex.ToString()].PutValue(callLog.Category);
                // Status and Type are passed through EnumUtil.GetDescription before being written.
                cells["I" + rowIndex.ToString()].PutValue(EnumUtil.GetDescription(callLog.Status));
                cells["J" + rowIndex.ToString()].PutValue(EnumUtil.GetDescription(callLog.Type));
                

                rowIndex++;
            }
        }

        /// <summary>
        /// Converts UTC values with DateTimeUtil.ToLocalDt before formatting; Local and Unspecified
        /// values are formatted as they are, using the current culture's long time pattern.
        /// </summary>
        private string LocalisedTime(DateTime date)
        {
            if (date.Kind == DateTimeKind.Utc)
            {
                date = DateTimeUtil.ToLocalDt(date);
            }
            return date.ToLongTimeString();
        }

        #region IReportSnapIn Members


        public bool IsSupported(IUserInfo userInfo)
        {
            // Passes the LEGACY_REPORTS_ENABLED key and its default value to the configuration
            // lookup; userInfo is not used.
            return CMSConfigurationSettings.GetConfigBoolean(CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT);
        }

        #endregion

    }
}
