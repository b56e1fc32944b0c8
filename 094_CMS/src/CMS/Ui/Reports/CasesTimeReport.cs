/*
 * Builds a time report for cases from the rows that LegalReportsMgmtSession.CaseTimeReport
 * returns, writes it to an Excel workbook or a PDF, and opens the saved temp file. Invoke shows
 * CaseTimeReportForm and copies the user's choices into a CaseTimeReportCriteria. It then fetches
 * the rows once and passes the same list and criteria to CreateAsExcel or CreateAsPDF. The Excel
 * path fills a detail sheet and then two summary sheets that group the same rows by client and by
 * fee earner, and each sheet ends in a grand total. Each sheet and the PDF repeat one heading
 * block: title, run date and time, logged-on user and date range.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Aspose.Cells;
using Aspose.Pdf;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Localisation;
using CMS.Config;
using CMS.Legal.Reports;
using CMS.Ui.Forms.Doc;
using CMS.Ui.Reporting;
using CMS.Ui.Reports.SnapIn;
using CMS.Ui.Util;
using CMSStandardReportsSnapInLibrary;
using Cell = Aspose.Cells.Cell;
using Style = Aspose.Cells.Style;
using Row = Aspose.Pdf.Row;
using Document = Aspose.Pdf.Document;

namespace CMS.Ui.Reports
{
    /// <summary>
    /// Report snap-in that exposes fixed metadata through IReportSnapIn and builds its output with
    /// the private helpers below.
    /// </summary>
    public class CasesTimeReport : AReportBase, IReportSnapIn
    {
        /// <summary>
        /// Fixed strings and numbers returned to whatever lists IReportSnapIn entries; none of them
        /// depend on the user or on configuration.
        /// </summary>
        public string Category
        {
            get { return "Case Reports"; }
        }

        public string Title
        {
            get { return "Case Time Report"; }
        }

        public int Group
        {
            get { return 0; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return "Client.ico"; }
        }

        /// <summary>
        /// The report is offered only when both configuration flags are true: the legacy-reports
        /// flag, with its own default, and the case-time flag, which counts as true when it is not
        /// set. The userInfo argument is not read.
        /// </summary>
        public bool IsSupported(CMS.Business.User.IUserInfo userInfo)
        {
            return (CMSConfigurationSettings.GetConfigBoolean(Documents.Legacy.UI.CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, Documents.Legacy.UI.CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT)) && CMSConfigurationSettings.GetConfigBoolean("cms.legal.ireland.casetime.report.enabled", true);
        }

        /// <summary>
        /// Returns true both after a report is produced and when the dialog is closed without OK.
        /// It returns false only when an exception is thrown anywhere in building or saving, and
        /// that exception is logged. previewControl is not used, because each output is opened as a
        /// separate file.
        /// </summary>
        public bool Invoke(CMS.Business.User.IUserInfo userInfo, CMS.Ui.Reports.Forms.ReportPreviewControl previewControl)
        {
            try
            {
                CaseTimeReportForm form = new CMSStandardReportsSnapInLibrary.CaseTimeReportForm();
                form.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                // Cancelling the form counts as a handled invocation, so no session call is made
                // and no file is created.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return true;
                }

                // The session is looked up by name on each invocation and not cached on the
                // instance.
                var session = CMS.Business.Util.SessionResolver.Resolve<LegalReportsMgmtSession>("LegalReportsMgmtSession");
                var criteria = new CaseTimeReportCriteria();
                criteria.IncludeClosedCases = form.ClosedCases;
                criteria.IncludeConfirmedTime = form.ConfirmedTime;
                criteria.IncludeUnconfirmedTime = form.UnconfirmedTime;
                criteria.FeeEarners = form.FeeEarners;
                criteria.StartDate = form.StartDate;
                criteria.EndDate = form.EndDate;
                criteria.GroupByMatterFeeEarner = form.GroupByMatterFeeEarner;
                
                // The rows are fetched once here, and the same list feeds the detail output and,
                // in Excel, both summary sheets. Because of that, the totals on every sheet come
                // from identical data.
                var data = session.CaseTimeReport(criteria);

                // The form decides the format; the two paths share no state beyond the data list
                // and the criteria.
                if (form.CreateAsPDF)
                {
                    CreateAsPDF(data, criteria);
                }
                else
                {
                    CreateAsExcel(data, criteria);
                }

                return true;
            }
            catch (Exception ex)
            {
                Business.Util.CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the detail sheet: a bold title in A1, three label and value rows in rows 1 to 3,
        /// column headers in row 6, then one row per data item from row 7 onward. It adds the two
        /// summary sheets, saves to a temp .xls path and opens that file.
        /// </summary>
        private void CreateAsExcel(List<CaseTimeReportRow> data, CaseTimeReportCriteria criteria)
        {
            Workbook wb = new Workbook();
            Worksheet ws = wb.Worksheets[0];

            Cell cell = ws.Cells[0, 0];

            var headingStyle = cell.GetStyle();
            headingStyle.Font.IsBold = true;
            cell.PutValue(string.Format("{0} Time Report", DomainManager.Instance.CaseSingular));
            cell.SetStyle(headingStyle);

            // Each inner array is a label and value pair, so rowValues[0] and rowValues[1] below
            // always exist. The run date and time are two separately formatted parts of
            // DateTime.Now joined by " : ".
            var cellValues = new[]
                {
                    new[]
                        {
                            "Date",
                            DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomDateOnlyPattern1))
                            + " : "
                            + DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomTimeOnlyPattern1))
                        },
                    new[] { "User", Authentication.Instance.LoggedOnUser.FriendlyName },
                    new[] { "Date Range", string.Format("{0} to {1}", criteria.StartDate.ToShortDateString(), criteria.EndDate.ToShortDateString()) }
                };

            for (int row = 0; row < cellValues.Length; row++)
            {
                string[] rowValues = cellValues[row];
                // The offset of 1 keeps row 0 for the title, so the three pairs land in rows 1, 2
                // and 3.
                cell = ws.Cells[row + 1, 0];
                cell.PutValue(rowValues[0]);
                cell = ws.Cells[row + 1, 1];
                cell.PutValue(rowValues[1]);
            }

            // Row 6 leaves rows 4 and 5 empty between the heading block and the column headers. c1
            // moves one column to the right for each header.
            var rowIndex = 6;
            int c1 = 0;

            var cellValues2 = new[]
                {
                    "Client",
                    "Matter",
                    "Reference",
                    "Fee Earner",
                    "Duration",
                    "Minutes"
                };

            foreach (string cellValue2 in cellValues2)
            {
                cell = ws.Cells[rowIndex, c1++];
                var valueStyle = cell.GetStyle();
                valueStyle.BackgroundColor = System.Drawing.Color.Gray;
                valueStyle.ForegroundColor = System.Drawing.Color.White;
                valueStyle.Font.IsBold = true;
                valueStyle.Font.Size = 12;
                cell.PutValue(cellValue2);
                // The cell receives headingStyle, which is bold only; the grey and white size-12
                // settings built in valueStyle are not applied to it.
                cell.SetStyle(headingStyle);
            }

            foreach (CaseTimeReportRow row in data)
            {
                // The row index is incremented before writing, so the first data row is 7,
                // directly under the headers. With three items the data fills rows 7 to 9.
                rowIndex++;

                ws.Cells[rowIndex, 0].PutValue(row.Client);
                ws.Cells[rowIndex, 1].PutValue(row.Case);
                ws.Cells[rowIndex, 2].PutValue(row.Referece);
                ws.Cells[rowIndex, 3].PutValue(row.FeeEarner);
                // Hours come from TotalHours truncated to int, so whole days fold into the hour
                // count and seconds are dropped. For example, 1 day 2 h 5 min 40 s gives
                // TotalHours 26.09, which becomes "26:05". The value is written as text, with an
                // "hh:mm" custom style on top.
                ws.Cells[rowIndex, 4].Value = string.Format("{0}:{1}", ((int)row.TotalTime.TotalHours).ToString("D2"), row.TotalTime.Minutes.ToString("D2"));
                Style style = ws.Cells[rowIndex, 4].GetStyle();
                style.Custom = "hh:mm";
                ws.Cells[rowIndex, 4].SetStyle(style);
                // The Minutes column holds the unrounded TotalMinutes as a number, so 90 s of
                // recorded time is 1.5 before formatting.
                ws.Cells[rowIndex, 5].Value = row.TotalTime.TotalMinutes;
                SetNumberFormat(ws.Cells[rowIndex, 5]);
            }

            // The total row follows the last data row with no gap; with an empty list it lands on
            // row 7 and reads "00:00" and 0.
            rowIndex++;
            var t = ws.Cells[rowIndex, 4].GetStyle();
            t.Custom = "hh:mm";
            ws.Cells[rowIndex, 4].SetStyle(t);
            // The rows are summed as long ticks because LINQ has no Sum for TimeSpan. The total is
            // rebuilt from those ticks, so it uses the same truncation as the per-row text. For
            // example, 1:30 plus 0:45 gives "02:15".
            var total = new TimeSpan(data.Sum(r => r.TotalTime.Ticks));
            ws.Cells[rowIndex, 4].Value = string.Format("{0}:{1}", ((int)total.TotalHours).ToString("D2"), total.Minutes.ToString("D2"));
            ws.Cells[rowIndex, 5].Value = data.Sum(x => x.TotalTime.TotalMinutes);
            SetNumberFormat(ws.Cells[rowIndex, 5]);

            // The sheets are added after the detail sheet is filled. The client sheet's name comes
            // from localised text and "Summary", while the fee-earner sheet has a fixed name.
            var worksheet1 = wb.Worksheets.Add(string.Format("{0} Summary", Local.Instance.GetText(200074)));
            ExcelClientSummary(worksheet1, data, criteria);
            var worksheet2 = wb.Worksheets.Add("Fee Earner Summary");
            ExcelFeeEarnerSummary(worksheet2, data, criteria);

            // Autofit columns.
            ws.AutoFitColumns();

            // The workbook is saved to a fresh temp name with the .xls extension, logged at debug
            // level with the calling class and method name, and then opened by DocumentOpenHelper.
            string filePath = Business.Doc.FileSystemLayer.GetTempDocumentName(".xls");
            wb.Save(filePath);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filePath + "'");
            DocumentOpenHelper.OpenDocument(filePath);
        }

        /// <summary>
        /// Repeats the detail sheet's heading block, then writes one row per distinct Client with
        /// that client's summed duration and minutes, followed by a grand total taken from the
        /// ungrouped data.
        /// </summary>
        private void ExcelClientSummary(Worksheet worksheet, List<CaseTimeReportRow> data, CaseTimeReportCriteria criteria)
        {
            Cell cell = worksheet.Cells[0, 0];

            var headingStyle = cell.GetStyle();
            headingStyle.Font.IsBold = true;
            cell.PutValue(string.Format("{0} Time Report", DomainManager.Instance.CaseSingular));
            cell.SetStyle(headingStyle);

            var cellValues = new[]
                {
                    new[]
                        {
                            "Date",
                            DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomDateOnlyPattern1))
                            + " : "
                            + DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomTimeOnlyPattern1))
                        },
                    new[] { "User", Authentication.Instance.LoggedOnUser.FriendlyName },
                    new[] { "Date Range", string.Format("{0} to {1}", criteria.StartDate.ToShortDateString(), criteria.EndDate.ToShortDateString()) }
                };

            for (int row = 0; row < cellValues.Length; row++)
            {
                string[] rowValues = cellValues[row];
                cell = worksheet.Cells[row + 1, 0];
                cell.PutValue(rowValues[0]);
                cell = worksheet.Cells[row + 1, 1];
                cell.PutValue(rowValues[1]);
            }

            // The layout matches the detail sheet: headers in row 6 and grouped rows from row 7
            // onward.
            var rowIndex = 6;
            int c = 0;

            var cellValues2 = new[]
                {
                    "Client",
                    "Duration",
                    "Minutes"
                };

            foreach (string cellValue2 in cellValues2)
            {
                cell = worksheet.Cells[rowIndex, c++];
                var valueStyle = cell.GetStyle();
                valueStyle.BackgroundColor = System.Drawing.Color.Gray;
                valueStyle.ForegroundColor = System.Drawing.Color.White;
                valueStyle.Font.IsBold = true;
                valueStyle.Font.Size = 12;
                cell.PutValue(cellValue2);
                cell.SetStyle(headingStyle);
            }

            // Durations are summed per client as ticks and turned back into a TimeSpan. A client
            // with entries of 0:40 and 0:50 therefore shows one row reading "01:30" and 90.
            var totalsByClient = data.GroupBy(x => x.Client).ToDictionary(x => x.Key, x => TimeSpan.FromTicks(x.Sum(y => y.TotalTime.Ticks)));

            foreach (var row in totalsByClient)
            {
                rowIndex++;

                worksheet.Cells[rowIndex, 0].PutValue(row.Key);
                worksheet.Cells[rowIndex, 1].Value = string.Format("{0}:{1}", ((int)row.Value.TotalHours).ToString("D2"), row.Value.Minutes.ToString("D2"));
                // The style object is read from column 4 but written to column 1 after its custom
                // format is set to "hh:mm".
                Style style = worksheet.Cells[rowIndex, 4].GetStyle();
                style.Custom = "hh:mm";
                worksheet.Cells[rowIndex, 1].SetStyle(style);
                worksheet.Cells[rowIndex, 2].Value = row.Value.TotalMinutes;
                SetNumberFormat(worksheet.Cells[rowIndex, 2]);
            }

            // The grand total sums every row again rather than the per-client values; both give
            // the same ticks because each row belongs to exactly one client group.
            rowIndex++;
            var t = worksheet.Cells[rowIndex, 4].GetStyle();
            t.Custom = "hh:mm";
            worksheet.Cells[rowIndex, 1].SetStyle(t);
            var total = new TimeSpan(data.Sum(r => r.TotalTime.Ticks));
            worksheet.Cells[rowIndex, 1].Value = string.Format("{0}:{1}", ((int)total.TotalHours).ToString("D2"), total.Minutes.ToString("D2"));
            worksheet.Cells[rowIndex, 2].Value = data.Sum(x => x.TotalTime.TotalMinutes);
            SetNumberFormat(worksheet.Cells[rowIndex, 2]);

            // Autofit columns.
            worksheet.AutoFitColumns();
        }

        /// <summary>
        /// Applies the workbook's built-in number format with index 1 to a cell while keeping its
        /// other style settings. All Minutes columns and their totals use this.
        /// </summary>
        private void SetNumberFormat(Cell cell)
        {
            Style style = cell.GetStyle();
            // Style.Number selects a built-in format by index, as opposed to the Custom pattern
            // string used for the duration cells.
            style.Number = 1;
            cell.SetStyle(style);
        }

        /// <summary>
        /// Same structure as the client summary but grouped by FeeEarner. Only two headers are
        /// written, while each grouped row and the total row also fill a minutes value in column 2.
        /// </summary>
        private void ExcelFeeEarnerSummary(Worksheet worksheet, List<CaseTimeReportRow> data, CaseTimeReportCriteria criteria)
        {
            Cell cell = worksheet.Cells[0, 0];

            var headingStyle = cell.GetStyle();
            headingStyle.Font.IsBold = true;
            cell.PutValue(string.Format("{0} Time Report", DomainManager.Instance.CaseSingular));
            cell.SetStyle(headingStyle);

            var cellValues = new[]
                {
                    new[]
                        {
                            "Date",
                            DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomDateOnlyPattern1))
                            + " : "
                            + DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomTimeOnlyPattern1))
                        },
                    new[] { "User", Authentication.Instance.LoggedOnUser.FriendlyName },
                    new[] { "Date Range", string.Format("{0} to {1}", criteria.StartDate.ToShortDateString(), criteria.EndDate.ToShortDateString()) }
                };

            for (int row = 0; row < cellValues.Length; row++)
            {
                string[] rowValues = cellValues[row];
                cell = worksheet.Cells[row + 1, 0];
                cell.PutValue(rowValues[0]);
                cell = worksheet.Cells[row + 1, 1];
                cell.PutValue(rowValues[1]);
            }

            var rowIndex = 6;
            int c = 0;

            var cellValues2 = new[]
                {
                    "Fee Earner",
                    "Duration"
                };

            foreach (string cellValue2 in cellValues2)
            {
                cell = worksheet.Cells[rowIndex, c++];
                var valueStyle = cell.GetStyle();
                valueStyle.BackgroundColor = System.Drawing.Color.Gray;
                valueStyle.ForegroundColor = System.Drawing.Color.White;
                valueStyle.Font.IsBold = true;
                valueStyle.Font.Size = 12;
                cell.PutValue(cellValue2);
                cell.SetStyle(headingStyle);
            }

            // Each distinct FeeEarner value becomes one dictionary entry holding its summed time.
            // A fee earner who appears under several matters therefore shows one combined row.
            var totalsByFeeEarner = data.GroupBy(x => x.FeeEarner).ToDictionary(x => x.Key, x => TimeSpan.FromTicks(x.Sum(y => y.TotalTime.Ticks)));

            foreach (var row in totalsByFeeEarner)
            {
                rowIndex++;

                worksheet.Cells[rowIndex, 0].PutValue(row.Key);
                worksheet.Cells[rowIndex, 1].Value = string.Format("{0}:{1}", ((int)row.Value.TotalHours).ToString("D2"), row.Value.Minutes.ToString("D2"));
                Style style = worksheet.Cells[rowIndex, 4].GetStyle();
                style.Custom = "hh:mm";
                worksheet.Cells[rowIndex, 1].SetStyle(style);
                worksheet.Cells[rowIndex, 2].Value = row.Value.TotalMinutes;
                SetNumberFormat(worksheet.Cells[rowIndex, 2]);
            }

            // The total row sits directly below the last fee-earner row and repeats the overall
            // sum, in both text and minutes form.
            rowIndex++;
            var t = worksheet.Cells[rowIndex, 4].GetStyle();
            t.Custom = "hh:mm";
            worksheet.Cells[rowIndex, 1].SetStyle(t);
            var total = new TimeSpan(data.Sum(r => r.TotalTime.Ticks));
            worksheet.Cells[rowIndex, 1].Value = string.Format("{0}:{1}", ((int)total.TotalHours).ToString("D2"), total.Minutes.ToString("D2"));
            worksheet.Cells[rowIndex, 2].Value = data.Sum(x => x.TotalTime.TotalMinutes);
            SetNumberFormat(worksheet.Cells[rowIndex, 2]);

            // Autofit columns.
            worksheet.AutoFitColumns();
        }

        /// <summary>
        /// Builds a landscape PDF on one initial page: a two-column heading table, then a
        /// five-column detail table with a total row. It saves the PDF to a temp .pdf path and
        /// opens it. Unlike the Excel path, it has no minutes column and no summary sections.
        /// </summary>
        private void CreateAsPDF(List<CaseTimeReportRow> data, CaseTimeReportCriteria criteria)
        {
            // Set licences.
            AsposeLicenceHelper.SetLicences();

            var doc = new Aspose.Pdf.Document();
            doc.PageInfo.IsLandscape = true;

            // Only one page is added explicitly, and the margins and page-number stamp below are
            // set on that page.
            var pg = doc.Pages.Add();

            pg.PageInfo.Margin.Left = AsposeReportingHelper.Instance.BorderMargin;
            pg.PageInfo.Margin.Top = AsposeReportingHelper.Instance.BorderMargin;
            pg.PageInfo.Margin.Bottom = AsposeReportingHelper.Instance.BorderMargin;
            pg.PageInfo.Margin.Right = AsposeReportingHelper.Instance.BorderMargin;

            // "$p" and "$P" are Aspose text placeholders for the current page number and the total
            // page count. The stamp is placed 12 points from the top and 300 from the left.
            var pageNoStamp = new TextStamp("page $p of $P", AsposeReportingHelper.Instance.CellText);
            pageNoStamp.TopMargin = 12;
            pageNoStamp.LeftMargin = 300;
            pg.AddStamp(pageNoStamp);

            var outerTable = new Table();
            // Widths of 165 and 495 points give a heading table 660 points wide, split into a
            // label column and a value column.
            outerTable.ColumnWidths = "165 495";
            AsposeTableHelper.SetDefaultCellSettings(outerTable);
            pg.Paragraphs.Add(outerTable);

            var row = new Row();
            outerTable.Rows.Add(row);
            // The title row has a shaded title cell and an empty second cell, so it spans the same
            // two columns as the label and value rows below it.
            var header = row.Cells.Add(string.Format("{0} Time Report", DomainManager.Instance.CaseSingular), AsposeReportingHelper.Instance.CaptionText);
            header.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            header = row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CaptionText);

            var cellValues = new[]
                {
                    new[]
                        {
                            "Date",
                            DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomDateOnlyPattern1))
                            + " : "
                            + DateTime.Now.ToString(Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.CustomTimeOnlyPattern1))
                        },
                    new[] { "User", Authentication.Instance.LoggedOnUser.FriendlyName },
                    new[] { "Date Range", string.Format("{0} to {1}", criteria.StartDate.ToShortDateString(), criteria.EndDate.ToShortDateString()) }
                };

            // Adds one two-cell row per label and value pair, with the same Date, User and Date
            // Range content as the Excel sheets.
            foreach (var rowValues in cellValues)
            {
                row = new Row();
                outerTable.Rows.Add(row);
                row.Cells.Add(rowValues[0], AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(rowValues[1], AsposeReportingHelper.Instance.CellText);
            }

            var table = new Table();
            pg.Paragraphs.Add(table);
            table.Margin.Top = 5;
            // There are five widths for the five headers that follow, adding up to 640 points. The
            // table sits 5 points below the heading table.
            table.ColumnWidths = "140, 180, 100, 100, 120";
            AsposeTableHelper.SetDefaultCellSettings(table);

            row = table.Rows.Add();
            var cellValues2 = new[]
                {
                    "Client",
                    "Matter",
                    "Reference",
                    "Fee Earner",
                    "Duration"
                };

            foreach (string cellValue2 in cellValues2)
            {
                var cell = row.Cells.Add(cellValue2, AsposeReportingHelper.Instance.HeaderText);
                cell.BackgroundColor = AsposeReportingHelper.Instance.BorderColor;
            }

            foreach (var dataRow in data)
            {
                row = table.Rows.Add();
                row.Cells.Add(dataRow.Client, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(dataRow.Case, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(dataRow.Referece, AsposeReportingHelper.Instance.CellText);
                row.Cells.Add(dataRow.FeeEarner, AsposeReportingHelper.Instance.CellText);
                // The hours here are not zero-padded, unlike Excel, so 3 h 7 min shows as "3:07"
                // and 26 h 5 min as "26:05".
                row.Cells.Add(string.Format("{0}:{1}", (int)dataRow.TotalTime.TotalHours, dataRow.TotalTime.Minutes.ToString("D2")), AsposeReportingHelper.Instance.CellText);
            }

            //Total
            row = table.Rows.Add();
            // Four empty cells push the total into the fifth, Duration, column so it lines up
            // under the per-row durations.
            row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            row.Cells.Add(string.Empty, AsposeReportingHelper.Instance.CellText);
            // The sum is taken over ticks as in the Excel path; an empty list gives "0:00".
            var total = new TimeSpan(data.Sum(r => r.TotalTime.Ticks));

            row.Cells.Add(string.Format("{0}:{1}", (int)total.TotalHours, total.Minutes.ToString("D2")), AsposeReportingHelper.Instance.CellText);

            // The save, debug log and open steps mirror the end of CreateAsExcel, with a .pdf
            // extension.
            string filePath = Business.Doc.FileSystemLayer.GetTempDocumentName(".pdf");
            doc.Save(filePath);
            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filePath + "'");
            DocumentOpenHelper.OpenDocument(filePath);
        }
    }
}
