/*
 * A menu command that turns the timesheet entries in the current view into a landscape PDF.
 * CreateReport builds a single table: a header row, one row per entry ordered by start, and a
 * total-duration row. OnClick saves that document under a dated temp name and opens it. When there
 * are no entries, it shows a message and makes no file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Aspose.Pdf;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Timesheet;
using CMS.Business.Util;
using CMS.Ui.Diary.Beta.Forms;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Reporting;

namespace CMS.Ui.Timesheet.MenuCommands
{
    /// <summary>
    /// Prints the timesheet entries in the view to a PDF report: one row for each entry, in start
    /// order, and a last row with the total time.
    /// </summary>
    public class PrintTimesheetMenuCommand : CMSMenuCommand
    {
        private ITimesheetFeatureCalender timesheetControl = null;

        public PrintTimesheetMenuCommand(ITimesheetFeatureCalender timesheetControl)
        {
            this.Text = "Print Timesheets";
            this.ImageIndex = CMSImageList.Instance.Print;
            this.timesheetControl = timesheetControl;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // With no entries there would only be a header and a zero total, so the user is told
            // instead.
            if (timesheetControl.Timesheets.Length == 0)
            {
                MessageBox.Show("There are currently no Timesheets in the view to be printed.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // The file name carries today's date in the short date pattern. The temp-name helper
            // decides where the file goes.
            string path = FileSystemLayer.GetTempDocumentName("Timesheet Report - " + DateTime.Now.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern)), ".pdf");
            CreateReport(timesheetControl.Timesheets).Save(path);
            DocumentOpenHelper.OpenDocument(path);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The report of the given entries.
        /// </summary>
        public Aspose.Pdf.Document CreateReport(TimesheetInfo[] timesheets)
        {
            Aspose.Pdf.Document document = new Aspose.Pdf.Document();
            // Landscape gives room for the six columns, whose widths add up to 660 points.
            document.PageInfo.IsLandscape = true;
            Page page = document.Pages.Add();
            page.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            page.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

            Table table = new Table();
            page.Paragraphs.Add(table);
            // Six widths for six cells per row, in the header order below. Every row must add
            // exactly six cells to stay aligned.
            table.ColumnWidths = "90 150 90 90 70 170";
            AsposeTableHelper.SetDefaultCellSettings(table);

            Row headerRow = table.Rows.Add();
            foreach (string header in new string[] { "User", DomainManager.Instance.CaseSingular, "Start", "End", "Duration", "Subject" })
            {
                headerRow.Cells.Add(header, AsposeReportingHelper.Instance.HeaderText).BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }

            TimeSpan total = TimeSpan.Zero;
            // Rows are sorted by start time. OrderBy leaves the passed array in its original
            // order.
            foreach (TimesheetInfo timesheet in timesheets.OrderBy(t => t.StartDate))
            {
                Row row = table.Rows.Add();
                // An entry with no user or matter gets an empty cell instead of failing.
                row.Cells.Add(timesheet.User != null ? timesheet.User.FriendlyName : string.Empty, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(timesheet.Case != null ? timesheet.Case.Name : string.Empty, AsposeReportingHelper.Instance.CellText);
                // Start and end are converted to local time before they are formatted.
                row.Cells.Add(DateTimeUtil.ToString(timesheet.StartDate.ToLocalDt(), false), AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(DateTimeUtil.ToString(timesheet.EndDate.ToLocalDt(), false), AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(timesheet.Duration.ToString(false), AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(timesheet.Subject, AsposeReportingHelper.Instance.CellText);
                // The total adds every entry's duration. For example, 1:30 plus 0:45 gives 2:15.
                total += timesheet.Duration;
            }

            // The total row fills all six columns. The sum sits under Duration, the fifth column,
            // and uses header styling like the "Total" label.
            Row totalRow = table.Rows.Add();
            totalRow.Cells.Add("Total", AsposeReportingHelper.Instance.HeaderText);
            totalRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            totalRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            totalRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            totalRow.Cells.Add(total.ToString(false), AsposeReportingHelper.Instance.HeaderText);
            totalRow.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            return document;
        }
    }
}
