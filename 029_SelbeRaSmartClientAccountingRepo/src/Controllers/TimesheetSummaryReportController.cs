/*
 * Builds a Timesheet Summary spreadsheet from server data and gives it to the user as an Excel
 * file. The methods share state through fields and depend on call order: ParameterView creates the
 * view, PrepareCriteria copies its criteria once it validates, Execute fetches data with them, and
 * DisplayReport turns both into a workbook. The workbook comes from an .xls template beside the
 * assembly, which is copied to a temp file, filled through Aspose.Cells named ranges and rows, and
 * saved. The user then picks where the copy goes, and it is opened with the program associated
 * with its extension.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Aspose.Cells;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace SelbeRa.SmartClient.Accounting.Report.Controllers
{
    /// <summary>
    /// Controller for generating Timesheet Summary reports.
    /// </summary>
    public class TimesheetSummaryReportController : IReportController
    {
        #region Constituent Types
        
        /// <summary>
        /// Names of ranges the template workbook must define. GetRangeByName looks each one up by
        /// this exact text, so the template and these constants must stay in step.
        /// </summary>
        public class RangeNames
        {
            public const string DateRangeCriteria = "DateRangeCriteria";
            public const string DateHeader = "DateHeader";
            public const string FirstEmployeeName = "FirstEmployeeName";
            public const string FirstValueCell = "FirstValueCell";
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Created on first read of ParameterView. Until then it stays null, which makes
        /// PrepareCriteria return false.
        /// </summary>
        private TimesheetSummaryReportParamView _view;
        private Reports.TimesheetSummaryReport _report;

        /// <summary>
        /// Set by PrepareCriteria and read by Execute and BuildExcelDocument; its date range drives
        /// the day columns of the header.
        /// </summary>
        private TimesheetSummaryReportCriteria criteria;
        /// <summary>
        /// Filled by Execute. Its date range labels the criteria cell, and its employee list
        /// produces the value rows.
        /// </summary>
        private TimesheetSummaryReportData data;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the report parameter view.
        /// </summary>
        public object ParameterView
        {
            get
            {
                // The view is added to the work item's smart parts only on first access and reused
                // afterwards, so repeated reads return the same instance.
                if (_view == null)
                    _view = WorkItem.SmartParts.AddNew<TimesheetSummaryReportParamView>();
                return _view;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Prepares any services needed to generate the report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public void ConstructReport(ReportContext context)
        {
        }

        #region PrepareCriteria

        /// <summary>
        /// Prepares any criteria needed to fetch the report data.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public bool PrepareCriteria(ReportContext context)
        {
            // The check short-circuits, so ValidateChildren only runs on an existing view. On
            // failure the earlier criteria field is left as it was.
            if ((_view != null) && _view.ValidateChildren())
            {
                criteria = _view.GetCriteria();
                return true;
            }
            return false;
        }

        #endregion

        #region Execute

        public void Execute(ReportContext context, CancellationToken token)
        {
            // Replaces any earlier data; DisplayReport uses whatever this call last stored.
            data = AccountingService.GetTimesheetSummaryReport(criteria);
        }

        #endregion

        #region DisplayReport

        /// <summary>
        /// Displays the Timesheet Summary report.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        public void DisplayReport(ReportContext context)
        {
            // create the excel report
            var file = BuildExcelDocument(criteria, data);

            // open in excel
            var saveFileDialog = new SaveFileDialog();
            // The dialog accepts a new file name and appends .xls when the user types none,
            // matching the template's format.
            saveFileDialog.CheckFileExists = false;
            saveFileDialog.DefaultExt = ".xls";
            saveFileDialog.AddExtension = true;
            saveFileDialog.AutoUpgradeEnabled = true;
            saveFileDialog.Filter = "Microsoft Excel File (*.xls)|*.xls";
            saveFileDialog.Title = "Save Excel Report";

            // Only on OK is the temp file copied (overwriting any existing file) to the chosen
            // path, deleted, and opened. Process.Start on a document path launches the program
            // associated with its extension.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // copy the file to the chosen destination
                file.CopyTo(saveFileDialog.FileName, true);

                // delete the temporary file
                file.Delete();

                // open the new file in excel
                Process.Start(saveFileDialog.FileName);
            }
        }

        private FileInfo BuildExcelDocument(TimesheetSummaryReportCriteria criteria, TimesheetSummaryReportData data)
        {
            FileInfo file;

            // The template is resolved from the running assembly's folder, not the working
            // directory, so it must ship in a Reports subfolder beside the assembly.
            var template =
                new FileInfo(Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName,
                    "Reports\\TimesheetSummaryReportTemplate.xls"));
            
            // Make copy in temp directory
            file = template.CopyTo(Path.GetTempFileName(), true);

            // Path.GetTempFileName has already created an empty file, which is why the copy passes
            // overwrite true. The load format is given explicitly rather than inferred from the
            // temp file's name.
            var workbook = new Workbook(file.FullName, new LoadOptions(LoadFormat.Excel97To2003));
            var worksheet = workbook.Worksheets[0];

            #region (Report Criteria)
            var dateRangeCriteria = workbook.Worksheets.GetRangeByName(RangeNames.DateRangeCriteria);
            // Uses the date range returned with the data, written in the current culture's short
            // date form.
            dateRangeCriteria[0, 0].PutValue(string.Format("{0} - {1}",
                                                           data.DateRange.Min.ToShortDateString(),
                                                           data.DateRange.Max.ToShortDateString()));
            #endregion
	
            #region Date Header
            var dateHeader = workbook.Worksheets.GetRangeByName(RangeNames.DateHeader);
            var row = dateHeader[0,0].Row;
            var col = dateHeader[0,0].Column;

            // Lists every calendar day from start to end inclusive, with times dropped. For 1 Mar
            // 14:00 to 3 Mar 09:00 it yields 1, 2 and 3 Mar; an end before the start yields an
            // empty list.
            Func<DateTime, DateTime, IList<DateTime>> getRange = (start, end) =>
            {
                var day = start.Date;
                IList<DateTime> range = new List<DateTime>();
                for (; day <= end.Date; day = day.AddDays(1))
                    range.Add(day);
                return range;
            };
            var days = getRange(criteria.DateRange.Min, criteria.DateRange.Max).ToArray();

            // Pads the header row to 34 columns: day numbers, then Avg, MTD and YTD, then "-"
            // fillers. A 31-day range fills exactly 34 with no fillers and a 28-day range gets
            // three. A range over 31 days leaves i past 34, so no filler is written.
            int width = 34;
            int i = 0;
            for (; i < days.Length; i++)
                worksheet.Cells[row, col + i].PutValue(days[i].Day.ToString());

            worksheet.Cells[row, col + i++].PutValue("Avg");
            worksheet.Cells[row, col + i++].PutValue("MTD");
            worksheet.Cells[row, col + i++].PutValue("YTD");
            for (; i < width; i++)
            {
                worksheet.Cells[row, col + i].PutValue("-");
            }
            #endregion

            #region Peparation 
            var firstValueCell = workbook.Worksheets.GetRangeByName(RangeNames.FirstValueCell);

            _ = firstValueCell.ColumnWidth;
            row = firstValueCell[0, 0].Row;
            col = firstValueCell[0, 0].Column;
            // True when the data range reaches today or later. The row writer then leaves today's
            // column out of both the running total and the average's divisor.
            bool includesToday = (data.DateRange.Max >= DateTime.Today);
            #endregion

            // Each employee takes five rows: name with ID, Chargeable, Non-Chargeable, Total, and
            // a blank row left by row += 2. An employee starting at row 10 ends at 13, and the
            // next one starts at 15.
            for (int r = 0; r < data.Employees.Count; r++) 
            {
                var employeeData = data.Employees[r];
                // The ID goes into the first value column as a number and the name into the next.
                // That same col + 1 column later holds the three row labels.
                worksheet.Cells[row, col].PutValue((double)employeeData.EmployeeID);
                Cell nameCell = worksheet.Cells[row, col + 1];
                nameCell.PutValue(employeeData.EmployeeName);

                // GetStyle returns a copy of the cell's style, so the bold flag only takes effect
                // once SetStyle writes it back. The same pattern right-aligns each day cell below.
                Style nameStyle = nameCell.GetStyle();
                nameStyle.Font.IsBold = true;
                nameCell.SetStyle(nameStyle);

                // Render chargeable row
                row++;
                worksheet.Cells[row, col + 1].PutValue("Chargeable");
                // Writes one row of daily values starting two columns right of the ID, then the
                // average. It returns values.Length + 1 as the next free offset so the caller can
                // append MTD and YTD.
                Func<decimal[], int> headWrite = (values) =>
                {
                    // Work out avg
                    int amid = 0;
                    // Index lll is treated as day of month minus one, so today's slot is Today.Day
                    // - 1. When the range includes today, the divisor counts non-zero days other
                    // than that slot.
                    for (int lll = 0; lll < values.Length; lll++)
                    {
                        if (values[lll] != 0)
                            if (!(includesToday && DateTime.Today.Day - 1 == lll))
                                amid++;
                    }
                    decimal amnt = 0;
                    int c = 0;
                    // Write out values
                    for (; c < values.Length; c++)
                    {
                        // Worked example: values 2, 0, 3, 4 with today the 4th inside the range
                        // give a total of 5 over 2 counted days. The average is 2.5 and the cells
                        // show 2, blank, 3, 4.
                        if (!includesToday || c != DateTime.Today.Day - 1)
                            amnt += values[c];
                        object amntn = "";
                        // Values that round to zero or below display as empty text but still count
                        // in the total above. Math.Round on a decimal rounds midpoints to even.
                        if (Math.Round(values[c],2) > 0)
                            amntn = Math.Round(values[c],2);
                        var dayCell = worksheet.Cells[row, col + 2 + c];
                        dayCell.PutValue(amntn);
                        var dayCellStyle = dayCell.GetStyle();
                        dayCellStyle.HorizontalAlignment = TextAlignmentType.Right;
                        dayCell.SetStyle(dayCellStyle);
                    }
                    // A row with no counted non-zero days writes 0 instead of dividing by zero.
                    worksheet.Cells[row, col + 2 + c++].PutValue(
                        amid == 0? 0 : Math.Round(amnt / amid,2));
                    return c;
                };
                var offset = headWrite(employeeData.Chargeable);
                // MTD and YTD come from the server's totals, not from the visible daily cells.
                worksheet.Cells[row, col + 2 + offset++].PutValue(Math.Round(employeeData.ChargeableMTD, 2));
                worksheet.Cells[row, col + 2 + offset++].PutValue(Math.Round(employeeData.ChargeableYTD, 2));

                // Render non-chargeable row
                row++;
                worksheet.Cells[row, col + 1].PutValue("Non-Chargeable");
                offset = headWrite(employeeData.NonChargeable);
                worksheet.Cells[row, col + 2 + offset++].PutValue(Math.Round(employeeData.NonChargeableMTD, 2));
                worksheet.Cells[row, col + 2 + offset++].PutValue(Math.Round(employeeData.NonChargeableYTD, 2));

                // Render total row
                row++;
                worksheet.Cells[row, col + 1].PutValue("Total");
                // The total row adds the two arrays index by index over the NonChargeable length,
                // so Chargeable must be at least that long or the indexing throws.
                int days1111 = employeeData.NonChargeable.Length;
                offset = headWrite(Generate(days1111).Select(k => employeeData.NonChargeable[k] + employeeData.Chargeable[k]).ToArray());
                // Totals are summed before rounding, so they can differ from adding the two
                // rounded figures. For example, 0.125 and 0.125 give 0.25 here but 0.12 and 0.12
                // above.
                worksheet.Cells[row, col + 2 + offset++].PutValue(Math.Round(employeeData.ChargeableMTD + employeeData.NonChargeableMTD,2));
                worksheet.Cells[row, col + 2 + offset++].PutValue(Math.Round(employeeData.ChargeableYTD + employeeData.NonChargeableYTD,2));
                // Update coordinates to print next employee to new row
                row += 2;
            }
            // Format Excel
            worksheet.AutoFitColumns();
            // Save Excel
            workbook.Save(file.FullName);
            return file;
        }

        /// <summary>
        /// Yields 0 to n - 1 lazily. An n of zero or less yields nothing, and the Total row then
        /// shows only an average of 0.
        /// </summary>
        static IEnumerable<int> Generate(int n)
        {
            int i = 0;
            while (i < n)
            {
                yield return i;
                i++;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a reference to the report itself.
        /// </summary>
        public object Report
        {
            get { return _report; }
        }

        #endregion

        #region GetVariationID

        /// <summary>
        /// Gets an identifier used to allow multiple variations on a single report in the report registry.
        /// </summary>
        /// <param name="context">The context for the report.</param>
        /// <returns>The report variation ID for the report calling this method.</returns>
        public string GetVariationID(ReportContext context)
        {
            return "";
        }

        #endregion

        #endregion
        #region Service Dependencies

        /// <summary>
        /// Gets or sets the entity translator service.
        /// </summary>
        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        /// <summary>
        /// Gets or sets the accounting service.
        /// </summary>
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        /// <summary>
        /// Gets or sets the work item for this controller.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        /// <summary>
        /// Gets or sets the report registry service.
        /// </summary>
        [ServiceDependency]
        public IReportRegistryService RegistryService { get; set; }

        /// <summary>
        /// Information about the report being controller by this controller.
        /// </summary>
        public ReportInfo ReportInfo { get; set; }

        #endregion
    }
}
